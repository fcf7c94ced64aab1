/*
 * Holds the bytes of a side document stored next to its parent's file, at the parent's path with
 * its extension replaced by DocumentType. On first read, content is loaded from the active path
 * and cached in _content. Setting Content replaces the cache, and so does closing a stream opened
 * for writing. TrySaveAs writes a non-empty cache to a file and drops the cache on success, so the
 * next read reloads from disk. SaveStream and SaveStreamAs raise IOException when non-empty
 * content stays unsaved. Exists is false for a path listed in the library's tombstone, and
 * otherwise it checks for non-empty content.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using System;
using System.IO;
using System.Linq;

namespace ZalveLia.ObviFen.Core.Authoring
{
    public class Isa5AnnexedDocument : AcfElement, IAcfDocumentInfo
    {
        /// <summary>
        /// Null means not loaded yet. An empty array means the file is missing, unreadable or only
        /// just created, and both Exists and TrySaveAs treat it as nothing to keep.
        /// </summary>
        private byte[] _content;

        public Isa5AnnexedDocument(string documentType)
        {
            DocumentType = documentType;
        }

        #region IAcfDocument members - Public

        /// <summary>
        /// Holds an extension with its leading dot, as produced by Path.GetExtension, and is
        /// appended to the parent path after that path's own extension is removed.
        /// </summary>
        public string DocumentType { get; protected set; }

        public byte[] Content
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetContent();
                }
            }
            set
            {
                lock (SyncRoot)
                {
                    SetContent(value);
                }
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public string FullPath
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetActiveFullPath();
                }
            }
        }

        public bool Exists
        {
            get
            {
                bool exists = false;
                // With no parent the document never exists.
                if (Parent != null)
                {
                    var library = Parent.GetThreadElements<Isa5Library>().FirstOrDefault();
                    if (library != null)
                    {
                        // The tombstone match ignores case, so a removed file still counts as gone
                        // even if the stored name differs in letter case.
                        var tombStone = from fileInfo in library.FileSystemTombstone
                                        where string.Equals(fileInfo.FullName, FullPath, StringComparison.OrdinalIgnoreCase)
                                        select fileInfo;

                        if (tombStone.Any())
                        {
                            return false;
                        }
                    }

                    // If nothing is cached yet, this reads the file, so a file that is missing,
                    // unreadable or empty reports false.
                    exists = GetContent().Length != 0;
                }
                return exists;
            }
        }

        public void Create()
        {
            // An empty cache still reports false from Exists until bytes are written.
            _content = new byte[0];
        }

        public Stream Open(FileAccess access)
        {
            // Any access other than Read, ReadWrite included, gets a fresh empty stream. The old
            // content is not copied into it, so whatever is written replaces all of it.
            if (FileAccess.Read != access)
            {
                return OpenWrite();
            }

            return OpenRead();
        }

        public Stream Open(FileAccess access, FileShare share)
        {
            // The share mode is ignored because content is handed out from memory.
            return Open(access);
        }

        public void TrySaveAs(string fileName)
        {
            lock (SyncRoot)
            {
                var content = GetContent();

                var fileInfo = new FileInfo(fileName);
                // Empty content writes nothing and creates no file. FileMode.Create replaces an
                // existing file.
                if (content.Length > 0)
                {
                    try
                    {
                        using (var os = fileInfo.Open(FileMode.Create, FileAccess.Write))
                        {
                            os.Write(content, 0, content.Length);
                        }

                        // Dropping the cache after a write makes the next read load from the
                        // active path, which can differ from fileName.
                        ResetContent();
                    }
                    catch (IOException)
                    {
                        // It is not necessary to handle this exception
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the cache is released; the file on disk is left as it is.
                ResetContent();
            }

            base.Dispose(disposing);
        }

        #endregion IAcfDocument members - Public

        #region Stream members

        private Stream OpenRead()
        {
            return new MemoryStream(GetContent());
        }

        private Stream OpenWrite()
        {
            var ms = new Isa5WritableMemoryStream();
            // Subscribing here makes closing the stream copy its bytes into the cache.
            ms.OnMemoryStreamClosing += new Action<MemoryStream>(OnMemoryStreamClosing);
            return ms;
        }

        /// <summary>
        /// MemoryStream that call an action before disposing of the document
        /// </summary>
        private class Isa5WritableMemoryStream : MemoryStream
        {
            public Action<MemoryStream> OnMemoryStreamClosing { get; set; }

            /// <summary>
            /// The callback runs before base.Close, while the buffer is still readable.
            /// Stream.Dispose calls Close, so ending a using block also commits the bytes.
            /// </summary>
            public override void Close()
            {
                OnMemoryStreamClosing(this);
                base.Close();
            }
        }

        private void OnMemoryStreamClosing(MemoryStream ms)
        {
            _content = ms.ToArray();
        }

        public void SaveStream()
        {
            SaveOrThrow(FullPath);
        }

        public void SaveStreamAs(string fullPath)
        {
            SaveOrThrow(fullPath);
        }

        private void SaveOrThrow(string fullPath)
        {
            // Empty content never throws: TrySaveAs skips the write, and the check below needs a
            // non-empty cache.
            lock (SyncRoot)
            {
                TrySaveAs(fullPath);
                // A successful write drops the cache, so content still cached means nothing was written.
                if (_content != null && _content.Length > 0)
                {
                    throw new IOException("The document could not be saved to " + fullPath + ".");
                }
            }
        }

        #endregion Stream members

        #region Content and File Access members

        private byte[] GetContent()
        {
            // The first call fills the cache. Later calls return the same array until ResetContent
            // or a write replaces it.
            return _content ?? InitializeContent();
        }

        private void SetContent(byte[] content)
        {
            _content = content;
        }

        private byte[] InitializeContent()
        {
            // A not created file or a file not ready for reading has a zero length content
            _content = new byte[0];

            var fileInfo = new FileInfo(GetActiveFullPath());
            if (fileInfo.Exists)
            {
                try
                {
                    // Only IOException and UnauthorizedAccessException are caught. Any other
                    // exception from opening or reading propagates, and the cache stays empty.
                    using (var fs = fileInfo.OpenRead())
                    {
                        _content = new byte[fs.Length];
                        fs.Read(_content, 0, _content.Length);
                    }
                }
                catch (IOException)
                {
                    // The file exists but it is actually inactessible. 
                    // We keep a empty content informing it needs to be created
                }
                catch (UnauthorizedAccessException)
                {
                    // The file exists but it is actually not authorized for loading. 
                    // We keep a empty content informing it needs to be created
                }
            }
            return _content;
        }

        private void ResetContent()
        {
            _content = null;
        }

        private string GetProposedFullPath()
        {
            return GetParentPathWithoutExtension(AcfFileSystemBindingKind.Proposed) + DocumentType;
        }

        private string GetActiveFullPath()
        {
            return GetParentPathWithoutExtension(AcfFileSystemBindingKind.Active) + DocumentType;
        }

        /// <summary>
        /// Example: parent path dir\name.abc gives directory dir and file name name, so the result
        /// is dir\name, and GetActiveFullPath then appends the DocumentType, such as .def.
        /// </summary>
        private string GetParentPathWithoutExtension(AcfFileSystemBindingKind bindingKind)
        {
            string parentPath = GetParentPath(bindingKind);
            string directory = Path.GetDirectoryName(parentPath);
            return Path.Combine(directory, Path.GetFileNameWithoutExtension(parentPath));
        }

        private string GetParentPath(AcfFileSystemBindingKind bindingKind)
        {
            // Uses the first IAcfFileSystemBound that Parent.GetThreadElements returns. If there
            // is none, the path is an empty string.
            var bound = Parent.GetThreadElements<IAcfFileSystemBound>().FirstOrDefault();
            if (bound == null)
            {
                return string.Empty;
            }

            return bound.GetFileSystemPath(bindingKind).FullName;
        }

        #endregion Content and File Access members
    }
}
