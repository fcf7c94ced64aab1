using LORLEVEX.Model.Core;
using System;
using System.Collections.Generic;

namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// Helpers Event Argumnets
    /// </summary>
    public class HelpersRetrievedEventArgs : EventArgs
    {
        /// <summary>
        /// The Helpers
        /// </summary>
        public List<IDeviceConfiguration> Helpers { get; }
        
        /// <summary>
        /// The Associated Module Id
        /// </summary>
        public ModuleId ModuleId { get; }

        /// <summary>
        /// A simple constructor
        /// </summary>
        /// <param name="helpers">Helpers</param>
        /// <param name="moduleId">Associated Module ID</param>
        public HelpersRetrievedEventArgs(IEnumerable<IDeviceConfiguration> helpers, ModuleId moduleId)
        {
            // Copies the helpers into a new list; a null sequence throws.
            Helpers = new List<IDeviceConfiguration>(helpers);
            ModuleId = moduleId;
        }
    }
}
