using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// This interface is to be implemented for an Micro 800 device solutions object to do the generation of CCW configuration build outputs.
    /// </summary>
    public interface ICCWBuildTask
    {
        #region methods

        /// <summary>
        /// Method to execute the build task
        /// </summary>
        List<Micro800BuildError> Execute();

        #endregion
    }
}
