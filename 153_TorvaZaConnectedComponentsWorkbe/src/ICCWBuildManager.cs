namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// This is the interface for CCW build manager which controlled the flow of overall configuration feature build processing.
    /// </summary>
    public interface ICCWBuildManager
    {
        #region methods

        /// <summary>
        /// Starts building all device solutions
        /// </summary>
        /// <param name="parent">Controller object</param>
        /// <param name="configName">Name of the current active configuration</param>
        /// <param name="errorTaskService">Reference to the TaskService</param>
        /// <param name="isDownloadProcess">Is Current Process a Download process</param>
        /// <returns>Returns true if it has build successfully. Returns false otherwise</returns>
        bool BuildAll(object parent, string configName, IErrorTaskService errorTaskService, bool isDownloadProcess);

        #endregion
    }
}
