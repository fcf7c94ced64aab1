using SELDALOR.AutomationInterface.Types.Interfaces;
using System;

namespace SELDALOR.AutomationInterface
{
    /// <summary>
    /// Provides a new guid
    /// </summary>
    /// <threadsafety static="true" instance="true" />
    internal class GuidProvider : IGuidProvider
    {
        /// <summary>
        /// Gets a guid.
        /// </summary>
        /// <returns>a new guid</returns>
        public Guid GetGuid()
        {
            // Wrapped behind IGuidProvider so that callers can substitute it.
            return Guid.NewGuid();
        }
    }
}
