using LORLEVEX.WpfViews.WpfBootstrapper;
using System;

namespace LORLEVEX.WpfViews
{
    /// <summary>
    /// Eventarg class that creates the Bootstrapper object
    /// </summary>
    public class WorkspaceAddedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the bootstrapper of the added workspace
        /// </summary>
        public UdcWpfBootstrapper Bootstrapper { get; }

        /// <summary>
        /// Constructor for the Eventarg class
        /// </summary>
        /// <param name="bootstrapper"></param>
        public WorkspaceAddedEventArgs(
            UdcWpfBootstrapper bootstrapper)
        {
            // Stored as given; the bootstrapper is not checked for null here, so handlers should
            // not assume it is set.
            this.Bootstrapper = bootstrapper;
        }
    }
}
