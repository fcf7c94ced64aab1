using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace TORLELIX.DeviceDetailsViewModel
{
    /// <summary>
    /// Runs the upload synchronously, unlike the other AsyncCommands, because OnExecute opens a
    /// window, which needs the calling UI thread.
    /// </summary>
    public class UploadCommand : AsyncCommand
    {
        #region Fields


        /// <summary>
        /// logger_ field
        /// </summary>
        private static GSRLogger logger_;

        #endregion Fields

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
        /// <summary>
        /// Initializes a new instance of the UploadCommand class.
        /// </summary>
        public UploadCommand(string name)
            : base(name)
        {
        }

        #region Public Methods
        /// <summary>
        /// ExecuteCommand, what executes when the command is triggered.
        /// </summary>
        /// <param name="parameter">null object.</param>
        public override void Execute(object parameter)
        {

            try
            {
                // Disables the command and raises RunWorkerStarting, just as the asynchronous path
                // does.
                this.OnRunWorkerStarting();

                OnExecute(new DoWorkEventArgs(null));

                // Passes null, so RunWorkerCompleted handlers must tolerate null arguments. On the
                // synchronous path the Result set by OnExecute is not delivered to them.
                this.OnRunWorkerCompleted(null);
            }
            catch (Exception e)
            {
                // Every failure is wrapped in a GsrException that carries only the message. If
                // OnExecute throws, OnRunWorkerCompleted is still raised so IsExecuting is reset.
                this.OnRunWorkerCompleted(null);
                string msg = string.Format("Upload Exception: {0}", e.Message);
                throw new GsrException(this.GetType().Name, msg);
            }
        }
        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Provide an interface for the base class.
        /// </summary>
        protected override void OnExecute(DoWorkEventArgs e)
        {
            IDeviceDataManager mgr = GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
            IErrorTaskService errorservice = GsrServicesProvider.Instance.GetServiceProvider(typeof(IErrorTaskService)) as IErrorTaskService;
            // Clear the Error Provider
            if (errorservice != null)
            {
                errorservice.ClearErrors(false);
            }

            // Neither sessionFilePath nor the initial uploadStatus value is used afterwards.
            string sessionFilePath = string.Empty;
            bool uploadStatus = false;

            // The configuration window is opened before the upload begins.
            ShellUtils.OpenGSRConfigWindow();
            uploadStatus = mgr.ActiveDeviceConfiguration.OnlineSession.Upload();

            e.Result = new AsyncCommand.Result(uploadStatus, string.Empty);
        }

        public override string DisplayText
        {
            get { return ControllerStatusRes.UploadCommandCaption; }
        }
        #endregion Protected Methods

    }
}
