namespace ZalveLia.Acf.DataImport.FileSystemPort {
    using System;
    using System.IO;

    /// <summary>
    /// A growable memory stream that hands its content to a listener when it is closed.
    /// </summary>
    internal class AcfWritableMemoryStream : MemoryStream {
        bool _closing;

        public AcfWritableMemoryStream() {
        }

        public AcfWritableMemoryStream(byte[] content) {
            Write(content, 0, content.Length);
            Position = 0;
        }

        public event Action<MemoryStream> OnMemoryStreamClosing;

        protected override void Dispose(bool disposing) {
            if (disposing && !_closing) {
                _closing = true;
                var handler = OnMemoryStreamClosing;
                if (handler != null) {
                    handler(this);
                }
            }
            base.Dispose(disposing);
        }
    }
}
