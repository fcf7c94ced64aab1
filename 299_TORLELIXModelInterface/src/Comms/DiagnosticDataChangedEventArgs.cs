using TORLELIX.ModelInterface.Common;
using System;

namespace TORLELIX.ModelInterface.Comms
{
    /// <summary>
    /// Used to respresent data changed event args.
    /// </summary>
    public class DiagnosticDataChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets a file which has changed.
        /// </summary>
        public ICIPFile DiagnosticFile { get; private set; }

        /// <summary>
        /// The file is stored as given. Null isn't rejected, so handlers can receive null.
        /// </summary>
        public DiagnosticDataChangedEventArgs(ICIPFile diagnosticFile)
        {
            DiagnosticFile = diagnosticFile;
        }
    }
}
