using System;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Represents a document saved event.
    /// </summary>
    public class AcfDocumentSavedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new AcfDocumentSavedEventArgs instance.
        /// </summary>
        public AcfDocumentSavedEventArgs()
        {

        }
    }
}
