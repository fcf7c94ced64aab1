/*
 * Moves an application file between a local path and a device's virtual file system over a CIP
 * transport. Each public entry creates a new RSLinxTransportDriver and passes the work to a worker
 * method. The worker connects, authenticates through IXL with the password, polls until the VFS
 * initializes, then runs the FileManager transfer. IXL and FileManager share the transport, which
 * is assigned to them just before use. Once ConnectToDevice succeeds, the transport is closed,
 * disconnected and cleared in a finally block. Failures are thrown as Exception carrying a
 * resource message.
 */
using System;
using JALROTIX.PVcSettingsPackage;
using TELVEVIO.Protocol.CIP;

namespace JALROTIX.PVcFileTransferLibrary
{
    /// <summary>
    /// The PVcFileTransferAI class .
    /// </summary>
    public class PVcFileTransferAI
    {
        #region Data Members

        /// <summary>
        /// The OSFactory property creates this on first read, and the setter lets callers
        /// substitute another instance for the file checks, deletion and sleeping used here.
        /// </summary>
        private OSFactory m_OSFactory;

        /// <summary>
        /// Unlike the other members, this is not created on demand, so it stays null until an entry
        /// point or caller assigns a driver before the worker methods run.
        /// </summary>
        private ICIPTransport m_TransportDriver;

        private IXL m_IXL;

        private FileManager m_FileManager;
        #endregion Data Members

        #region Properties
        /// <summary>
        /// Gets or sets the os factory.
        /// </summary>
        /// <value>
        /// The os factory.
        /// </value>
        public OSFactory OSFactory
        {
            // ?? creates the default instance on first read and keeps it, so assigning null
            // through the setter makes the next read create a fresh one.
            get { return m_OSFactory ?? (m_OSFactory = new OSFactory()); }
            set { m_OSFactory = value; }
        }

        /// <summary>
        /// Gets or sets the transport driver.
        /// </summary>
        /// <value>
        /// The transport driver.
        /// </value>
        public ICIPTransport TransportDriver
        {
            get { return m_TransportDriver; }
            set { m_TransportDriver = value; }
        }

        /// <summary>
        /// Gets or sets the IXL.
        /// </summary>
        /// <value>
        /// The IXL.
        /// </value>
        public IXL IXL
        {
            get { return m_IXL ?? (m_IXL = new IXL()); }
            set { m_IXL = value; }
        }

        /// <summary>
        /// Gets or sets the file manager.
        /// </summary>
        /// <value>
        /// The file manager.
        /// </value>
        public FileManager FileManager
        {
            get { return m_FileManager ?? (m_FileManager = new FileManager()); }
            set { m_FileManager = value; }
        }

        #endregion Properties

        #region Public Functions

        /// <summary>
        /// Uploads the application.
        /// </summary>
        /// <param name="devicePath">The device path.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="targetPath">The target path.</param>
        /// <param name="password">The password.</param>
        /// <exception cref="Exception"></exception>
        public void UploadApplication(string devicePath, string applicationName, string targetPath, string password)
        {
            // This overwrites any driver set through the property, so a substituted driver is used
            // only when UploadingApplication is called directly.
            TransportDriver = new RSLinxTransportDriver();
            UploadingApplication(devicePath, applicationName, targetPath, password);
        }

        /// <summary>
        /// Uploading the application.
        /// </summary>
        /// <param name="devicePath">The device path.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="targetPath">The target path.</param>
        /// <param name="password">The password.</param>
        /// <exception cref="Exception">
        /// </exception>
        internal void  UploadingApplication(string devicePath, string applicationName, string targetPath, string password)
        {
            // Any existing file at the target is deleted before connecting, so it is gone even if
            // the upload later fails.
            if (OSFactory.IsFileExists(targetPath))
            {
                OSFactory.FileDelete(targetPath);
            }

            // This is outside the try, so a failed connect skips the finally cleanup;
            // ConnectToDevice disconnects on its own after a failed OpenConnection.
            ConnectToDevice(devicePath);
            try
            {
                // IXL gets the connected driver before authentication, since its commands travel
                // over that transport.
                IXL.TransportDriver = TransportDriver;
                if (!IXL.IsAuthenticated(password))
                {
                    throw new Exception(PVcFileTransferLibrary.AuthenticationFailure);
                }

                // The busy warning covers both outcomes: retries running out, and the device
                // reporting a status that stops polling.
                if (!InitializeVFS(IXL))
                {
                    throw new Exception(PVcFileTransferLibrary.SystemBusyWarning);
                }

                UploadFile(applicationName, targetPath);
            }
            finally
            {
                // Teardown reverses setup: close what OpenConnection opened, then disconnect, then
                // clear the driver.
                TransportDriver.CloseConnection();
                TransportDriver.Disconnect();
                TransportDriver.Clear();
            }
            
        }

        /// <summary>
        /// Downloads the application.
        /// </summary>
        /// <param name="sourcePath">The source path.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="devicePath">The device path.</param>
        /// <param name="password">The password.</param>
        /// <exception cref="Exception"></exception>
        public virtual void DownloadApplication(string sourcePath, string applicationName, string devicePath,string password)
        {
            TransportDriver = new RSLinxTransportDriver();
            DownloadingApplication(sourcePath, applicationName, devicePath, password);
        }


        /// <summary>
        /// Downloading the application.
        /// </summary>
        /// <param name="sourcePath">The source path.</param>
        /// <param name="applicationName">Name of the application.</param>
        /// <param name="devicePath">The device path.</param>
        /// <param name="password">The password.</param>
        /// <exception cref="Exception">
        /// </exception>
        public virtual void DownloadingApplication(string sourcePath, string applicationName, string devicePath, string password)
        {
            ConnectToDevice(devicePath);
            try
            {
                IXL.TransportDriver = TransportDriver;
                if (!IXL.IsAuthenticated(password))
                {
                    throw new Exception(PVcFileTransferLibrary.AuthenticationFailure);
                }

                if (!InitializeVFS(IXL))
                {
                    throw new Exception(PVcFileTransferLibrary.SystemBusyWarning);
                }
                // Clears the job status before the transfer and refreshes the application list
                // after it; if the transfer throws, the refresh never runs.
                IXL.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_CLEARJOB_STATUS);
                DownloandFile(sourcePath, applicationName);
                IXL.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_REFRESHAPPLIST);
            }
            finally
            {
                TransportDriver.CloseConnection();
                TransportDriver.Disconnect();
                TransportDriver.Clear();
            }
        }

        #endregion Public Functions

        #region Private Functions

        private void UploadFile(string applicationName, string targetPath)
        {
            FileManager.TransportDriver = TransportDriver;
            // The source path on the device is fixed. For "Pump" it reads
            // \VFS\Applications\Pump.cha into targetPath. Progress callbacks are ignored, and any
            // non-zero status counts as failure.
            string path = string.Format(@"\VFS\Applications\{0}.cha", applicationName);
            uint uploadStatus = FileManager.UploadFile(path, targetPath, status => { });
            if (uploadStatus != 0)
            {
                throw new Exception(PVcFileTransferLibrary.UploadingApplicationFailure);
            }
        }

        private void DownloandFile(string sourcePath, string applicationName)
        {
            FileManager.TransportDriver = TransportDriver;
            // Starts at 0 so the finally can still call UnMount when Mount fails or throws before
            // assigning an id.
            uint mountId = 0;
            try
            {
                uint downloadStatus = FileManager.Mount(out mountId);
                if (downloadStatus != 0)
                {
                    throw new Exception(PVcFileTransferLibrary.DownloadFailed);
                }

                // Sends sourcePath\name.cha to .\ and then moves \Temp\name.cha into
                // \VFS\Applications\, so the move relies on the download landing under \Temp\. For
                // example, C:\Apps with "Pump" becomes \VFS\Applications\Pump.cha.
                downloadStatus = FileManager.DownloadFile(sourcePath + @"\" + applicationName + ".cha", @".\", status => { });
                if (downloadStatus != 0)
                {
                    throw new Exception(PVcFileTransferLibrary.DownloadFailed);
                }

                string fileName = applicationName + ".cha";
                int moveStatus = FileManager.Move(@"\Temp\" + fileName, @"\VFS\Applications\" + fileName);
                if (moveStatus != 0)
                {
                    throw new Exception(PVcFileTransferLibrary.DownloadFailed);
                }
            }
            finally
            {
                // Runs even when Mount returned non-zero, using whatever id Mount produced or 0.
                FileManager.UnMount(mountId);
            }
        }

        /// <summary>
        /// Connects to device.
        /// </summary>
        /// <param name="devicePath">The device path.</param>
        /// <exception cref="Exception"></exception>
        private void ConnectToDevice(string devicePath)
        {
            // Connect must succeed before OpenConnection. A failed Connect throws without cleanup,
            // while a failed OpenConnection disconnects first so no half-open link remains.
            int status = TransportDriver.Connect(devicePath);
            if (status != 0)
            {
                throw new Exception(PVcFileTransferLibrary.Failed);
            }

            status = TransportDriver.OpenConnection();
            if (status != 0)
            {
                TransportDriver.Disconnect();
                throw new Exception(PVcFileTransferLibrary.ConnectionFailed);
            }
        }

        private bool InitializeVFS(IXL ixl)
        {
            bool vfsInitialized = false;

            // Polls at most MAX_NUMBER_INIT_VFSSTATUS times. Under error code 0x1F,
            // AdditionalStatus 1 sleeps 2000 ms and retries, 2 marks success, and any other value
            // stops. Code 0x90 also sleeps and retries, and any other code stops at once.
            for (int iTryCount = 0; iTryCount < IXLConstants.MAX_NUMBER_INIT_VFSSTATUS; iTryCount++)
            {
                CIPResponse initVFSResponse = ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_INITVFS);
                if (((ushort)0x1F == initVFSResponse.ErrorCode))
                {
                    switch (initVFSResponse.AdditionalStatus)
                    {
                        case 1:
                            OSFactory.Sleep(2000);
                            break;
                        case 2:
                            vfsInitialized = true;
                            // Setting the counter to the maximum is what ends the for loop,
                            // because break here only leaves the switch.
                            iTryCount = IXLConstants.MAX_NUMBER_INIT_VFSSTATUS;
                            break;
                        default:
                            iTryCount = IXLConstants.MAX_NUMBER_INIT_VFSSTATUS;
                            break;
                    }
                }
                else if ((ushort)0x90 == initVFSResponse.ErrorCode)
                {
                    OSFactory.Sleep(2000);  //No need to check else cases as the loop will provide retries.
                }
                else
                {
                    // Any other error code ends polling at once and returns false without
                    // sleeping.
                    break;
                }
            }

            // Only 0x1F with AdditionalStatus 2 yields true. With a limit of 5, five 0x90 replies
            // in a row sleep 10 seconds in total and return false.
            return vfsInitialized;
        }
        #endregion Private Functions
    }
}
