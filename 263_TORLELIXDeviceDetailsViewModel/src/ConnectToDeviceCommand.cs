using TORLELIX.CommonDialog;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;
using TORLELIX.Vsx.Globalization;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace TORLELIX.DeviceDetailsViewModel
{
    /// <summary>
    /// A class The Connect To Device command.
    /// </summary>
    public class ConnectToDeviceCommand : AsyncCommand
    {

        #region Fields

        /// <summary>
        /// Initializes a new instance of the ConnectToDeviceCommand class.
        /// </summary>
        public ConnectToDeviceCommand(string name)
            : base(name)
        {
        }

        private static GSRLogger logger_;


        /// <summary>
        /// Gets a value indicating whether Logger singleton instance for the logger class
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        #endregion Fields

        #region Protected Methods

        /// <summary>
        /// Provide an interface for the base class.
        /// </summary>
        protected override void OnExecute(DoWorkEventArgs e)
        {
            bool connectStatus = false;
            IBuildTaskManager buildTaskMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IBuildTaskManager)) as IBuildTaskManager;
            // Going online is only attempted after a successful build. A failed build leaves
            // connectStatus false.
            if (buildTaskMgr.BuildExecute(false))
            {
                IDeviceDataManager dataMgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
                // If there is no CRC mismatch, ResolveCRCMismatch returns true, so connectStatus
                // stays true after a successful GoOnline.
                connectStatus = dataMgr.ActiveDeviceConfiguration.OnlineSession.GoOnline();
                if(connectStatus)
                connectStatus = ResolveCRCMismatch(dataMgr.ActiveDeviceConfiguration);
            }
            // Message is always empty. Callers rely on IsSuccess only.
            e.Result = new AsyncCommand.Result(connectStatus, string.Empty);
        }

        /// <summary>
        /// The user picks which side wins: the device, the project, or abort. The session is only
        /// taken offline on abort, and on a mismatch the result is true only when the chosen transfer succeeds.
        /// </summary>
        private bool ResolveCRCMismatch(IDeviceConfiguration deviceConfig)
        {
            bool isConnected = false;

            if (deviceConfig != null)
            {
                if (deviceConfig.IsCRCMismatch)
                {
                    // This shows a dialog while still on the worker thread that runs OnExecute.
                    MismatchDlgResult result = ProjecMismatchWinView.ShowDialog(true);
                    switch (result)
                    {
                        //Downlaod all from Device
                        case MismatchDlgResult.Download:
                            {
                                // The verification ID is cleared before the transfer, so a stale
                                // ID cannot remain attached to the changed configuration.
                                deviceConfig.ClearVerificationID();
                                isConnected = deviceConfig.OnlineSession.Download();
                            }
                            break;

                        //Upload all to Device
                        case MismatchDlgResult.Upload:
                            {
                                isConnected = deviceConfig.OnlineSession.Upload();
                            }
                            break;
                        // Any result other than Download or Upload falls back to going offline.
                        case MismatchDlgResult.Cancel:
                        default:
                            {
                                deviceConfig.OnlineSession.GoOffline();
                            }
                            break;
                    }

                }
                else
                {
                    isConnected = true;
                }
            }
            return isConnected;
        }

        public override string DisplayText
        {
            get { return ControllerStatusRes.ConnectToDeviceCommandCaption; }
        }
        #endregion Protected Methods
    }
}
