/*
 * Reads and writes one module's persisted data through a ModuleStore that DatabasesV2 opens with
 * the flag true; ModuleStoreManager passes a store opened with false through the protected
 * constructor. SetData first updates ModuleStoreManager's static cache, then writes to the store
 * only when the data's Guid has a definition adapter. TryGetModuleData reads through the same
 * adapter lookup. Save writes the store back and invalidates the module's database level only when
 * the store reports unsaved data.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.Core
{
  /// <summary>
  /// An <see cref="IManageModuleStore"/> that always saves info in the clean db.
  /// </summary>
  public class ModuleStoreCleanManager : IManageModuleStore
  {
    /// <summary>
    /// Initializes a new instance of the ModuleStoreCleanManager class.
    /// </summary>
    /// <param name="owner">The module object.</param>
    public ModuleStoreCleanManager(IModule owner)
        : this(owner, DatabasesV2.GetModuleDB(owner, true))
    {
    }


    /// <summary>
    /// Initializes a new instance of the ModuleStoreCleanManager class.
    /// </summary>
    protected ModuleStoreCleanManager(IModule owner, ModuleStore store)
    {
      Module = owner;
      Store = store;
    }

    /// <inheritdoc/>
    public ModuleStore Store { get; private set; }

    /// <inheritdoc/>
    public IModule Module { get; private set; }

    /// <inheritdoc/>
    public void Save()
    {
      // When nothing has changed, the file is not rewritten and the database level is not
      // invalidated.
      if (Store.DataNeedsSaved) 
      {
        Store.Save(DatabasesV2.PathForDatabase(Module.ModuleId.AllIdParts, true));
        DatabasesV2.InvalidateDatabaseLevel(Module.ModuleId.AllIdParts);
      }
    }

    /// <inheritdoc/>
    public virtual void SetData (IModuleData moduleData, RecordInfo data)
    {
      Guid moduleDataId = moduleData.DataGuid;
      // The cache is updated before the adapter check, so it holds data even for Guids that the
      // store never receives.
      ModuleStoreManager.UpdateCache(moduleData, data);
      IDefinitionIuxmlAdapter adapter;
      if (!IuxmlAdapters.IudxModuleDataDefinitionAdapters.TryGetValue(moduleDataId, out adapter))
        return;
      Store.SetData(moduleData.GetType(), moduleData.Owner.ModuleId, moduleData.DataGuid, 
      adapter, data, RecordTypes.Database);
    }

    /// <inheritdoc/>
    public virtual Boolean TryGetModuleData (IModuleData moduleData, out RecordInfo data)
    {
      Guid guid = moduleData.DataGuid;
      IDefinitionIuxmlAdapter definitionAdapter;
      if (!IuxmlAdapters.IudxModuleDataDefinitionAdapters.TryGetValue(guid, out definitionAdapter))
      {
        data = null;
        return false;
      }
      UdcStoreHeader header;
      // On a failed read, data is reset to null rather than keeping whatever the store put there.
      if (!Store.TryGetModuleData(guid, RecordTypes.Database, definitionAdapter, out header, out data))
      {
        data = null;
        return false;
      }
      return true;
    }

    /// <inheritdoc/>
    public List<Guid> GetAllModuleData ()
    {
      return Store.GetAllModuleData();
    }
  }
}
