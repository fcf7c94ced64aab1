/*
 * Holds a document's content as a byte array instead of a file. Each Open hands out a writable
 * memory stream seeded from the stored bytes, and closing that stream stores its contents back;
 * Create and the save methods do nothing.
 */
namespace ZalveLia.Acf.DataImport.FileSystemPort {
    using System;
    using System.IO;

    /// <summary>
    /// Implements IAcfDocumentInfo using MemoryStream
    /// </summary>
    public class AcfMemoryDocumentInfo : ZalveLia.Acf.Core.Authoring.IAcfDocumentInfo {
        byte[] _content;

        /// <summary>
        /// Create a new empty AcfMemoryDocumentInfo
        /// </summary>
        public AcfMemoryDocumentInfo() {
            Exists = true;
            IsReadOnly = false;
            FullPath = string.Empty;
        }

        /// <summary>
        /// Runs when a stream returned by Open closes; when several streams were open, the last one
        /// closed sets the content.
        /// </summary>
        void OnMemoryStreamClosing(MemoryStream ms) {
            _content = ms.ToArray();
        }

        #region IAcfDocumentInfo Members

        public void Create() {
        }

        public bool Exists { get; private set; }

        public string FullPath { get; private set; }

        public bool IsReadOnly { get; private set; }

        public Stream Open(FileAccess access, FileShare share) {
            // Until the first close the content is null, so the stream starts empty.
            var ret = _content == null ? new AcfWritableMemoryStream() : new AcfWritableMemoryStream(_content);
            ret.OnMemoryStreamClosing += new Action<MemoryStream>(OnMemoryStreamClosing);
            return ret;
        }

        public Stream Open(FileAccess access) {
            return Open(access, FileShare.None);
        }

        public void SaveStream() {
        }

        public void SaveStreamAs(string fullPath) {
        }

        #endregion
    }
}
