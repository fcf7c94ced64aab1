using Microsoft.VisualStudio.Shell;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// CCWErrorTask : Holds CCW specific error details. Has Reference to Task
    /// </summary>
    public class CCWErrorTask : ErrorTask
    {
        /// <summary>
        /// FeatureCategory : Holds GUID of the feature page OF ENGINEERING VIEWS 
        /// </summary>
        public Guid FeatureCategory;

        /// <summary>
        /// Error : Holds the reference to error
        /// </summary>
        public Micro800BuildError Error;
    }

    /// <summary>
    /// NavigationEventArgs: holds Error object, sent on event navigation args. 
    /// </summary>
    public class ErrorNavigationEventArgs : EventArgs
    {
        /// <summary>
        /// Error: Error Object
        /// </summary>
        public Micro800BuildError Error { get; private set; }

        /// <summary>
        /// Constructor initialize Event args
        /// </summary>
        /// <param name="error">Micro800BuildError Object</param>
        public ErrorNavigationEventArgs(Micro800BuildError error)
        {
            // The setter is private, so the error is fixed once the args are created.
            Error = error;
        }
    }
}
