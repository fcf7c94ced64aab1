/*
 * Moves files between the IDE and a terminal: it downloads applications over HTTP or CIP,
 * downloads font and screen saver files over CIP, and uploads applications from the terminal into
 * a local folder. Each public entry point resolves a device path (a saved setting or a browse
 * dialog), connects a transport driver, reads the terminal identity to pick a path by firmware
 * major revision, authenticates protected terminals, and then hands the long transfer to a
 * background thread. Instance state such as CIPDevicePath, IPAddress, ApplicationSourcePath,
 * TerminalProtected and mdesPath is written during setup and read later by the thread methods, so
 * setup must finish before the thread starts. Progress and results go to one dedicated Visual
 * Studio output pane through WriteOutput, WriteOutputLine and Clear.
 */
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Newtonsoft.Json;
using JALROTIX.CommonLibrary.Authentication;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcFileTransferLibrary.ViewModel;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcCommonLibrary;
using JALROTIX.PVcPrjOrgPackage.Interfaces.Events;
using TELVEVIO.Protocol.CIP;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace JALROTIX.PVcFileTransferLibrary
{
    public class PVcDownloadWindow : IDownloadWindow
    {
        /// <summary>
        /// Minimum identity MajorRevision for a CIP application download. Terminals below this fall
        /// back to the HTTP download in DownloadApplication.
        /// </summary>
        public readonly int CIP_DOWNLOADING_VERSION = 3;
        /// <summary>
        /// Minimum MajorRevision at which the keyed state is read and a password challenge may be
        /// required.
        /// </summary>
        public readonly int IXL_AUTHENTICATION_VERSION = 4;
        /// <summary>
        /// Minimum MajorRevision for font and screen saver downloads. IsAuthentication rejects
        /// lower revisions before doing anything else.
        /// </summary>
        public readonly int IXL_DOWNLOADFONTANDSCREENSAVER_VERSION = 5;
        /// <summary>
        /// Compared with the sFileType argument to choose the screen saver folder, the count limit
        /// check and the screen saver messages. Any other value, including DOWNLOAD_FONT, is
        /// handled as a font.
        /// </summary>
        private const string DOWNLOAD_SCREENSAVER = "ScreenSaver";
        private const string DOWNLOAD_FONT = "Font";
        /// <summary>
        /// Terminal folder prefixed to the file name in IsScreenSaverNumberMax and IsOverwriteFile.
        /// DownloadFileWithCip sets it before calling either of them, so those checks look in the
        /// folder that matches the file type.
        /// </summary>
        private string mdesPath = "\\VFS\\Fonts\\";
        /// <summary>
        /// A count above this blocks a new screen saver: with 25 on the terminal the download
        /// continues, with 26 it is aborted.
        /// </summary>
        private const int LIMITSCREENSAVERCOUNT = 25;
        /// <summary>
        /// CIP service code that GetAppInfo sends, with the application index as its argument, to
        /// read one application's details.
        /// </summary>
        private const byte APPINFO_SERVICECODE = 25;

        #region Private Members

        /// <summary>
        /// The File manager that will interface with the terminal sip stack.
        /// </summary>
        private IFileManager mFileManager;


        /// <summary>
        /// The driver that will handle the lower level CIP communications.
        /// </summary>
        private ICIPTransport mdriver;

        /// <summary>
        /// The factory creates instances of driver. Currently only supports RSLinx driver.
        /// </summary>
        private IRSLinxTransportDriverFactory m_transportDriverFactory;

        /// <summary>
        /// Folder and name of the local file being downloaded. IsInternalFreeSpace sets them, and
        /// FileLength combines them to measure the file.
        /// </summary>
        string sdownloadfilepath = string.Empty;
        string sdownloadfilename = string.Empty;
        /// <summary>
        /// Cached local file size. Zero means not measured yet, so FileLength reads the file again.
        /// </summary>
        long mfilelength;
        /// <summary>
        /// Free bytes reported by the terminal, filled by IsInternalFreeSpace through FileManager.
        /// </summary>
        public ulong mbytesFreeSpace;

        #endregion Private Members

        #region Constructors
        /// <summary>
        /// Without callbacks, DownloadCIP and DownloadFileWithCip skip the begin and end
        /// notifications.
        /// </summary>
        public PVcDownloadWindow()
        {
            DownloadBegin = null;
            DownloadEnd = null;
        }

        /// <summary>
        /// The begin and end actions run on the worker thread around each CIP download. Neither
        /// runs around HTTP downloads or uploads.
        /// </summary>
        public PVcDownloadWindow(System.Action begin, System.Action end)
        {
            DownloadBegin = begin;
            DownloadEnd = end;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Path of the selected terminal as returned by the browse dialog or saved settings. It is
        /// also the key used to look up and delete stored authentication info.
        /// </summary>
        public string CIPDevicePath { get; set; }

        public string UploadFolder { get; set; }

        /// <summary>
        /// It returns and sets IP address.
        /// </summary>
        public string IPAddress { get; set; }

        public string ApplicationSourcePath { get; set; }

        public string ApplicationName { get; set; }

        public List<string> ApplicationFontFilesList { get; set; }

        public IVsOutputWindow iVsOutputWindow { get; set; }

        /// <summary>
        /// Called at the start of DownloadCIP and DownloadFileWithCip. In DownloadFileWithCip every
        /// early return first calls DownloadEnd, so the two stay paired.
        /// </summary>
        public Action DownloadBegin { get; set; }

        public Action DownloadEnd { get; set; }
        /// <summary>
        /// Set by the authentication steps when the terminal reports the Idle_Protected keyed
        /// state. UploadCIP reads it later to decide whether it must challenge again on its own
        /// connection.
        /// </summary>
        public bool TerminalProtected { get; set; }
        #endregion Public Properties

        #region IDownloadWindow Members

        /// <summary>
        /// HTTP download entry point. It shows the address dialog, then starts DownloadHttp on a
        /// new thread only if the user confirms. Exceptions from the dialog or thread start are
        /// swallowed, so nothing is reported in that case.
        /// </summary>
        public void DisplayWindow(string sApplicationSourcePath, string sApplicationName, IVsOutputWindow iOutputWindow)
        {
            Window1 dialog = new Window1();
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentUICulture;

            //Get IP Address
            string strIP = GetDeviceIPAddress();
            // GetDeviceIPAddress returns an empty string when no address was saved. The dialog
            // then starts with a fixed link-local default instead.
            if (strIP != string.Empty)
            {
                dialog.IPAddress = strIP;
            }
            else
            {
                dialog.IPAddress = "169.254.254.2";
            }

            ApplicationSourcePath = sApplicationSourcePath;
            ApplicationName = sApplicationName;
            this.iVsOutputWindow = iOutputWindow;

            try
            {
                if (dialog.ShowDialog() == true)
                {
                    // DownloadHttp reads IPAddress, so it must be stored before the thread starts.
                    IPAddress = dialog.IPAddress;
                    // The download runs off the calling thread. The UI culture is copied so that
                    // localized messages written by the worker match the caller's language.
                    Thread t = new Thread(DownloadHttp);
                    t.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                    t.Start();
                }
            }
            catch (Exception )
            {
            }
        }
        /// <summary>
        /// CIP application download entry point. It reuses the device path last saved for this
        /// application or asks for one, connects, and hands off to DownloadApplication, which picks
        /// the CIP or HTTP path from the firmware revision. Any exception on this thread is
        /// reported as Failed.
        /// </summary>
        public void DisplayRSLinxWindow(string sApplicationSourcePath, string sApplicationName, IVsOutputWindow iOutputWindow, IWin32Window parentWindow, List<string> appFontFilesList)
        {
            // The output window must be known before Clear, or Clear has no pane to empty.
            if (this.iVsOutputWindow == null)
            {
                this.iVsOutputWindow = iOutputWindow;
            }

            this.Clear();
            ApplicationSourcePath = sApplicationSourcePath;
            ApplicationName = sApplicationName;
            this.ApplicationFontFilesList = appFontFilesList;

            this.iVsOutputWindow = iOutputWindow;

            // The combined source path and application name is the key under which the chosen
            // device path is saved and read back.
            string appfilepath = Path.Combine(sApplicationSourcePath, sApplicationName);

            try
            {
                string strPath = ApplicationSettingUtil.GetAppLastSelectedPath(appfilepath);
                // Browsing happens only when no path was saved. A cancelled or empty browse ends
                // the download here.
                if (string.IsNullOrEmpty(strPath) && !CollectDevicePath(parentWindow, out strPath))
                {
                    //There is a cancel in the dialogbox
                    WriteOutput(PVcFileTransferLibrary.Failed);
                    return;
                }

                if (!(string.IsNullOrEmpty(strPath)))
                {
                    RSLinxTransportDriver driver = new RSLinxTransportDriver();
                    int result = driver.Connect(strPath);
                    if (result == NativeMethods.COMM_ERROR_SUCCESS)
                    {
                        result = driver.OpenConnection();
                        if (result != NativeMethods.COMM_ERROR_SUCCESS)
                        {
                            // Opening failed on the saved path. The saved path is blanked so a
                            // stale device is not picked again, and the user browses once more on
                            // the same driver.
                            driver.CloseConnection();
                            driver.Disconnect();
                            ApplicationSettingUtil.SelectAppDevicePath(appfilepath, string.Empty);

                            // BrowseAgainForDownload returns -1 on cancel or an empty path,
                            // otherwise the driver's own code. Any non-success value ends the
                            // download.
                            result = BrowseAgainForDownload(appfilepath, parentWindow, driver, out strPath);
                            if (result != NativeMethods.COMM_ERROR_SUCCESS)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // The path is saved only after a connection has actually opened on it.
                            ApplicationSettingUtil.SaveAppDevicePath(appfilepath, strPath, true);
                        }

                        //Check CIP supported (Firmware V11+)
                        Identity id = driver.GetIdentity();
                        // The identity read is tried a second time if the first returns null. Only
                        // if both fail is ConnectFailed reported.
                        if (id == null)
                        {
                            id = driver.GetIdentity();
                        }
                        if (id != null)
                        {
                            bool ret = DownloadApplication(parentWindow, id, strPath, driver);
                            if (!ret)
                            {
                                return;
                            }
                        }
                        else
                        {
                            WriteOutput(PVcFileTransferLibrary.ConnectFailed);
                        }
                    }
                    else
                    {
                        WriteOutput(PVcFileTransferLibrary.ConnectFailed);
                    }
                }
            }
            catch
            {
                WriteOutput(PVcFileTransferLibrary.Failed);
            }
        }

        /// <summary>
        /// Chooses the transfer by identity MajorRevision. At 3 or above it records CIPDevicePath,
        /// authenticates when the revision is 4 or above and the terminal is protected, closes this
        /// connection and starts DownloadCIP. Below 3 it starts DownloadHttp with an address taken
        /// from the path. It returns false only when a protected terminal has no passkey.
        /// </summary>
        private bool DownloadApplication(IWin32Window parentWindow, Identity id, string strPath, RSLinxTransportDriver driver)
        {
            if (id.MajorRevision >= CIP_DOWNLOADING_VERSION) //Firmware V11+
            {
                bool bOwnPasskey = false;
                TerminalProtected = false;
                CIPDevicePath = strPath;

                //Authenticate
                if (id.MajorRevision >= IXL_AUTHENTICATION_VERSION)
                {
                    IXL ixl = new IXL(driver);
                    if (ixl.GetKeyedState() == IXLStandard.KeyedState.Idle_Protected)
                    {
                        TerminalProtected = true;
                        // A stored key for this path is loaded into OTP_Passkey without a
                        // challenge here. Only when none is stored does the password dialog
                        // appear.
                        byte[] AuthenticationInfo = ApplicationSettingUtil.GetAuthenticationInfo(CIPDevicePath);

                        if (AuthenticationInfo == null)
                        {
                            ChallengePasswordViewModel viewModel = new ChallengePasswordViewModel(driver);
                            viewModel.CommunicationPath = CIPDevicePath;

                            LogonPasswordDialog passwordDialog = new LogonPasswordDialog();
                            viewModel.CloseAction = passwordDialog.CloseAction;
                            passwordDialog.ViewModel = viewModel;
                            // The dialog is owned by the given parent, or by the process main
                            // window if none was given, so it stays in front of the IDE.
                            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(passwordDialog);
                            if (parentWindow != null)
                            {
                                helper.Owner = parentWindow.Handle;
                            }
                            else
                            {
                                helper.Owner = Process.GetCurrentProcess().MainWindowHandle;
                            }

                            // Cleared before the dialog so that a non-null value afterwards can
                            // only have been set while the dialog was open. That value is the
                            // success test.
                            ApplicationSettingUtil.OTP_Passkey = null;

                            passwordDialog.ShowDialog();

                            if (ApplicationSettingUtil.OTP_Passkey != null)
                            {
                                bOwnPasskey = true;
                            }
                        }
                        else
                        {
                            ApplicationSettingUtil.OTP_Passkey = AuthenticationInfo;
                            bOwnPasskey = true;
                        }
                    }
                }

                // The probe connection is closed on every CIP path, including the abort below. The
                // worker thread only receives CIPDevicePath.
                driver.CloseConnection();
                driver.Disconnect();

                //Download Thread
                if ((TerminalProtected) && (!bOwnPasskey))
                {
                    //No password
                    WriteOutput(PVcFileTransferLibrary.DownloadAborted);
                    return false;
                }

                Thread t = new Thread(this.DownloadCIP);
                t.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                t.Start();

            }
            else
            {
                driver.CloseConnection();
                driver.Disconnect();
                CIPDevicePath = strPath;
                // Uses the text after the last backslash of the browse path as the HTTP address.
                // For a path "Driver\Node", IPAddress becomes "Node"; a path with no backslash is
                // used whole.
                IPAddress = strPath.Substring(strPath.LastIndexOf(@"\") + 1);//Prior to Firmware V11.0
                Thread t = new Thread(this.DownloadHttp);
                t.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                t.Start();
            }
            return true;
        }

        /// <summary>
        /// Retry after a failed open on a saved path. It returns -1 on cancel or an empty path, or
        /// the driver code from Connect or OpenConnection. On an open failure it reports
        /// ConnectFailed and blanks the saved path; on success it saves the new path.
        /// </summary>
        private int BrowseAgainForDownload(string appfilepath, IWin32Window parentWindow, RSLinxTransportDriver driver, out string strPath)
        {
            if (!CollectDevicePath(parentWindow, out strPath))
            {
                //There is a cancel in the dialogbox
                WriteOutput(PVcFileTransferLibrary.Failed);
                return -1;
            }
            // CollectDevicePath already returns false for an empty path, so this check only
            // repeats that guard.
            if ((string.IsNullOrEmpty(strPath)))
            {
                return -1;
            }

            int result = driver.Connect(strPath);
            if (result != NativeMethods.COMM_ERROR_SUCCESS)
            {
                return result;
            }
            result = driver.OpenConnection();
            if (result != NativeMethods.COMM_ERROR_SUCCESS)
            {
                driver.Disconnect();
                WriteOutput(PVcFileTransferLibrary.ConnectFailed);
                ApplicationSettingUtil.SelectAppDevicePath(appfilepath, string.Empty);
            }
            else
            {
                ApplicationSettingUtil.SaveAppDevicePath(appfilepath, strPath, true);
            }

            return result;
        }

        /// <summary>
        /// Only resolves and stores CIPDevicePath for a later file download: the saved path for
        /// appFullPath, or one picked in the browse dialog. It does not connect. IsConnectedRslinx,
        /// reached through CreateThreadForDownloadFile, connects to the path stored here, so this
        /// call comes first.
        /// </summary>
        public void DisplayRsLinxWindowforFile(string appFullPath, IVsOutputWindow iOutputWindow, IWin32Window parentWindow)
        {
            if (this.iVsOutputWindow == null)
            {
                this.iVsOutputWindow = iOutputWindow;
            }
            this.Clear();

            try
            {
                string strPath = ApplicationSettingUtil.GetAppLastSelectedPath(appFullPath);
                if (string.IsNullOrEmpty(strPath))
                {
                    CommBrowser browser = GetRSLinxBrowser();
                    if (browser == null)
                    {
                        // A missing browser throws, and the catch below turns that into a Failed
                        // line in the output pane.
                        throw new System.NullReferenceException(PVcFileTransferLibrary.UnableToFindRSLinxBrowser);
                    }

                    Response<string> res = browser.Browse(parentWindow, (TaskToken)null);
                    if (res == null || res.Data == null)
                    {
                        //There is a cancel in the dialogbox
                        WriteOutput(PVcFileTransferLibrary.Failed);
                        return;
                    }
                    strPath = res.Data.ToString();
                    CIPDevicePath = strPath;
                }

                if ((string.IsNullOrEmpty(strPath)))
                {
                    WriteOutput(PVcFileTransferLibrary.Failed);
                    return;
                }

                CIPDevicePath = strPath;
            }
            catch
            {
                WriteOutput(PVcFileTransferLibrary.Failed);
            }
        }
        /// <summary>
        /// Runs the font or screen saver download on a new thread. The STA apartment lets that
        /// thread show the WPF password dialog and message boxes used during the checks.
        /// </summary>
        public void CreateThreadForDownloadFile(string sFileType, string downloadfilepath, string downloadfilename, string appFullPath, IVsOutputWindow iOutputWindow, IWin32Window parentWindow)
        {
            Thread t = new Thread(() => { DownloadFileWithCip(sFileType, downloadfilepath, downloadfilename, appFullPath, iOutputWindow, parentWindow); });
            t.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }
        /// <summary>
        /// Runs a chain of checks, each able to end the download: connect, identity and
        /// authentication, free space, the screen saver count limit, and overwrite confirmation.
        /// Only then does PVcFileTransfer move the file over the still-open driver. Each early
        /// return first calls DownloadEnd, so DownloadBegin and DownloadEnd stay paired.
        /// </summary>
        private void DownloadFileWithCip(string sFileType, string downloadfilepath, string downloadfilename, string appFullPath, IVsOutputWindow iOutputWindow, IWin32Window parentWindow)
        {
            if (DownloadBegin != null)
            {
                DownloadBegin();
            }

            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            if (this.iVsOutputWindow == null)
            {
                this.iVsOutputWindow = iOutputWindow;
            }

            // Cleared here and again after connecting, so the pane starts with the connect result
            // and not with messages from any re-browse.
            this.Clear();

            RSLinxTransportDriver driver = new RSLinxTransportDriver();

            if (!IsConnectedRslinx(driver, appFullPath, parentWindow))
            {
                if (DownloadEnd != null)
                {
                    DownloadEnd();
                }
                return;
            }
            this.Clear();
            WriteOutputLine(PVcFileTransferLibrary.ConnectToTerminal);
            WriteOutput(PVcFileTransferLibrary.Succeeded);

            // Also reads the identity, rejects revisions below the font and screen saver minimum,
            // authenticates, and prepares the terminal file system.
            if (!IsAuthentication(driver, parentWindow, sFileType))
            {
                if (DownloadEnd != null)
                {
                    DownloadEnd();
                }
                return;
            }

            // Stores the local file path in fields used by FileLength and binds FileManager to
            // this driver before it compares sizes.
            if (!IsInternalFreeSpace(driver, downloadfilepath, downloadfilename))
            {
                if (DownloadEnd != null)
                {
                    DownloadEnd();
                }
                return;
            }

            // mdesPath is an instance field that starts as the fonts folder. It is set to the
            // screen saver folder for a screen saver download and to the fonts folder otherwise.
            if (sFileType == DOWNLOAD_SCREENSAVER)
            {
                mdesPath = "\\ScreenSaver\\";
            }
            else
            {
                mdesPath = "\\VFS\\Fonts\\";
            }
            if (sFileType == DOWNLOAD_SCREENSAVER)
            {
                if (IsScreenSaverNumberMax(driver, downloadfilename))
                {
                    if (DownloadEnd != null)
                    {
                        DownloadEnd();
                    }
                    return;
                }
            }

            // Runs for both file types. Saying No to replacing an existing file closes the
            // connection and aborts.
            if (!IsOverwriteFile(driver, downloadfilename))
            {
                if (DownloadEnd != null)
                {
                   DownloadEnd();
                }
                return;
            }
            PVcFileTransfer file = new PVcFileTransfer(this);
            try
            {
                // Any exception from the transfer is reported as Failed. DownloadEnd still runs
                // afterwards.
                bool ret = file.DownloadAndMoveFile(sFileType, downloadfilepath, downloadfilename, driver);
            }
            catch (Exception)
            {
                WriteOutput(PVcFileTransferLibrary.Failed);
            }

            if (DownloadEnd != null)
            {
                DownloadEnd();
            }
        }
        #region Download Font & ScreenSaver
        /// <summary>
        /// Returns true when the download must stop. A file that already exists at mdesPath plus
        /// the name returns false before counting, because replacing it does not add a screen
        /// saver. Otherwise a count above LIMITSCREENSAVERCOUNT shows an error box, writes
        /// DownloadAborted and closes the driver.
        /// </summary>
        public bool IsScreenSaverNumberMax(ICIPTransport driver, string downloadfilename)
        {
            IXL ixl = new IXL(driver);

            string strPath = mdesPath + downloadfilename;
            bool check = ixl.IsFileExisting(strPath);
            if (check != false)
            {
                return false;
            }

            int screenSaverCount = ixl.GetScreenSaverCount();
            if (screenSaverCount > LIMITSCREENSAVERCOUNT)
            {
                string warn = PVcFileTransferLibrary.ScreenSaverMaxLimit;
                // Wrapping the process main window handle gives MessageBox an owner window, so the
                // box stays on top of the IDE.
                NativeWindow win = new NativeWindow();
                System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess();
                win.AssignHandle(thisProc.MainWindowHandle);
                MessageBox.Show(win, warn, SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                WriteOutput(PVcFileTransferLibrary.DownloadAborted);

                driver.CloseConnection();
                driver.Disconnect();

                return true;
            }

            return false;
        }


        /// <summary>
        /// Returns true to continue. If the file already exists in mdesPath the user is asked to
        /// confirm. No writes DownloadAborted, closes the driver and returns false. A new file
        /// continues without a prompt.
        /// </summary>
        public bool IsOverwriteFile(ICIPTransport driver, string downloadfilename)
        {
            IXL ixl = new IXL(driver);

            string strPath = mdesPath + downloadfilename;
            bool check = ixl.IsFileExisting(strPath);
            if (check != false)
            {
                string message = PVcFileTransferLibrary.FileOverwrite;
                string caption = PVcFileTransferLibrary.Confirm;
                NativeWindow win = new NativeWindow();
                System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess();
                win.AssignHandle(thisProc.MainWindowHandle);
                DialogResult result = MessageBox.Show(win, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    WriteOutput(PVcFileTransferLibrary.DownloadAborted);

                    driver.CloseConnection();
                    driver.Disconnect();
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Connects the driver to CIPDevicePath. On an open failure it blanks the saved path and
        /// hands over to BrowseAgainForDownloadFile, whose result it returns. On success it saves
        /// the path for appFullPath. A Connect failure returns false without browsing.
        /// </summary>
        public bool IsConnectedRslinx(ICIPTransport driver, string appFullPath, IWin32Window parentWindow)
        {
            if (driver == null)
            {
                WriteOutput(PVcFileTransferLibrary.ConnectFailed);
                return false;
            }
            int result = driver.Connect(CIPDevicePath);
            if (result != NativeMethods.COMM_ERROR_SUCCESS)
            {
                WriteOutput(PVcFileTransferLibrary.ConnectFailed);
                return false;
            }
            result = driver.OpenConnection();
            if (result != NativeMethods.COMM_ERROR_SUCCESS)
            {
                driver.CloseConnection();
                driver.Disconnect();
                ApplicationSettingUtil.SelectAppDevicePath(appFullPath, string.Empty);
                return BrowseAgainForDownloadFile(driver, appFullPath, parentWindow);
            }
            else
            {
                ApplicationSettingUtil.SaveAppDevicePath(appFullPath, CIPDevicePath, true);
                return true;
            }
        }
        /// <summary>
        /// Asks for a new device and stores it in CIPDevicePath before connecting. Later
        /// authentication steps use that path to look up and delete stored keys. The new path is
        /// saved only if it opens.
        /// </summary>
        private bool BrowseAgainForDownloadFile(ICIPTransport driver, string appFullPath, IWin32Window parentWindow)
        {
            string strPath;
            if (!CollectDevicePath(parentWindow, out strPath))
            {
                //There is a cancel in the dialogbox
                WriteOutput(PVcFileTransferLibrary.Failed);
                return false;
            }
            CIPDevicePath = strPath;

            int driverresult = driver.Connect(CIPDevicePath);
            if (driverresult != NativeMethods.COMM_ERROR_SUCCESS)
            {
                WriteOutput(PVcFileTransferLibrary.ConnectFailed);
                return false;
            }

            driverresult = driver.OpenConnection();
            if (driverresult != NativeMethods.COMM_ERROR_SUCCESS)
            {
                driver.Disconnect();
                WriteOutput(PVcFileTransferLibrary.ConnectFailed);
                ApplicationSettingUtil.SelectAppDevicePath(appFullPath, string.Empty);
                return false;
            }
            else
            {
                ApplicationSettingUtil.SaveAppDevicePath(appFullPath, CIPDevicePath, true);
            }

            return true;
        }
        #endregion Download Font & ScreenSaver


        #endregion IDownloadWindow Members

        /// <summary>
        /// Created on first read when no factory was assigned. A factory set beforehand is used by
        /// FileManager to create its driver.
        /// </summary>
        public IRSLinxTransportDriverFactory TransportDriverFactory
        {
            get
            {
                if (m_transportDriverFactory == null)
                {
                    m_transportDriverFactory = new RSLinxTransportDriverFactory();
                }
                return m_transportDriverFactory;
            }
            set
            {
                m_transportDriverFactory = value;
            }
        }
        /// <summary>
        /// Gets or sets Filemanager.
        /// </summary>
        public IFileManager FileManager
        {
            // Created from mdriver on first read. A driver is made through the factory only if
            // none was stored. IsInternalFreeSpace clears the cached manager when the driver
            // changes, so the manager always wraps the current driver.
            get
            {
                if (mFileManager == null)
                {
                    if (mdriver == null)
                    {
                        this.mdriver = this.TransportDriverFactory.CreateRSLinxTransportDriver();
                    }

                    mFileManager = new FileManager(this.mdriver);
                }
                return mFileManager;
            }
            set
            {
                mFileManager = value;
            }
        }
        /// <summary>
        /// Gets or sets filelength.
        /// </summary>
        public Int64 FileLength
        {
            // Measured once from sdownloadfilepath and sdownloadfilename, then reused while
            // non-zero. A zero-length file is measured again on every read.
            get
            {
                if (mfilelength == 0)
                {
                    System.IO.FileInfo finfo = new System.IO.FileInfo(sdownloadfilepath + "\\" + sdownloadfilename);
                    mfilelength = finfo.Length;
                }
                return mfilelength;
            }

            set
            {
                mfilelength = value;
            }
        }
        /// <summary>
        /// Rejects a null driver or empty strings with ConnectFailed. It then binds the driver and
        /// file path into fields and asks the terminal for its free internal space. If the query
        /// fails, or the file is larger than the free bytes, it reports InsufficientDiskSpace and
        /// closes the driver. Example: a 10,000-byte file with 8,192 bytes free aborts, and an
        /// equal size passes.
        /// </summary>
        public bool IsInternalFreeSpace(ICIPTransport driver, string downloadfilepath, string downloadfilename)
        {
            if ((driver == null) || (downloadfilepath == string.Empty) || (downloadfilename == string.Empty))
            {
                WriteOutput(PVcFileTransferLibrary.ConnectFailed);
                return false;
            }

            // A different driver discards the cached manager, so the next FileManager read builds
            // one around this driver.
            if (mdriver != driver)
            {
                mFileManager = null;
            }
            mdriver = driver;
            sdownloadfilepath = downloadfilepath;
            sdownloadfilename = downloadfilename;

            uint status = FileManager.GetInternalFreeSpaceInByte(out mbytesFreeSpace);

            if (status != NativeMethods.COMM_ERROR_SUCCESS)
            {
                WriteOutput(PVcFileTransferLibrary.InsufficientDiskSpace);

                driver.CloseConnection();
                driver.Disconnect();
                return false;
            }

            // FileLength is cast to unsigned to compare with the ulong free space.
            if ((ulong)FileLength > mbytesFreeSpace)
            {
                WriteOutput(PVcFileTransferLibrary.InsufficientDiskSpace);

                driver.CloseConnection();
                driver.Disconnect();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Authentication and preparation for font and screen saver downloads. It returns false,
        /// with a message, when the identity cannot be read, the revision is below the font and
        /// screen saver minimum, the file system does not become ready, or a protected terminal is
        /// not unlocked.
        /// </summary>
        public bool IsAuthentication(RSLinxTransportDriver driver, IWin32Window parentWindow, string sFileType)
        {
            Identity id = driver.GetIdentity();
            if (id == null)
            {
                id = driver.GetIdentity();
            }
            if (id == null)
            {
                WriteOutput(PVcFileTransferLibrary.ConnectFailed);
                return false;
            }
            // Old firmware is rejected with a message naming the requested file type. The driver
            // stays open on this return.
            if (id.MajorRevision < IXL_DOWNLOADFONTANDSCREENSAVER_VERSION) //Don't support download Font & ScreenSaver 
            {
                WriteOutput("\n");
                if (sFileType == DOWNLOAD_SCREENSAVER)
                {
                    WriteOutput(PVcFileTransferLibrary.TerminalNotSupportDownloadScreenSaver);
                }
                else
                {
                    WriteOutput(PVcFileTransferLibrary.TerminalNotSupportDownloadFont);
                }
                WriteOutput("\n");
                WriteOutput(PVcFileTransferLibrary.DownloadFailed);
                return false;
            }

            bool bOwnPasskey = false;
            TerminalProtected = false;

            //Check Authentication
            if (id.MajorRevision >= IXL_AUTHENTICATION_VERSION)
            {
                IXL ixl = new IXL(driver);

                if (ixl.GetKeyedState() == IXLStandard.KeyedState.Idle_Protected)
                {
                    TerminalProtected = true;

                    // A stored key is tried straight away with DirectChallengePassword. Only a
                    // zero result counts as authenticated, and OTP_Passkey is cleared again
                    // afterwards.
                    byte[] AuthenticationInfo = ApplicationSettingUtil.GetAuthenticationInfo(CIPDevicePath);

                    if (AuthenticationInfo == null)
                    {
                        ChallengePasswordViewModel viewModel = new ChallengePasswordViewModel(driver);
                        viewModel.CommunicationPath = CIPDevicePath;

                        LogonPasswordDialog passwordDialog = new LogonPasswordDialog();
                        viewModel.CloseAction = passwordDialog.CloseAction;
                        passwordDialog.ViewModel = viewModel;
                        System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(passwordDialog);
                        if (parentWindow != null)
                        {
                            helper.Owner = parentWindow.Handle;
                        }
                        else
                        {
                            helper.Owner = Process.GetCurrentProcess().MainWindowHandle;
                        }

                        ApplicationSettingUtil.OTP_Passkey = null;
                        passwordDialog.ShowDialog();

                        // For the dialog path, success means the dialog left a non-null
                        // OTP_Passkey behind.
                        if (ApplicationSettingUtil.OTP_Passkey != null)
                        {
                            bOwnPasskey = true;
                        }
                    }
                    else
                    {
                        ApplicationSettingUtil.OTP_Passkey = AuthenticationInfo;
                        int ret = ixl.DirectChallengePassword(ApplicationSettingUtil.OTP_Passkey);
                        ApplicationSettingUtil.OTP_Passkey = null;

                        if (ret == 0)
                        {
                            bOwnPasskey = true;
                        }
                    }
                }

                //Init VFS
                WriteOutput(PVcFileTransferLibrary.PrepareForDownload);
                // File system preparation and the job status clear run before the passkey result
                // is checked below.
                bool bSuccess = InitVFS(ixl);
                if (!bSuccess)
                {
                    WriteOutput(PVcFileTransferLibrary.SystemBusyWarning);
                    driver.CloseConnection();
                    driver.Disconnect();
                    return false;
                }

                ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_CLEARJOB_STATUS);
            }

            // When authentication failed, the stored key for this path is deleted so the next
            // attempt prompts for a password.
            if ((TerminalProtected) && (!bOwnPasskey))
            {
                ApplicationSettingUtil.DelAuthenticationInfo(CIPDevicePath);
                WriteOutput(PVcFileTransferLibrary.AuthenticationFailure);
                driver.CloseConnection();
                driver.Disconnect();
                return false;
            }

            return true;
        }
        /// <summary>
        /// Upload entry point. It connects to the terminal, authenticates, reads the list of
        /// internal applications and lets the user choose one. After an overwrite confirmation it
        /// starts UploadCIP on a new thread. Every failure and cancellation is sent to cb through
        /// FailReport: -1 for browse or connect, -2 for authentication, -3 for an empty list, -4
        /// for cancel.
        /// </summary>
        public void DisplayUploadWindow(string devicepath, string destfolder, IVsOutputWindow iOutputWindow, IWin32Window parentWindow, EventHandler<WorkflowEventArgs> cb)
        {
            if (this.iVsOutputWindow == null)
            {
                this.iVsOutputWindow = iOutputWindow;
            }
            this.Clear();

            WriteOutput(PVcFileTransferLibrary.ConnectToTerminal);

            if (string.IsNullOrEmpty(devicepath))
            {
                if (!CollectDevicePath(parentWindow, out devicepath))
                {
                    WriteOutputLine(PVcFileTransferLibrary.UploadingCancel);
                    FailReport(cb, -1);
                    return;
                }
            }

            RSLinxTransportDriver driver = new RSLinxTransportDriver();
            int result = driver.Connect(devicepath);
            if (result != NativeMethods.COMM_ERROR_SUCCESS)
            {
                WriteOutputLine(PVcFileTransferLibrary.ConnectFailed);
                FailReport(cb, -1);
                return;
            }

            result = driver.OpenConnection();
            if (result != NativeMethods.COMM_ERROR_SUCCESS)
            {
                driver.Disconnect();
                // A failed open is retried through a fresh browse. BrowseAgainForUpload has
                // already written the message and reported to cb, so a failure here just returns.
                result = BrowseAgainForUpload(parentWindow, cb, driver, out devicepath);
                if (result != NativeMethods.COMM_ERROR_SUCCESS)
                {
                    return;
                }
            }

            // Also records TerminalProtected and leaves OTP_Passkey set for UploadCIP, which
            // challenges again on its own connection.
            bool bSuccess = AuthenticateUser(parentWindow, driver, devicepath);
            if (!bSuccess)
            {
                driver.CloseConnection();
                driver.Disconnect();
                WriteOutputLine(PVcFileTransferLibrary.AuthenticationFailure);
                FailReport(cb, -2);
                return;
            }

            IXL ixl = new IXL(driver);
            int appCount = ixl.GetApplicationCount();
            List<ApplicationInformation> appList = new List<ApplicationInformation>();
            // Applications are indexed from 1 up to and including appCount. An index whose query
            // fails yields null and is skipped.
            for (int index = 1; index <= appCount; index++)
            {
                ApplicationInformation appInfo = GetAppInfo(ixl, index);
                // Only internal applications whose names contain no invalid file-name characters
                // are listed, because the name becomes part of a local file path.
                if ((appInfo != null) && (appInfo.Location == AppSource.Internal) && IsPlainFileName(appInfo.Name))
                {
                    appInfo.DevicePath = devicepath;
                    appList.Add(appInfo);
                }
            }
            // The listing connection is closed before the dialog opens. UploadCIP reconnects using
            // the DevicePath stored in each entry.
            driver.CloseConnection();
            driver.Disconnect();

            if (appList.Count == 0)
            {
                FailReport(cb, -3);

                WriteOutputLine(PVcFileTransferLibrary.TerminalApplicationEmptyWarning);
                MessageBox.Show(PVcFileTransferLibrary.TerminalApplicationEmptyWarning, SystemInfo.CurrentApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return;
            }

            PVcUploadWindow win = new PVcUploadWindow();
            win.ApplicationList = appList;

            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(win);

            // The IDE shell supplies the dialog owner handle. If the service is missing or the
            // call fails, the window has no owner.
            IVsUIShell shellService = (IVsUIShell)Package.GetGlobalService(typeof(SVsUIShell));
            if (shellService != null)
            {
                IntPtr hwnd;
                int hr = shellService.GetDialogOwnerHwnd(out hwnd);
                if (hr == NativeMethods.S_OK)
                {
                    helper.Owner = hwnd;
                }
            }

            win.ShowDialog();

            ApplicationInformation appInfo2 = win.SelectedApplication;
            // A null selection means the dialog was closed without choosing an application.
            if (appInfo2 == null)
            {
                WriteOutputLine(PVcFileTransferLibrary.UploadingCancel);
                FailReport(cb, -4);
                return;
            }

            DialogResult dlgResult = MessageBox.Show(parentWindow, PVcFileTransferLibrary.OverwriteCurrentProjectWarning,
                                                                    PVcFileTransferLibrary.UploadConfirmation,
                                                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (dlgResult != DialogResult.OK)
            {
                FailReport(cb, -4);
                WriteOutputLine(PVcFileTransferLibrary.UploadingCancel);
                return;
            }

            //make sure the project path is not occupied.
            string fullpath = Path.Combine(destfolder, appInfo2.Name + ".cha");
            // An existing project file is deleted before the upload thread starts, so it is gone
            // even if the upload later fails.
            if (File.Exists(fullpath))
            {
                File.Delete(fullpath);
            }
            appInfo2.TargetFolder = destfolder;
            appInfo2.CallBack = cb;

            Thread t = new Thread(this.UploadCIP);
            t.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
            // The selected entry carries the device path, target folder and callback, and is
            // passed as the thread's start argument.
            t.Start(appInfo2);
        }

        /// <summary>
        /// Same retry as BrowseAgainForDownload, but on every failure it writes the upload message
        /// and reports -1 to cb itself. It returns -1 on cancel, otherwise the driver code.
        /// </summary>
        private int BrowseAgainForUpload(IWin32Window parentWindow, EventHandler<WorkflowEventArgs> cb, RSLinxTransportDriver driver, out string devicepath)
        {
            if (!CollectDevicePath(parentWindow, out devicepath))
            {
                //This is "Cancel" in the browse dialogbox.
                WriteOutputLine(PVcFileTransferLibrary.UploadingCancel);
                FailReport(cb, -1);
                return -1;
            }

            int result = driver.Connect(devicepath);
            if (result != NativeMethods.COMM_ERROR_SUCCESS)
            {
                WriteOutputLine(PVcFileTransferLibrary.ConnectFailed);
                FailReport(cb, -1);
                return result;
            }

            result = driver.OpenConnection();
            if (result != NativeMethods.COMM_ERROR_SUCCESS)
            {
                driver.Disconnect();
                WriteOutputLine(PVcFileTransferLibrary.ConnectionFailed);
                FailReport(cb, -1);
            }

            return result;
        }

        /// <summary>
        /// True for a non-empty name with none of the platform's invalid file-name characters. For
        /// example, a name containing a backslash is rejected.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Sends APPINFO_SERVICECODE for one index and reads the reply in a fixed order: error
        /// code, status, major and minor version, location, then name. A failed command status or a
        /// non-zero error code returns null.
        /// </summary>
        private ApplicationInformation GetAppInfo(IXL ixl, int index)
        {
            ApplicationInformation appInfo = null;

            CIPResponse response = ixl.ExecuteCommand(APPINFO_SERVICECODE, (uint)index);
            if (response.Status == IXLConstants.kStatus_Success)
            {
                CIPStreamReader reader = new CIPStreamReader(response.ResponseData);
                uint errorCode = reader.ReadUInt32();
                if (errorCode == 0)
                {
                    uint appStatus = reader.ReadUInt32();
                    uint appMajor = reader.ReadUInt32();
                    uint appMinor = reader.ReadUInt32();
                    uint location = reader.ReadUInt32();
                    string appName = reader.ReadString();

                    appInfo = new ApplicationInformation();
                    appInfo.MajorVersion = appMajor;
                    appInfo.MinorVersion = appMinor;
                    appInfo.Name = appName;
                    appInfo.Location = ApplicationInformation.Convert2AppSource(location);
                    appInfo.Status = ApplicationInformation.Convert2AppStatus(appStatus);
                }
            }
            return appInfo;
        }

        /// <summary>
        /// Shows the communication browse dialog. It returns false and an empty path on cancel or
        /// an empty selection, and throws when no matching browser is registered.
        /// </summary>
        private bool CollectDevicePath(IWin32Window parentWindow, out string devicepath)
        {
            devicepath = string.Empty;

            CommBrowser browser = GetRSLinxBrowser();
            if (browser == null)
            {
                throw new System.NullReferenceException(PVcFileTransferLibrary.UnableToFindRSLinxBrowser);
            }
            Response<string> res = browser.Browse(parentWindow, (TaskToken)null);
            if (res == null || res.Data == null)
            {
                //There is a cancel in the dialogbox
                return false;
            }

            devicepath = res.Data;
            return !string.IsNullOrEmpty(devicepath);
        }

        /// <summary>
        /// Returns true when no password is needed: unreadable identity, revision below
        /// IXL_AUTHENTICATION_VERSION, or an unprotected terminal. For a protected terminal it uses
        /// the stored key with a direct challenge, or shows the password dialog. On success
        /// OTP_Passkey is left set for UploadCIP.
        /// </summary>
        private bool AuthenticateUser(IWin32Window parentWindow, RSLinxTransportDriver driver, string devicepath)
        {
            bool bSuccess = false;
            TerminalProtected = false;

            Identity id = driver.GetIdentity();
            if (id == null)
            {
                id = driver.GetIdentity();
            }
            if (id == null)
            {
                return true;
            }

            if (id.MajorRevision < IXL_AUTHENTICATION_VERSION)
            {
                return true;
            }

            // Stored keys are looked up by CIPDevicePath, so it is set to the upload device before
            // the lookup.
            CIPDevicePath = devicepath;

            IXL ixl = new IXL(driver);
            if (ixl.GetKeyedState() == IXLStandard.KeyedState.Idle_Protected)
            {
                TerminalProtected = true;

                byte[] AuthenticationInfo = ApplicationSettingUtil.GetAuthenticationInfo(CIPDevicePath);

                if (AuthenticationInfo == null)
                {
                    ChallengePasswordViewModel viewModel = new ChallengePasswordViewModel(driver);
                    viewModel.CommunicationPath = CIPDevicePath;

                    LogonPasswordDialog passwordDialog = new LogonPasswordDialog();
                    viewModel.CloseAction = passwordDialog.CloseAction;
                    passwordDialog.ViewModel = viewModel;

                    if (parentWindow != null)
                    {
                        System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(passwordDialog);
                        helper.Owner = parentWindow.Handle;
                    }
                    else
                    {
                        System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(passwordDialog);
                        helper.Owner = Process.GetCurrentProcess().MainWindowHandle;
                    }

                    ApplicationSettingUtil.OTP_Passkey = null;

                    passwordDialog.ShowDialog();
                    bSuccess = ApplicationSettingUtil.OTP_Passkey != null;
                }
                else
                {
                    // A zero result accepts the stored key and keeps it in OTP_Passkey for the
                    // second challenge in UploadCIP. Otherwise OTP_Passkey is cleared.
                    int ret = ixl.DirectChallengePassword(AuthenticationInfo);
                    if (ret == 0)
                    {
                        ApplicationSettingUtil.OTP_Passkey = AuthenticationInfo;
                        bSuccess = true;
                    }
                    else
                    {
                        ApplicationSettingUtil.OTP_Passkey = null;
                        bSuccess = false;
                    }
                }
            }
            else
            {
                bSuccess = true;
            }

            return bSuccess;
        }

        /// <summary>
        /// Polls the file system init command up to MAX_NUMBER_INIT_VFSSTATUS times. Error code 31
        /// with additional status 1, or error code 144, writes a dot and waits two seconds before
        /// retrying. Only error code 31 with additional status 2 succeeds. Any other reply stops at
        /// once with false, and running out of attempts also gives false.
        /// </summary>
        public bool InitVFS(IXL ixl)
        {
            bool bSuccess = false;

            for (int i = 0; i < IXLConstants.MAX_NUMBER_INIT_VFSSTATUS; i++)
            {
                CIPResponse ret = ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_INITVFS);
                if (ret.ErrorCode == 31)
                {
                    if (ret.AdditionalStatus == 1)
                    {
                        WriteOutput(".");
                        Thread.Sleep(2000);
                    }
                    else if (ret.AdditionalStatus == 2)
                    {
                        bSuccess = true;
                        break;
                    }
                    else
                    {
                        break;
                    }
                }
                else if (ret.ErrorCode == 144)
                {
                    WriteOutput(".");
                    Thread.Sleep(2000);
                }
                else
                {
                    break;
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Finds the browser whose ToString equals the name from the global data service. If the
        /// service is missing the name stays empty. Returns null when nothing matches, which
        /// callers turn into an exception.
        /// </summary>
        private CommBrowser GetRSLinxBrowser()
        {
            string name = "";
            IPVcGlobalDataService service = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            if (service != null)
            {
                name = service.GetRSLinxBrowserName();
            }

            System.Collections.ObjectModel.ReadOnlyCollection<CommBrowser> browsers = CommBrowser.GetBrowserList();
            foreach (CommBrowser browser in browsers)
            {
                if (browser.ToString() == name)
                {
                    return browser;
                }
            }
            return null;
        }

        /// <summary>
        /// Worker for the HTTP path. It uses IPAddress, ApplicationSourcePath and ApplicationName
        /// set before the thread started, and reports exceptions as Failed without calling the
        /// begin or end actions.
        /// </summary>
        private void DownloadHttp()
        {
            PVcFileTransfer file = new PVcFileTransfer(this);

            try
            {
                bool ret = file.DownloadAppToPVc(IPAddress, ApplicationSourcePath, ApplicationName, iVsOutputWindow);
            }
            catch (Exception)
            {
                WriteOutput(PVcFileTransferLibrary.Failed);
            }
        }

        /// <summary>
        /// Worker for the CIP application download. It is wrapped in DownloadBegin and DownloadEnd,
        /// and DownloadEnd runs even after an exception is reported.
        /// </summary>
        private void DownloadCIP()
        {
            if (DownloadBegin != null)
            {
                DownloadBegin();
            }

            PVcFileTransfer file = new PVcFileTransfer(this);

            try
            {
                bool ret = file.DownloadAppToPVc2(CIPDevicePath, ApplicationSourcePath, ApplicationName, iVsOutputWindow, ApplicationFontFilesList);
            }
            catch (Exception)
            {
                WriteOutput(PVcFileTransferLibrary.Failed);
            }

            if (DownloadEnd != null)
            {
                DownloadEnd();
            }
        }

        /// <summary>
        /// Upload worker. It reconnects to the selected device, repeats the password challenge when
        /// TerminalProtected is set, prepares the file system and copies the application file into
        /// the target folder. Results go to the entry's callback: -1 connect, -2 open, -3
        /// authentication, -4 file system or upload failure, 0 with the local path on success.
        /// </summary>
        private void UploadCIP(object param)
        {
            ApplicationInformation appInfo = param as ApplicationInformation;

            BringUpOutputWindow();
            WriteOutput(PVcFileTransferLibrary.UploadingApplication);

            // Terminal-side file path built from the application name. An application named
            // "Line1" becomes \VFS\Applications\Line1.cha.
            string appPath = string.Format(@"\VFS\Applications\{0}.cha", appInfo.Name);

            string destfolder = appInfo.TargetFolder;

            RSLinxTransportDriver driver = new RSLinxTransportDriver();

            int result = driver.Connect(appInfo.DevicePath);
            if (result != NativeMethods.COMM_ERROR_SUCCESS)
            {
                WriteOutputLine("\n" + PVcFileTransferLibrary.Failed);
                appInfo.CallBack(this, new WorkflowEventArgs(-1));
                return;
            }

            result = driver.OpenConnection();
            if (result != NativeMethods.COMM_ERROR_SUCCESS)
            {
                WriteOutputLine("\n" + PVcFileTransferLibrary.ConnectionFailed);
                driver.Disconnect();
                appInfo.CallBack(this, new WorkflowEventArgs(-2));
                return;
            }

            bool userValid = true;
            IXL ixl = new IXL(driver);
            // OTP_Passkey is used once and then cleared. If it is null, or the challenge fails, a
            // protected terminal is refused and its stored key is deleted.
            if (TerminalProtected)
            {
                userValid = false;
                if (ApplicationSettingUtil.OTP_Passkey != null)
                {
                    result = ixl.DirectChallengePassword(ApplicationSettingUtil.OTP_Passkey);
                    ApplicationSettingUtil.OTP_Passkey = null;

                    if (result == CIPConstants.kErrNone)
                    {
                        userValid = true;
                    }
                }
            }
            if (!userValid)
            {
                ApplicationSettingUtil.DelAuthenticationInfo(appInfo.DevicePath);
                driver.CloseConnection();
                driver.Disconnect();
                appInfo.CallBack(this, new WorkflowEventArgs(-3));
                return;
            }

            //Init VFS
            bool bSuccess = InitVFS(ixl);
            if (!bSuccess)
            {
                WriteOutput(PVcFileTransferLibrary.SystemBusyWarning);
                driver.CloseConnection();
                driver.Disconnect();
                // This failure writes a warning and reports a transfer failure to the callback.
                appInfo.CallBack(this, new WorkflowEventArgs(-4));
                return;
            }

            int count = 0;
            FileManager fileManager = new FileManager(driver);
            // The callback counts every progress report. A dot is written when a successful report
            // arrives after more than 200 reports, and the counter then restarts, so dots mark
            // progress without flooding the pane.
            uint status = fileManager.UploadFile(appPath, destfolder, new Action<int>((error)=> 
            {
                count++;
                if ((error == IXLConstants.IXL_STATUS_SUCCESS) && (count > 200))
                {
                    WriteOutput(".");
                    count = 0;
                }
            }));

            if (status != CIPConstants.kErrNone)
            {
                appInfo.CallBack(this, new WorkflowEventArgs(-4));
                WriteOutputLine("\n" + PVcFileTransferLibrary.UploadingApplicationFailure);
            }
            else
            {
                // Same local path that DisplayUploadWindow cleared, so the callback receives the
                // freshly uploaded file.
                string fullpath = Path.Combine(destfolder, appInfo.Name + ".cha");
                WorkflowEventArgs arg = new WorkflowEventArgs(0, fullpath);
                arg.DevicePath = appInfo.DevicePath;
                appInfo.CallBack(this, arg);

                BringUpOutputWindow();
                WriteOutputLine("\n" + PVcFileTransferLibrary.UploadApplicationCompletedOK);
            }

            driver.CloseConnection();
            driver.Disconnect();
        }

        /// <summary>
        /// Reads a saved device address from the current user's settings and trims it. A missing
        /// key gives an empty string.
        /// </summary>
        private string GetDeviceIPAddress()
        {
            string str = string.Empty;
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\AB\\MVR\\ApplicationConfigInfo");
            if (rk != null)
            {
                str = (string)rk.GetValue("DeviceIPAddress", string.Empty);
            }

            return str.Trim();
        }

        /// <summary>
        /// Brings the IDE output tool window to the front through the automation model. COM errors
        /// from a shell that is not ready are ignored.
        /// </summary>
        public void BringUpOutputWindow()
        {
            DTE2 dte2 = (DTE2)Package.GetGlobalService(typeof(SDTE));
            if (dte2 != null)
                try
                {
                    EnvDTE.OutputWindow outputWindow = dte2.ToolWindows.OutputWindow;
                    if (outputWindow != null)
                        outputWindow.Parent.Activate();
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                }
        }

        /// <summary>
        /// Writes to the download pane identified by a fixed GUID, creating it on first use as
        /// visible and cleared with the solution. A null string or a missing output window writes
        /// nothing.
        /// </summary>
        public void WriteOutput(string localizedStringToOutput, MessageType level = MessageType.Information)
        {
            if (localizedStringToOutput == null)
                return;

            if (iVsOutputWindow == null)
                return;

            var guidPane = Enumerations.PVcGuid.GuidPVcDownloadOutputWindowPane;
            IVsOutputWindowPane outputWindowPane = null;
            if (ErrorHandler.Failed(iVsOutputWindow.GetPane(ref guidPane, out outputWindowPane)))
            {
                if (ErrorHandler.Succeeded(iVsOutputWindow.CreatePane(ref guidPane, PVcFileTransferLibrary.GraphicTerminal, 1, 1)))
                {
                    iVsOutputWindow.GetPane(ref guidPane, out outputWindowPane);
                }
            }
            if (outputWindowPane == null)
                return;
            outputWindowPane.Activate();
            outputWindowPane.OutputString(localizedStringToOutput);
        }
        /// <summary>
        /// Appends a newline and otherwise behaves like WriteOutput.
        /// </summary>
        public void WriteOutputLine(string localizedStringToOutput, MessageType level = MessageType.Information)
        {
            WriteOutput(localizedStringToOutput + "\n", level);
        }

        /// <summary>
        /// Finds or creates the same pane as WriteOutput, then activates and empties it.
        /// </summary>
        public void Clear()
        {
            if (iVsOutputWindow == null)
                return;

            var guidPane = Enumerations.PVcGuid.GuidPVcDownloadOutputWindowPane;
            IVsOutputWindowPane outputWindowPane = null;
            if (ErrorHandler.Failed(iVsOutputWindow.GetPane(ref guidPane, out outputWindowPane)))
            {
                if (ErrorHandler.Succeeded(iVsOutputWindow.CreatePane(ref guidPane, PVcFileTransferLibrary.GraphicTerminal, 1, 1)))
                {
                    iVsOutputWindow.GetPane(ref guidPane, out outputWindowPane);
                }
            }
            if (outputWindowPane == null)
                return;
            outputWindowPane.Activate();
            outputWindowPane.Clear();
        }

        /// <summary>
        /// Sends a status-only result to the upload caller. A null callback is skipped.
        /// </summary>
        private void FailReport(EventHandler<WorkflowEventArgs> cb, int status)
        {
            WorkflowEventArgs arg1 = new WorkflowEventArgs(status);

            if (cb != null)
            {
                cb(this, arg1);
            }
        }
    }
}
