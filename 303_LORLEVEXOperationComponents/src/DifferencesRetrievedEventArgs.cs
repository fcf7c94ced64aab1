using LORLEVEX.Model.Core;
using System;
using System.Collections.Generic;

namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// A diffrence event list and module id bundle
    /// </summary>
    public class DifferencesRetrievedEventArgs : EventArgs
    {
        /// <summary>
        /// List of differences given in the event
        /// </summary>
        public List<IDifferenceSelection> Differences { get; }
        
        /// <summary>
        /// The modules the differences given in the event are associated with
        /// </summary>
        public ModuleId ModuleId { get; }

        /// <summary>
        /// A simple constructor
        /// </summary>
        /// <param name="differences">List of Diffs</param>
        /// <param name="moduleId">Module Associated with them</param>
        public DifferencesRetrievedEventArgs(IEnumerable<IDifferenceSelection> differences, ModuleId moduleId)
        {
            // Copies the input, so later changes to the source sequence do not show here; a null
            // sequence throws.
            Differences = new List<IDifferenceSelection>(differences);
            ModuleId = moduleId;
        }
    }
}
