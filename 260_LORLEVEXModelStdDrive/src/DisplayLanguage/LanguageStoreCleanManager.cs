/*
 * Keeps per-language module records in a store file picked by the device language, and keeps a
 * shared in-memory cache of those records. LanguageStoreCleanManager opens the store with an empty
 * package forced, writes each record to the cache and, when a language adapter is registered for
 * the data GUID, also to the store. LanguageStoreManager opens the existing store and checks the
 * cache before the store on every read. SaveLanguageDataStep runs as a module initialization step:
 * it saves the manager held on the language class and then releases it, skipping the save when the
 * module is offline and the store holds no module data.
 */
using System;
using System.Collections.Generic;

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.Core.Iuxml;



namespace LORLEVEX.Model.StdDrive.DisplayLanguage
{
    public class LanguageStoreCleanManager : IManageModuleStore
    {
        public ModuleDataStore Store
        { get; private set; }

        public CustomDefinitionData CustomDef
        { get; private set; }

        public StdDriveLanguage Language
        { get; private set; }


        public LanguageStoreCleanManager(IStdDriveDisplayLanguageClass languageClass)
            : this(languageClass, true)
        { }

        /// <summary>
        /// The store file name comes from the device language, so Language must be set before
        /// GetStore runs. forceEmptyPackage goes straight to GetStore: it is true for this class
        /// and false for LanguageStoreManager.
        /// </summary>
        protected LanguageStoreCleanManager(IStdDriveDisplayLanguageClass languageClass, bool forceEmptyPackage)
        {
            var deviceLang = languageClass.Owner.Data.GetValue_NoInitialize<DeviceLanguage.IStdDriveDeviceLanguageClass>();
            this.Language = deviceLang.Language.Data.Value;

            CustomDef = languageClass.LanguageDataAccess;
            Store = CustomDef.GetStore(StdDriveHelper.GetLanguageFileName(this.Language), forceEmptyPackage);
        }

        /// <summary>
        /// Writes the whole Store back through the same CustomDef that opened it.
        /// </summary>
        public void Save()
        {
            CustomDef.SaveStore(this.Store);
        }



        public virtual void SetData(IModuleData moduleData, RecordInfo data)
        {
            var dataId = moduleData.DataGuid;

            // The cache is updated before the adapter check, so a record with no registered
            // language adapter still reaches the cache even though the store never gets it.
            LanguageStoreManager.UpdateCache(moduleData, data, this.Language);

            IDefinitionIuxmlAdapter adapter;
            if (!StdDriveAdapters.IudxLangAdapters.TryGetValue(dataId, out adapter))
            { return; }

            this.Store.SetData(moduleData.GetType(), moduleData.Owner.ModuleId, moduleData.DataGuid, adapter, data, RecordTypes.DeviceLanguage);
        }

        /// <summary>
        /// Returns false with null data in two cases: no adapter is registered for the data GUID,
        /// or the store has no DeviceLanguage record for it. The store header is read but then
        /// dropped.
        /// </summary>
        public virtual bool TryGetModuleData(IModuleData moduleData, out RecordInfo data)
        {
            var dataId = moduleData.DataGuid;

            IDefinitionIuxmlAdapter adapter;
            UdcStoreHeader header = null;
            if (!StdDriveAdapters.IudxLangAdapters.TryGetValue(dataId, out adapter))
            {
                data = null;
                return false;
            }

            if (!this.Store.TryGetModuleData(dataId, RecordTypes.DeviceLanguage, adapter, out header, out data))
            {
                data = null;
                return false;
            }

            return true;
        }

        public List<Guid> GetAllModuleData()
        {
            return this.Store.GetAllModuleData();
        }
    }


    public class LanguageStoreManager : LanguageStoreCleanManager
    {
        public LanguageStoreManager(IStdDriveDisplayLanguageClass languageClass) : base(languageClass, false)
        { }



        /// <summary>
        /// The key joins module id, data GUID and language, so the same data in two languages gets
        /// two entries; a second call with the same key replaces the first record.
        /// </summary>
        public static void UpdateCache(
                IModuleData moduleData,
                RecordInfo data,
                StdDriveLanguage language)
        {
            var dataId = moduleData.DataGuid;

            var key = new DbCacheDataId(moduleData.Owner.ModuleId, dataId, language);
            s_cachedDbData[key] = data;
        }

        private static AttachedProperties<IModuleData, DbCacheDataId> s_modulesToIds
            = new AttachedProperties<IModuleData, DbCacheDataId>();

        /// <summary>
        /// A static field, so every manager instance in the process reads and writes this one
        /// cache.
        /// </summary>
        private static WeakValueDictionary<DbCacheDataId, RecordInfo> s_cachedDbData
            = new WeakValueDictionary<DbCacheDataId, RecordInfo>();


        /// <summary>
        /// A value-equality key: Equals and GetHashCode use the same three fields, so equal keys
        /// also hash alike.
        /// </summary>
        private class DbCacheDataId : IEquatable<DbCacheDataId>
        {
            public ModuleId ModuleId { get; private set; }

            public Guid Guid { get; private set; }

            public StdDriveLanguage Language { get; private set; }


            public DbCacheDataId(ModuleId moduleId, Guid guid, StdDriveLanguage language)
            {
                this.ModuleId = moduleId;
                this.Guid = guid;
                this.Language = language;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as DbCacheDataId);
            }

            public override int GetHashCode()
            {
                return IntHashAlgorithm.GetHashCode(this.ModuleId, this.Guid, this.Language);
            }

            public bool Equals(DbCacheDataId other)
            {
                if (other.IsNull())
                    return false;

                return this.ModuleId.Equals(other.ModuleId)
                    && this.Guid.Equals(other.Guid)
                    && this.Language.Equals(other.Language);
            }
        }



        /// <summary>
        /// A null return means a miss; TryGetModuleData below then falls back to the store.
        /// </summary>
        public static RecordInfo TryGetRecordFromCache(ModuleId id, Guid guid, StdDriveLanguage language)
        {
            var key = new DbCacheDataId(id, guid, language);

            RecordInfo data;
            s_cachedDbData.TryGetValue(key, out data);
            return data;
        }

        public override bool TryGetModuleData(IModuleData moduleData, out RecordInfo data)
        {
            // A cache hit returns at once and skips the adapter lookup and the store read.
            data = TryGetRecordFromCache(moduleData.Owner.ModuleId, moduleData.DataGuid, this.Language);
            if (data.IsNotNull())
            {
                return true;
            }

            return base.TryGetModuleData(moduleData, out data);
        }
    }


    /// <summary>
    /// This class is used to save the display language database after
    /// all the drive language data has been written to it.
    /// </summary>
    public class SaveLanguageDataStep : IInitializeModule
    {
        private static readonly SaveLanguageDataStep s_Instance = new SaveLanguageDataStep();

        public static SaveLanguageDataStep Instance
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return SaveLanguageDataStep.s_Instance; }
        }

        private SaveLanguageDataStep()
        { }



        public void Initialize(IModule module, LORLEVEX.Utilities.TaskToken token)
        {
            IStdDriveDisplayLanguageClass languageClass;
            if (!module.Data.TryGetValue_NoInitialize<IStdDriveDisplayLanguageClass>(out languageClass))
            {
                return;
            }

            // An online module is always saved, even when its store is empty; an offline module is
            // saved only when the store holds data.
            if (module.Node.Connection.IsOffline() && languageClass.InitDriveLangDbManager.GetAllModuleData().Count == 0)
            {
                return;
            }


            languageClass.InitDriveLangDbManager.Save();
            // The manager is released after its one save.
            languageClass.InitDriveLangDbManager = null;
        }
    }
}
