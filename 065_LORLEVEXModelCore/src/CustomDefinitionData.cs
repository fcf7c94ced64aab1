/*
 * Locates, opens and saves the custom database files that belong to one module data item, all kept
 * in a folder derived from the owner's module id and data Guid. Both constructors compute the same
 * folder path. GetStore opens or creates a package for a file and writes a header only when the
 * package is new. TryGetStore only opens an existing shared package. SaveStore writes the store
 * back under the file name recorded in its header. Static helpers list the folder's files and
 * convert between a data Guid and its "E_"-prefixed folder name.
 */
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.IO;

namespace LORLEVEX.Model.Core
{
    public class CustomDefinitionData
    {
        /// <summary>
        /// The database path for the owner's id, plus '\\' and SubFolder; every file path below is
        /// joined onto it.
        /// </summary>
        string m_saveFolderV2;
        ModuleId m_ownerId;
        Type m_ownerType;
        Guid m_ownerGuid;
        Version m_version;
        internal string SubFolder { get; private set; }

        public CustomDefinitionData(IModuleData owner, Version version)
        {
            Guard.ArgumentNotNull(owner, "owner");
            m_ownerId = owner.Owner.ModuleId;
            m_ownerType = owner.GetType();
            m_ownerGuid = owner.DataGuid;
            m_version = version;
            // SubFolder must be set first, because the save folder path on the next line appends
            // it.
            SubFolder = GetCustomDatabaseFolderName(m_ownerGuid);
            m_saveFolderV2 = DatabasesV2.PathForDatabase(m_ownerId.AllIdParts, false) + '\\' + SubFolder;
        }

        public CustomDefinitionData(ModuleId id, Type moduleDataType, Guid moduleDataGuid, Version version)
        {
            Guard.ArgumentNotNull(id, "id");
            Guard.ArgumentNotNull(moduleDataType, "moduleDataType");
            m_ownerId = id;
            m_ownerType = moduleDataType;
            m_ownerGuid = moduleDataGuid;
            m_version = version;
            SubFolder = GetCustomDatabaseFolderName(m_ownerGuid);
            m_saveFolderV2 = DatabasesV2.PathForDatabase(m_ownerId.AllIdParts, false) + '\\' + SubFolder;
        }

        /// <summary>
        /// With forceEmptyPackage the package is unshared and not tied to the file path. The
        /// header, including the file name, is written only when the package is new, so an existing
        /// file keeps its own header.
        /// </summary>
        public ModuleDataStore GetStore(string file, bool forceEmptyPackage)
        {
            ModuleDataStore store;
            bool newlyCreated = false;
            PackageManager2 package;
            if (forceEmptyPackage)
            {
                package = PackageManager2.CreateUnsharedPackage();
                newlyCreated = true;
            }
            else
            {
                // The returned flag tells whether the shared package was newly created, which
                // decides below whether a header is stamped.
                newlyCreated = PackageManager2.GetOrCreateSharedPackage(m_saveFolderV2 + '\\' + file, out package);
            }

            store = new ModuleDataStore(package);

            if (newlyCreated)
            {
                store.SetHeaderFile(m_ownerId, m_ownerType, m_ownerGuid, file, m_version, RecordTypes.CustomDatabase);
            }

            return store;
        }

        /// <summary>
        /// Opens only a shared package that already exists and writes no header; on failure it
        /// returns false and store stays null.
        /// </summary>
        public bool TryGetStore(string file, out ModuleDataStore store)
        {
            store = null;
            PackageManager2 package;
            if (!PackageManager2.TryOpenSharedPackage(m_saveFolderV2 + '\\' + file, out package))
            {
                return false;
            }

            store = new ModuleDataStore(package);

            return true;
        }

        /// <summary>
        /// Does nothing unless the store reports unsaved data. The target file name comes from the
        /// store's CustomDatabase header, not from the caller, so a store from GetStore saves under
        /// the file name given there.
        /// </summary>
        public void SaveStore(ModuleDataStore store)
        {
            LORLEVEX.Utilities.Guard.ArgumentNotNull(store, "store");
            if (store.DataNeedsSaved)
            {
                UdcStoreHeader header;
                UdcHeaderStoreModuleDataCore storeModule;
                store.GetHeaderFile(RecordTypes.CustomDatabase, out header, out storeModule);

                store.Save(m_saveFolderV2 + '\\' + storeModule.FileName);
            }
        }

        /// <summary>
        /// Returns the names of the files stored in the custom database folder of this data.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetFiles()
        {
            return GetFiles(m_saveFolderV2);
        }

        /// <summary>
        /// A missing folder yields an empty set. Only top-level entries are read, and only names
        /// without paths are kept.
        /// </summary>
        private static HashSet<string> GetFiles(string saveFolder)
        {
            DirectoryInfo dir = new DirectoryInfo(saveFolder);
            if (!dir.Exists)
            {
                return new HashSet<string>();
            }

            FileInfo[] fileList = dir.GetFiles("*", SearchOption.TopDirectoryOnly);
            HashSet<String> filenameSet = new HashSet<string>();
            for (int i = 0; i < fileList.Length; ++i)
            {
                filenameSet.Add(fileList[i].Name);
            }

            return filenameSet;
        }

        public static HashSet<string> GetFiles(ModuleId id, Guid moduleDataGuid)
        {
            string folder = GetCustomDatabaseFolderName(moduleDataGuid);
            string folderToUse = DatabasesV2.PathForDatabase(id.AllIdParts, false) + '\\' + folder;
            return GetFiles(folderToUse);
        }

        /// <summary>
        /// A Guid's 16 bytes always encode to 24 base64 characters ending in "==". '/' is replaced
        /// by '-' so the text can serve as a single folder name.
        /// </summary>
        public static string GetCustomDatabaseFolderName(Guid guid)
        {
            string base64 = Convert.ToBase64String(guid.ToByteArray()).Replace('/', '-');
            return "E_" + base64;
        }

        /// <summary>
        /// Reverses GetCustomDatabaseFolderName. The prefix check ignores case, but the base64 part
        /// must decode to exactly 16 bytes. Any decode exception is caught, and guid stays empty
        /// whenever false is returned.
        /// </summary>
        public static bool TryGetGuidForCustomDatabaseFolderName(string folder, out Guid guid)
        {
            guid = new Guid();
            if (!folder.StartsWith("E_", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            try
            {
                byte[] bytes = Convert.FromBase64String(folder.Substring(2).Replace('-', '/'));
                if (bytes.Length != 16)
                {
                    return false;
                }

                guid = new Guid(bytes);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
