/*
 * Builds the project and, only when the build succeeds, downloads the active device configuration
 * over its online session. The work runs in OnExecute on the background worker started by
 * AsyncCommand.Execute. The outcome is reported through e.Result, which the base passes on to
 * RunWorkerCompleted handlers.
 */
namespace TORLELIX.DeviceDetailsViewModel
{
    using TORLELIX.Logger;
    using TORLELIX.ModelInterface;
    using TORLELIX.ServicesProvider;
    using TORLELIX.Vsx.Globalization;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// Download Command class
    /// </summary>
    public class DownloadCommand : AsyncCommand
    {

        #region Fields

        /// <summary>
        /// logger_ field
        /// </summary>
        private static GSRLogger logger_;

        #endregion Fields

        /// <summary>
        /// Gets a reference to the Logger instance for the class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                // The logger is created on first use and cached in the static field for every
                // instance of this class.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }
        /// <summary>
        /// Initializes a new instance of the DownloadCommand class.
        /// </summary>
        public DownloadCommand(string name)
            : base(name)
        {
        }

        #region Protected Methods

        /// <summary>
        /// Provide an interface for the AsyncCommand class.
        /// </summary>
        protected override void OnExecute(DoWorkEventArgs e)
        {
            IDeviceDataManager dataMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;

            string sessionFilePath = Path.Combine(dataMgr.GSRProjectDirectory, GeneralRes.SessionFileName);
         
            bool downloadStatus = false;
            IBuildTaskManager buildTaskMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IBuildTaskManager)) as IBuildTaskManager;
            // A failed build skips the download entirely, leaving downloadStatus false.
            if (buildTaskMgr.BuildExecute(false))
            {
                // The verification ID is cleared before the download, the same step
                // ConnectToDeviceCommand takes when the user picks Download on a mismatch.
                dataMgr.ActiveDeviceConfiguration.ClearVerificationID();
                downloadStatus = dataMgr.ActiveDeviceConfiguration.OnlineSession.Download();
            }
            // The message is always empty, so only the success flag distinguishes outcomes.
            e.Result = new AsyncCommand.Result(downloadStatus, string.Empty);
        }

        public override string DisplayText
        {
            get { return ControllerStatusRes.DownloadCommandCaption; }
        }



        #endregion Protected Methods
    }
}
