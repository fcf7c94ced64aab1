using System;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// Asks the subscribers of INode.TestCanWrite whether a write may go ahead. A subscriber that
    /// blocks the write sets CanWrite to a failed result; untouched it stays a success.
    /// </summary>
    public class TestCanWriteEventArgs : EventArgs
    {
        public TestCanWriteEventArgs(IChangingData writable, IDataManager manager)
        {
            Writable = writable;
            Manager = manager;
            CanWrite = Result.GetSuccessResult();
        }

        /// <summary>The value to be written; null when a whole data manager is asked about.</summary>
        public IChangingData Writable { get; }

        public IDataManager Manager { get; }

        public Result CanWrite { get; set; }
    }
}
