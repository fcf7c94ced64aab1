/*
 * Keeps the list of annexed files for one project element and the operations on it. Entries can be
 * added or replaced, removed softly through IsRemoved, and opened from memory or from a file under
 * the project's base folder. Every add or removal marks the owning ExtendedProjectInfo dirty so
 * that it is saved later; subclasses supply the folder, the XML element and the key.
 */
namespace ZalveLia.Acf.DataImport {
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using System.Collections.Generic;

    abstract class ExtendedElementInfo : IAcfExtendedElementInfo {
        readonly ExtendedProjectInfo _projectInfo;
        /// <summary>
        /// Not readonly, because the shorter constructor leaves it null until the AcfElement setter
        /// assigns it.
        /// </summary>
        IAcfElement _acfElement;

        public string File = "File";
        public abstract string FolderPath { get; }
        public abstract XElement Element { get; }
        public abstract string Key { get; }
        private readonly ObservableCollection<IAcfExtendedFileInfo> _files = new ObservableCollection<IAcfExtendedFileInfo>();
        protected ExtendedElementInfo(ExtendedProjectInfo projectInfo, IAcfElement acfElement) {
            _projectInfo = projectInfo;
            _acfElement = acfElement;
        }

        protected ExtendedElementInfo(ExtendedProjectInfo projectInfo) {
            _projectInfo = projectInfo;
        }

        public virtual ExtendedFileInfo NewExtendedFileInfo(string filename, byte[] content = null) {
            return new ExtendedFileInfo(this, filename, content);
        }

        #region IAcfExtendedElementInfo Members

        /// <summary>
        /// A new file starts as an empty in-memory array; otherwise the entry gets null content,
        /// and OpenRead and GetStream open it from its path on disk.
        /// </summary>
        IAcfExtendedFileInfo IAcfExtendedElementInfo.AddFile(string fileName, bool createNewFile) {
            IAcfExtendedFileInfo ret = null;
            if (createNewFile) {
                ret = AddFile(fileName, new byte[0]);
                ret.IsContentOnMemory = true;
            } else {
                ret = AddFile(fileName);
            }
            return ret;
        }

        IAcfExtendedFileInfo IAcfExtendedElementInfo.AddFile(string fileName, byte[] content) {
            var ret = AddFile(fileName, content);
            return ret;
        }

        public abstract void SaveContent();

        public ObservableCollection<IAcfExtendedFileInfo> Files {
            get { return _files; }
        }

        public IAcfExtendedProjectInfo ProjectInfo { get { return _projectInfo; } }

        public IAcfExtendedFileInfo AddFile(string fileName) {
            return AddFile(fileName, null);
        }

        /// <summary>
        /// File names match without regard to case. An existing entry is removed and the new one
        /// appended, so a replaced file moves to the end of Files. In both cases the project is
        /// marked dirty.
        /// </summary>
        public virtual IAcfExtendedFileInfo AddFile(string fileName, byte[] content) {
            var file = NewExtendedFileInfo(fileName, content);
            var exists = GetFileInfo(fileName);
            if (exists != null) {
                _files.Remove(exists);
                _files.Add(file);
            } else {
                _files.Add(file);
            }
            _projectInfo.IsDirty = true;
            return file;
        }

        /// <summary>
        /// Removal only sets the flag, so the entry stays in Files; a name with no entry throws
        /// FileNotFoundException.
        /// </summary>
        public virtual void RemoveFile(string fileName) {
            var file = GetFileInfo(fileName);
            if (file == null) {
                throw new FileNotFoundException();
            }
            file.IsRemoved = true;
            _projectInfo.IsDirty = true;
        }

        /// <summary>
        /// Returns null for an unknown name but throws for a removed one; in-memory content is
        /// served without touching the disk.
        /// </summary>
        public virtual Stream OpenRead(string fileName) {
            var file = GetFileInfo(fileName);
            if (file != null) {
                if (file.IsRemoved) {
                    throw new FileNotFoundException();
                }
                if (file.IsContentOnMemory) {
                    return new ExtendedMemoryStream(file);
                }
                return new FileStream(GetFullPath(fileName), FileMode.Open, FileAccess.Read);
            }
            return null;
        }

        public virtual Stream GetStream(string fileName) {
            var file = GetFileInfo(fileName);
            if (file != null) {
                if (file.IsRemoved) {
                    throw new FileNotFoundException();
                }
                if (file.IsContentOnMemory) {
                    return new ExtendedMemoryStream(file);
                }

                // Unlike OpenRead, this opens the disk file for both reading and writing.
                return new FileStream(GetFullPath(fileName), FileMode.Open, FileAccess.ReadWrite);
            }
            return null;
        }

        public virtual IAcfExtendedFileInfo GetFileInfo(string fileInfo) {
            return _files.FirstOrDefault(f => f.FileName.Equals(fileInfo, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Example: BaseFolder "Data", FolderPath "E1" and file name "a.txt" are joined with the
        /// platform separator into one path. A rooted file name replaces the folders entirely, as
        /// Path.Combine does.
        /// </summary>
        public virtual string GetFullPath(string fileName) {
            var folder = Path.Combine(_projectInfo.BaseFolder, this.FolderPath);
            folder = Path.Combine(folder, fileName);
            return folder;
        }

        public virtual bool Contains(string fileName) {
            var file = GetFileInfo(fileName);
            return file != null && !file.IsRemoved;
        }

        public virtual IAcfElement AcfElement {
            get { return _acfElement; }
            set { _acfElement = value; }
        }

        /// <summary>
        /// Scans every non-removed element record, this one included, for a non-removed file whose
        /// FullName equals path regardless of case.
        /// </summary>
        public bool UsedElseWhere(string path) {
            bool found = false;
            foreach (var entry in ProjectInfo.ExtendedElements) {
                if (entry != null && !entry.IsRemoved) {
                    foreach (IAcfExtendedFileInfo fileInfo in entry.Files) {
                        if (fileInfo != null && !fileInfo.IsRemoved && String.Compare(path, fileInfo.FullName, true) == 0) {
                            found = true;
                        }
                    }
                }
            }
            return found;
        }
        public bool IsRemoved { get; set; }
        #endregion
    }
}
