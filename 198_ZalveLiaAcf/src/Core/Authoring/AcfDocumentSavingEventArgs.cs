using System;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Represents a document saving event.
    /// </summary>
    public class AcfDocumentSavingEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new AcfDocumentSavingEventArgs instance with specified moniker.
        /// </summary>
        /// <param name="moniker"></param>
        public AcfDocumentSavingEventArgs(string moniker)
        {
            // Stored as given, null included.
            Moniker = moniker;
        }

        /// <summary>
        /// The protected setter lets derived args change the moniker. Handlers outside can only
        /// read it.
        /// </summary>
        public string Moniker { get; protected set; }
    }
}
