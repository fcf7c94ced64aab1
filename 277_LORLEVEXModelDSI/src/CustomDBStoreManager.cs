/*
 * Adds a process-wide record cache on top of the store-backed manager, so repeated reads can skip
 * the ModuleDataStore. The cache is static, so every manager instance shares it. Each entry is
 * keyed by module ID, data GUID and language together. SetData writes the cache first, then writes
 * the store when an adapter exists. TryGetModuleData checks the cache first and falls back to the
 * base store read on a miss.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI
{
    public class CustomDBStoreManager : CustomDBStoreCleanManager
    {
        static AttachedProperties<IModuleData, DbCacheDataId> s_modulesToIds = new AttachedProperties<IModuleData, DbCacheDataId>();
        // Use weak references.  
        static WeakValueDictionary<DbCacheDataId, RecordInfo> s_cachedDbData = new WeakValueDictionary<DbCacheDataId, RecordInfo>();

        /// <summary>
        /// A composite cache key. Two keys match only when module ID, GUID and language are all
        /// equal, so the same data item cached in two languages gives two separate entries.
        /// </summary>
        class DbCacheDataId : IEquatable<DbCacheDataId>
        {
            public ModuleId ModuleId { get; private set; }
            public Guid Guid { get; private set; }
            public StdDriveLanguage Language { get; private set; }

            public DbCacheDataId( ModuleId moduleId, Guid guid, StdDriveLanguage language )
            {
                ModuleId = moduleId;
                Guid = guid;
                Language = language;
            }

            public override bool Equals( object obj )
            {
                // An argument that is not a key becomes null through the as cast, so it compares
                // unequal.
                return Equals( obj as DbCacheDataId );
            }
            public override int GetHashCode()
            {
                // Hashes the same three fields that Equals compares, so equal keys always produce
                // equal hashes.
                return IntHashAlgorithm.GetHashCode( ModuleId, Guid, Language );
            }

            public bool Equals( DbCacheDataId other )
            {
                if (other.IsNull()) 
                    return false;

                return ModuleId.Equals( other.ModuleId) && Guid.Equals( other.Guid ) &&
                       Language.Equals( other.Language );
            }
        }

        public CustomDBStoreManager(ModuleData owner, StdDriveLanguage language, IDictionary<Guid, IDefinitionIuxmlAdapter> adapters, 
                                        CustomDefinitionData customDef, ModuleDataStore store)
            : base( owner, language, adapters, customDef, store )
        {
        }

        /// <summary>
        /// Replaces any existing entry with the same module, GUID and language. The key's module
        /// comes from the data's owner, not from this manager.
        /// </summary>
        public static void UpdateCache( IModuleData moduleData, RecordInfo data, StdDriveLanguage language )
        {
            Guid dataId = moduleData.DataGuid;
            var cacheDataId = new DbCacheDataId( moduleData.Owner.ModuleId, dataId, language );
            s_cachedDbData[cacheDataId] = data;
        }
        public static RecordInfo TryGetRecordFromCache( ModuleId id, Guid guid, StdDriveLanguage language )
        {
            var dbCacheId = new DbCacheDataId( id, guid, language );
            s_cachedDbData.TryGetValue( dbCacheId, out var info );
            return info;
        }

        public override void SetData(IModuleData moduleData, RecordInfo data)
        {
            Guid dataId = moduleData.DataGuid;

            UpdateCache( moduleData, data, Language );

            if (!Adapters.TryGetValue(dataId, out IDefinitionIuxmlAdapter iuxmlAdapter))
                return;

            Store.SetData( moduleData.GetType(), moduleData.Owner.ModuleId, moduleData.DataGuid, iuxmlAdapter, data, RecordTypes.CustomDatabase );
        }

        public override bool TryGetModuleData(IModuleData moduleData, out RecordInfo data)
        {
            data = TryGetRecordFromCache( moduleData.Owner.ModuleId, moduleData.DataGuid, Language );

            // A null from the cache counts as a miss, and the store is read instead.
            if (data.IsNotNull())
                return true;

            return base.TryGetModuleData( moduleData, out data );
        }
    }
}
