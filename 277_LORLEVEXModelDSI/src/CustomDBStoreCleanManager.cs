/*
 * Stores and loads custom-database records for one module, keyed by each data item's GUID and
 * passed through the matching Iuxml adapter into a ModuleDataStore. Every write refreshes the
 * shared in-memory cache kept by CustomDBStoreManager before it touches the store. Save hands the
 * whole store to the custom definition to persist.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DSI
{
    public class CustomDBStoreCleanManager : IManageModuleStore
    {
        public ModuleDataStore Store { get; private set; }
        public ModuleData ModuleData { get; private set; }
        public CustomDefinitionData CustomDef { get; private set; }
        public StdDriveLanguage Language { get; private set; }
        public IDictionary<Guid, IDefinitionIuxmlAdapter> Adapters { get; private set; }
        /// <summary>
        /// The constructor is protected, so only derived managers such as CustomDBStoreManager
        /// create instances. The five values are kept as given, and their private setters stop
        /// outside code from replacing them.
        /// </summary>
        protected CustomDBStoreCleanManager( ModuleData owner, StdDriveLanguage language, IDictionary<Guid, IDefinitionIuxmlAdapter> adapters,
                                        CustomDefinitionData customDef, ModuleDataStore store )
        {            
            ModuleData = owner;                
            Language = language;
            Adapters = adapters;
            CustomDef = customDef;
            Store = store;
        }
        public void Save()
        {
            CustomDef.SaveStore( Store );
        }

        public virtual void SetData(IModuleData moduleData, RecordInfo data)
        {
            var dataId = moduleData.DataGuid;

            // The cache is updated even when no adapter exists for this GUID. Such a record can
            // then be read back from the cache, but it never reaches the store.
            CustomDBStoreManager.UpdateCache(moduleData, data, Language);

            if (!Adapters.TryGetValue(dataId, out IDefinitionIuxmlAdapter iuxmlAdapter))
                return;

            Store.SetData(moduleData.GetType(), moduleData.Owner.ModuleId, moduleData.DataGuid, iuxmlAdapter, data, RecordTypes.CustomDatabase);
        }

        public virtual bool TryGetModuleData(IModuleData moduleData, out RecordInfo data)
        {
            var dataId = moduleData.DataGuid;
            if (!Adapters.TryGetValue(dataId, out var iuxmlAdapter))
            {
                data = null;
                return false;
            }

            // Reads with the same record type that SetData writes. The returned header is
            // discarded.
            if (!Store.TryGetModuleData(dataId, RecordTypes.CustomDatabase, iuxmlAdapter, out var header, out data))
            {
                data = null;
                return false;
            }

            return true;
        }

        public List<Guid> GetAllModuleData()
        {
            return Store.GetAllModuleData();
        }
    }
}
