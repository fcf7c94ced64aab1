/*
 * Represents one folder of the catalog tree and eagerly mirrors the whole directory structure
 * below it. Each constructor fixes the folder's place (level, hash, sub-directory) and then scans
 * the disk: sub-folders whose names parse as an id part become child nodes, built recursively, and
 * .iux files become file entries parsed on demand. The catalog's lookups then call
 * AddAllItemsFromFiles on chosen folders, which parses a file only when the caller's name filter
 * accepts it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading;

namespace LORLEVEX.Utilities
{
    public sealed class ObjectCatalogFolderInfo
    {
        public ObjectCatalogIdPart IdPart { get; private set; }

        /// <summary>
        /// Zero for the top folder and one more per level down; ObjectCatalog uses it as the index
        /// into the id path of the next child to descend to.
        /// </summary>
        public int LevelIndex { get; private set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public uint Hash { get; private set; }

        /// <summary>
        /// Path relative to BasePath; empty for the top folder, otherwise ending with a backslash.
        /// </summary>
        public string SubDirectory { get; private set; }

        internal Dictionary<ObjectCatalogIdPart, ObjectCatalogFolderInfo> ChildFolders { get; private set; }

        /// <summary>
        /// Keyed by file name without extension; a file is parsed only when its Lazy Value is first
        /// read.
        /// </summary>
        internal Dictionary<string, Lazy<ObjectCatalogFileInfo>> Files { get; private set; }

        public ObjectCatalog Catalog { get; private set; }

        public ObjectCatalogFolderInfo ParentFolder { get; private set; }

        /// <summary>
        /// Constructor for the "Top Folder".
        /// </summary>
        internal ObjectCatalogFolderInfo(ObjectCatalog owner)
        {
            this.Catalog = owner;
            this.LevelIndex = 0;
            this.Hash = 0;
            this.IdPart = null;

            this.SubDirectory = string.Empty;

            UpdateFilesFolders();
        }

        internal ObjectCatalogFolderInfo(ObjectCatalogFolderInfo oneLevelUp, ObjectCatalogIdPart id)
        {
            Catalog = oneLevelUp.Catalog;
            ParentFolder = oneLevelUp;
            LevelIndex = oneLevelUp.LevelIndex + 1;
            Hash = (uint)IntHashAlgorithm.GetNextHashCode((int)oneLevelUp.Hash, id);
            IdPart = id;

            // Uses the same header-plus-hex form as ObjectCatalogIdPart.ToString, so it matches
            // the path ObjectCatalog.GetDirectory builds.
            SubDirectory = oneLevelUp.SubDirectory + id.HeaderChar.ToString() + Math2.ToHexString(id.Number) + '\\';

            // Runs last because the scan creates children that read this folder's Catalog,
            // LevelIndex, Hash and SubDirectory.
            UpdateFilesFolders();
        }

        private void UpdateFilesFolders()
        {
            var dirPath = Catalog.BasePath + this.SubDirectory;
            var dirInfo = new DirectoryInfo(dirPath);
            // Construction is recursive, so a folder missing anywhere in the tree aborts building
            // the whole catalog.
            if (!dirInfo.Exists)
            {
                throw new InvalidOperationException("Cannot have folder info for folder that doesn't exist: " + dirPath);
            }

            ChildFolders = new Dictionary<ObjectCatalogIdPart, ObjectCatalogFolderInfo>();
            Files = new Dictionary<string, Lazy<ObjectCatalogFileInfo>>();

            foreach (var childDir in dirInfo.GetDirectories())
            {
                ObjectCatalogIdPart idPart;
                // Folders whose names don't parse, such as one-character names, are ignored.
                if (ObjectCatalogIdPart.TryParse(childDir.Name, out idPart))
                {
                    // Two folder names that parse to the same part, such as A1 and A01, make Add
                    // throw.
                    ChildFolders.Add(idPart, new ObjectCatalogFolderInfo(this, idPart));
                }
            }

            foreach (var childFile in dirInfo.GetFiles("*.iux"))
            {
                var fullName = childFile.FullName;
                Files.Add(
                    Path.GetFileNameWithoutExtension(childFile.Name),
                    new Lazy<ObjectCatalogFileInfo>(() => new ObjectCatalogFileInfo(this, fullName), LazyThreadSafetyMode.ExecutionAndPublication));
            }
        }

        /// <summary>
        /// Passes the id path on so each file can filter its sub-range levels; the predicate
        /// receives the file name without extension and this folder.
        /// </summary>
        internal void AddAllItemsFromFiles(IList<ObjectCatalogIdPart> parts, Func<string, ObjectCatalogFolderInfo, bool> fileNameMatches, string nodeName, Dictionary<string, CatalogItem> foundItems)
        {
            foreach (var fileInfo in Files)
            {
                if (fileNameMatches(fileInfo.Key, this))
                {
                    fileInfo.Value.Value.AddAllitems(parts, nodeName, foundItems);
                }
            }
        }

        internal void AddAllItemsFromFiles(Func<string, ObjectCatalogFolderInfo, bool> fileNameMatches, string nodeName, List<CatalogItem> foundItems)
        {
            foreach (var fileInfo in Files)
            {
                if (fileNameMatches(fileInfo.Key, this))
                {
                    fileInfo.Value.Value.AddAllitems(nodeName, foundItems);
                }
            }
        }
    }
}
