/*
 * Keeps the base class's store handling but opens the module database with the flag false. It adds
 * a process-wide static cache of RecordInfo keyed by module id plus data Guid. The base SetData
 * fills this cache through UpdateCache. The static TryGetModuleData and the override both look in
 * the cache first and then fall back to a database; only the static one adds successful database
 * reads to the cache. Every access to the record cache here is done inside a lock on that
 * dictionary.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.Core
{
  /// <summary>
  /// An <see cref="IManageModuleStore"/> that loads and saves to the current state.
  /// </summary>
  public class ModuleStoreManager : ModuleStoreCleanManager
  {

    /// <summary>
    /// Initializes a new instance of the ModuleStoreManager class.
    /// </summary>
    /// <param name="owner">The module object.</param>
    public ModuleStoreManager(Module owner)
        : base(owner, DatabasesV2.GetModuleDB(owner, false))
    {
    }

    private static WeakValueDictionary<IModuleData, DbCacheDataId> s_modulesToIds = new WeakValueDictionary<IModuleData, DbCacheDataId>();
    /// <summary>
    /// Cached records keyed by module id and data Guid; every read and write of it in this class
    /// happens inside lock(s_cachedDbData).
    /// </summary>
    private static WeakValueDictionary<DbCacheDataId, RecordInfo> s_cachedDbData = new WeakValueDictionary<DbCacheDataId, RecordInfo>();

    /// <summary>
    /// Cache key with value equality: a key built fresh for a lookup matches an entry stored under
    /// another instance whenever ModuleId and Guid are equal.
    /// </summary>
    private class DbCacheDataId : IEquatable<DbCacheDataId>
    {
      public ModuleId ModuleId { get; private set; }
      public Guid Guid { get; private set; }
      public DbCacheDataId(ModuleId moduleId, Guid guid)
      {
        ModuleId = moduleId;
        Guid = guid;
      }

      public override bool Equals (object obj)
      {
        return Equals(obj as DbCacheDataId);
      }

      public override int GetHashCode ()
      {
        return IntHashAlgorithm.GetHashCode(ModuleId, Guid);
      }

      #region IEquatable implementation

      public bool Equals (DbCacheDataId other)
      {
        // Null, or an object that the as cast in Equals(object) turned into null, compares
        // unequal.
        if (other.IsNull())
          return false;
        if (!ModuleId.Equals(other.ModuleId))
          return false;
        return Guid.Equals(other.Guid);
      }

      #endregion
    }

    /// <summary>
    /// Stores data under the owner's module id and the data Guid; a later call for the same pair
    /// replaces the entry.
    /// </summary>
    public static void UpdateCache(IModuleData moduleData, RecordInfo data)
    {
      Guid moduleDataId = moduleData.DataGuid;
      DbCacheDataId dbCacheData = new DbCacheDataId(moduleData.Owner.ModuleId, moduleDataId);
      s_modulesToIds[moduleData] = dbCacheData;
      lock (s_cachedDbData)
      {
        s_cachedDbData[dbCacheData] = data;
      }
    }

    /// <inheritdoc/>
    public static RecordInfo TryGetRecordFromCache(ModuleId id, Guid guid)
    {
      DbCacheDataId cachedData = new DbCacheDataId(id, guid);
      RecordInfo data;
      lock (s_cachedDbData)
      {
        s_cachedDbData.TryGetValue(cachedData, out data);
      }
      return data;
    }

    /// <inheritdoc/>
    public static Boolean TryGetModuleData(ModuleId moduleId, Guid dataGuid, out RecordInfo data)
    {
      // Try from the cache first.
      data = TryGetRecordFromCache(moduleId, dataGuid);
      // On a cache hit, the record is returned without touching any database.
      if (data.IsNotNull())
        return true;
      IDefinitionIuxmlAdapter definitionAdapter;
      if (!IuxmlAdapters.IudxModuleDataDefinitionAdapters.TryGetValue(dataGuid, out definitionAdapter))
      {
        data = null;
        return false;
      }
      UdcStoreHeader header;
      ModuleStore moduleDb;
      // No module database exists yet, so the method returns false; data is still null from the
      // cache miss.
      if (!DatabasesV2.TryGetExistingModuleDb(moduleId,out moduleDb))
        return false;
      var ret = moduleDb.TryGetModuleData(dataGuid, RecordTypes.Database, definitionAdapter, out header, out data);
      // Only successful reads are cached, so a record that was not found is looked up in the
      // database again on the next call.
      if (ret)
      {
        lock (s_cachedDbData)
        {
          DbCacheDataId cacheId = new DbCacheDataId(moduleId, dataGuid);
          s_cachedDbData[cacheId] = data;
        }
      }
      return ret;
    }

    /// <inheritdoc/>
    public override Boolean TryGetModuleData(IModuleData moduleData, out RecordInfo data)
    {
      // Try from the cache first.
      data = TryGetRecordFromCache(moduleData.Owner.ModuleId, moduleData.DataGuid);
      // On a miss, the base method reads this instance's Store, and that result is not added to
      // the cache.
      if (data.IsNotNull())
        return true;
      return base.TryGetModuleData(moduleData, out data);
    }
  }
}
