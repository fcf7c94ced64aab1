/*
 * Moves HMI applications, fonts and screen-saver files from the PC to a terminal and reports each
 * step through the download window given to the constructor. There are two application paths. One
 * drives a web-request session. The other opens a transport driver, authenticates, offers to
 * unload a running copy, copies the .cha file through a mounted file manager, adds fonts the
 * terminal lacks and may start the application. Files are always downloaded into the terminal's
 * Temp folder and then moved to their destination, so a mount must succeed before DownloadFile and
 * Move. The code unmounts before it closes and disconnects the driver.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using TELVEVIO.Protocol.CIP;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.PVcSettingsPackage;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.PVcGlobalDataService.Interfaces;
using LORLEVEX.Comm.Message.CIP;
using Microsoft.VisualStudio.Shell.Interop;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace JALROTIX.PVcFileTransferLibrary
{
    /// <summary>
    /// The instance fields hold the current driver, file manager, cached file length and per-type
    /// messages. Each call overwrites them rather than passing them between methods.
    /// </summary>
    public class PVcFileTransfer
    {
        #region Constant definition
        /// <summary>
        /// These are file-type keys, matched with ordinary case-sensitive string equality in
        /// GetOutputMessage and DownloadAndMoveFile. For example, "font" would get the font
        /// messages and folder from GetOutputMessage, yet DownloadAndMoveFile would skip the font
        /// reset tip.
        /// </summary>
        private const string DOWNLOAD_SCREENSAVER = "ScreenSaver";
        private const string DOWNLOAD_FONT = "Font";
        #endregion

        /// <summary>
        /// Replaced with a new request object on every DownloadAppToPVc call.
        /// </summary>
        private PVcWebRequest pvcWebRequest;
        /// <summary>
        /// All progress text, the terminal-protection flag and VFS initialization go through this
        /// window; nothing checks it for null.
        /// </summary>
        private IDownloadWindow parentWindow;
        private IFileManager mFileManager;
        /// <summary>
        /// Holds the last driver passed to IsInternalFreeSpace or DownloadAndMoveFile. The
        /// FileManager property builds its manager on it.
        /// </summary>
        private ICIPTransport mdriver;
        /// <summary>
        /// The driver the lazily built file manager was created with. It is null when the manager
        /// came through the setter.
        /// </summary>
        private ICIPTransport mFileManagerDriver;
        /// <summary>
        /// Cached length of sdownloadfilepath. Zero means it has not been read yet.
        /// </summary>
        private long mfilelength;
        /// <summary>
        /// Free bytes reported by the most recent IsInternalFreeSpace call.
        /// </summary>
        public ulong mbytesFreeSpace;
        private IRSLinxTransportDriverFactory m_transportDriverFactory;
        /// <summary>
        /// These defaults match the font settings that GetOutputMessage writes for any type other
        /// than the screen saver.
        /// </summary>
        private string mDownloading = PVcFileTransferLibrary.DownloadingFont;
        private string mDownloadResult = PVcFileTransferLibrary.FontDownloadedSuccessfully;
        private string mDesPath = "\\VFS\\Fonts\\";
        /// <summary>
        /// The path whose length is cached in mfilelength. Changing it resets that cache.
        /// </summary>
        private string sdownloadfilepath = string.Empty;
        private OSFactory mOSFactory;
        public PVcFileTransfer(IDownloadWindow window)
        {
            // Every method writes its output through this window, so it must be set before any
            // download.
            parentWindow = window;
        }

        #region Open Project public operations

        /// <summary>
        /// Downloads the application to device.
        /// </summary>
        /// <param name="ip_address">The terminal ip address</param>
        /// <param name="application_source_path">The application source path.</param>
        /// <param name="application_name">The application name.</param>
        /// <returns></returns>
        public bool DownloadAppToPVc(string ip_address, string application_source_path, string application_name, IVsOutputWindow iVsOutputWindow)
        {
            bool bSucceed = false;
            int connectionErrorCode = 0;
            System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentUICulture;

            // A fresh request object is built for each call and kept in the field for the steps
            // that follow.
            pvcWebRequest = new PVcWebRequest();

            pvcWebRequest.CultureInfoString = System.Globalization.CultureInfo.CurrentUICulture.ToString();
            parentWindow.Clear();
            parentWindow.WriteOutput(PVcFileTransferLibrary.ConnectToTerminal, MessageType.Information);

            // On failure the out code is kept for the session-key check further down.
            bSucceed = pvcWebRequest.ConnectPVcTerminal(ip_address, out connectionErrorCode);

            if (bSucceed)
            {
                parentWindow.WriteOutput(PVcFileTransferLibrary.Succeeded, MessageType.Information);

                // Writes the address to the current user's registry. The returned flag is replaced
                // by the VFS initialization result on the next step, so it does not decide the
                // outcome.
                bSucceed = SetDeviceIPAddress(ip_address);

                parentWindow.WriteOutput(PVcFileTransferLibrary.PrepareForDownload, MessageType.Information);

                bSucceed = pvcWebRequest.InitializePVcVFS(ip_address);

                if (bSucceed)
                {
                    parentWindow.WriteOutput(PVcFileTransferLibrary.Succeeded, MessageType.Information);

                    List<Device> appList;
                    pvcWebRequest.GetAppList(ip_address, out appList);
                    string loadedAppName = string.Empty;
                    string loadedAppShortSignature = string.Empty;
                    // The loaded name is only queried when the terminal reports at least one
                    // application. Otherwise both names stay empty and any non-empty application
                    // name goes on to download.
                    if (appList.Count > 0)
                    {
                        pvcWebRequest.GetLoadedAppName(ip_address, appList, out loadedAppName, out loadedAppShortSignature);
                    }

                    // This comparison is ordinal and case-sensitive, so "Demo" against a loaded
                    // "demo" still attempts the download.
                    if (loadedAppName != application_name)
                    {
                        // These properties are filled before the download, which also receives the
                        // same address, path and name as arguments.
                        pvcWebRequest.WebRequestVsOutputWindow = iVsOutputWindow;
                        pvcWebRequest.WebRequestIPAddress = ip_address;
                        pvcWebRequest.WebRequestApplicationSourcePath = application_source_path;
                        pvcWebRequest.WebRequestApplicationName = application_name;

                        parentWindow.WriteOutput(PVcFileTransferLibrary.DownloadingApplication, MessageType.Information);

                        // A zero return means success. The code is stored back so the flag is
                        // derived from it.
                        connectionErrorCode = pvcWebRequest.DownloadAppFromPCToDevice(ip_address, application_source_path, application_name, false);
                        bSucceed = connectionErrorCode == 0;
                    }
                    else
                    {
                        parentWindow.WriteOutput(PVcFileTransferLibrary.CannotOverwriteLoadedApplication, MessageType.Information);

                        string info = PVcFileTransferLibrary.StopApplication;
                        string caption = PVcFileTransferLibrary.Confirm;

                        // Wraps the host process's main window handle so the confirmation box is
                        // owned by it.
                        var ownerWindow = new NativeWindow();
                        ownerWindow.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);


                        if (MessageBox.Show(ownerWindow, info, caption,
                          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // The application is stopped only on Yes. Either answer then
                            // disconnects without downloading, so the method's result becomes the
                            // disconnect result.
                            pvcWebRequest.StopLoadApplication(ip_address, loadedAppShortSignature);
                        }
                        bSucceed = pvcWebRequest.DisconnectPVcTerminal(ip_address);
                        if (bSucceed == false)
                        {
                            parentWindow.WriteOutput(PVcFileTransferLibrary.UnableToDisconnect, MessageType.Information);
                        }
                    }
                }
                else
                {
                    parentWindow.WriteOutput(PVcFileTransferLibrary.Failed, MessageType.Information);
                    // The disconnect result is not used; the method returns false from the failed
                    // VFS step.
                    pvcWebRequest.DisconnectPVcTerminal(ip_address);
                }
            }
            else
            {
                parentWindow.WriteOutput(PVcFileTransferLibrary.Failed, MessageType.Information);
                // Only this connect code adds the session-key message. Any other failure code
                // prints just the failure text.
                if (connectionErrorCode == -2147219199) // S_CONNATTEMPT
                {
                    parentWindow.WriteOutput(PVcFileTransferLibrary.SessionKeyFailed, MessageType.Information);
                }
            }

            return bSucceed;
        }

        /// <summary>
        /// Returns false when connecting, opening, authenticating, initializing the VFS or
        /// transferring the .cha file fails, or when a load is waiting for confirmation. Past those
        /// checks it returns true even when the user declines, the unload is not confirmed, or font
        /// transfer fails; those outcomes are only written to the window.
        /// </summary>
        public bool DownloadAppToPVc2(string devicePath, string application_source_path, string application_name, IVsOutputWindow iVsOutputWindow, List<string> appFontFilesList)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            parentWindow.Clear();
            parentWindow.WriteOutputLine(PVcFileTransferLibrary.ConnectToTerminal, MessageType.Information);

            // This method creates the driver and owns it. Every return after a successful Connect
            // closes or disconnects it.
            var driver = new RSLinxTransportDriver();
            var connectionErrorCode = driver.Connect(devicePath);
            if (connectionErrorCode != 0)
            {
                parentWindow.WriteOutput(PVcFileTransferLibrary.Failed, MessageType.Information);
                return false;
            }
            parentWindow.WriteOutput(PVcFileTransferLibrary.Succeeded, MessageType.Information);

            // Open connection
            connectionErrorCode = driver.OpenConnection();
            if (connectionErrorCode != 0)
            {
                driver.Disconnect();
                parentWindow.WriteOutputLine(PVcFileTransferLibrary.ConnectionFailed, MessageType.Information);
                return false;
            }

            // Check if terminal authenticated
            var ixl = new IXL(driver);
            // An unprotected terminal counts as authenticated without a challenge.
            bool isAuthenticated = true;
            if (parentWindow.TerminalProtected)
            {
                isAuthenticated = false;
                // Authenticate project first
                if (ApplicationSettingUtil.OTP_Passkey != null)
                {
                    connectionErrorCode = ixl.DirectChallengePassword(ApplicationSettingUtil.OTP_Passkey);
                    ApplicationSettingUtil.OTP_Passkey = null;
                    if (connectionErrorCode == 0)
                    {
                        isAuthenticated = true;
                    }
                }
            }

            if (!isAuthenticated)
            {
                // Stored authentication info for this device path is deleted so it is not reused
                // after a failed challenge.
                ApplicationSettingUtil.DelAuthenticationInfo(devicePath);
                parentWindow.WriteOutput(PVcFileTransferLibrary.AuthenticationFailure, MessageType.Information);
                driver.CloseConnection();
                driver.Disconnect();
                return false;
            }


            // Init VS
            parentWindow.WriteOutput(PVcFileTransferLibrary.PrepareForDownload, MessageType.Information);

            bool isNeedToDownloadApp = true; // if already unload, no need to unload again
            // unloadSucceeded records that the user agreed to unload. appUnloaded records that the
            // terminal confirmed it.
            bool unloadSucceeded = false;
            bool appUnloaded = false;
            string strMessage;

            // Make sure that VFS directory exist
            bool bInitVFS = parentWindow.InitVFS(ixl);
            if (!bInitVFS)
            {
                parentWindow.WriteOutput(PVcFileTransferLibrary.SystemBusyWarning, MessageType.Information);
                driver.CloseConnection();
                driver.Disconnect();
                return false;
            }

            // Prepaired for loading application
            ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_CLEARJOB_STATUS);

            // If a load is already waiting for confirmation on the terminal, the session ends
            // before anything on it is changed.
            if (ixl.IsLoadingAppWaitingForConfirm())
            {
                // terminal is loading app and waiting for confirm
                OutputMessageToWindow(PVcFileTransferLibrary.TerminalLoadingAppNeedConfirm);
                driver.CloseConnection();
                driver.Disconnect();
                return false;
            }

            // Check if application loaded, unloaded
            ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_CLEARJOB_STATUS);
            // The response holds a UInt32 load status and, only when that status is nonzero, the
            // loaded application's name. The reads below must follow that order.
            var ixlResponse = ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_GETAPPLOADED);
            if (ixlResponse.Status == CIPStatus.Success)
            {
                var reader = new CIPStreamReader(ixlResponse.ResponseData);
                uint loadStatus = reader.ReadUInt32();
                if (loadStatus != 0)
                {
                    // application is loaded
                    string loadedAppName = reader.ReadString();
                    // Unlike the web-request path, this match ignores case. For example, "Demo"
                    // and "DEMO" count as the same application.
                    if (string.Compare(application_name, loadedAppName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // application name is the same with loaded application name
                        string info = PVcFileTransferLibrary.StopApplication;
                        string caption = PVcFileTransferLibrary.Confirm;
                        var ownerWindow = new NativeWindow();
                        ownerWindow.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);
                        // Yes starts the unload. No cancels the download entirely, even though the
                        // session stays open.
                        if (MessageBox.Show(ownerWindow, info, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            unloadSucceeded = true;

                            parentWindow.WriteOutput(PVcFileTransferLibrary.UnloadApplication, MessageType.Information);

                            ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_CLEARJOB_STATUS);

                            // Polls once a second, up to MAX_NUMBER_READ_APPSTATUS times, writing
                            // a dot each round. Error 31 with additional status 2 marks the unload
                            // done. Error 31 with status 3, or any non-success response whose
                            // error is not 31, stops polling without success.
                            for (int i = 0; i < IXLConstants.MAX_NUMBER_READ_APPSTATUS; i++)
                            {
                                ixlResponse = ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_UNLOADAPP);
                                if (ixlResponse.ErrorCode == 31 && ixlResponse.AdditionalStatus == 2)
                                {
                                    appUnloaded = true;
                                    break;
                                }
                                if ((ixlResponse.ErrorCode == 31 && ixlResponse.AdditionalStatus == 3) ||
                                    (ixlResponse.Status != CIPStatus.Success && ixlResponse.ErrorCode != 31))
                                {
                                    break;
                                }
                                Thread.Sleep(1000);
                                parentWindow.WriteOutput(".", MessageType.Information);
                            }
                        }
                        else
                        {
                            isNeedToDownloadApp = false;
                        }
                    }
                }
            }

            // The user agreed, but the terminal never confirmed the unload, so the download is
            // skipped.
            if (unloadSucceeded && !appUnloaded)
            {
                parentWindow.WriteOutput(PVcFileTransferLibrary.UnloadApplicationFailure, MessageType.Information);
                isNeedToDownloadApp = false;
            }

            // Check if appname existing and whether overwrite
            ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_CLEARJOB_STATUS);
            // The overwrite prompt is only shown when a download is still planned and an
            // application of that name already exists. Answering No skips it.
            if (isNeedToDownloadApp && ixl.IsAppNameExisting(application_name))
            {
                var sInfo = PVcFileTransferLibrary.FileOverwrite;
                string sCaption = PVcFileTransferLibrary.Confirm;
                var pWindow = new NativeWindow();
                pWindow.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);

                if (MessageBox.Show(pWindow, sInfo, sCaption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    isNeedToDownloadApp = false;
                }
            }

            // Move cha file to terminal
            if (isNeedToDownloadApp)
            {
                parentWindow.WriteOutput(PVcFileTransferLibrary.DownloadingApplication, MessageType.Information);

                IFileManager fm = new FileManager(driver);
                uint bufferID = 0;
                // The unchecked cast turns the unsigned status into an int for the comparison
                // without an overflow check.
                connectionErrorCode = unchecked((int)fm.Mount(out bufferID));
                if (connectionErrorCode == CIPGeneralStatusCodes.SUCCESS)
                {
                    #region

                    int count = 0;
                    // The source is folder + "\" + name + ".cha". For example, "C:\Proj" and
                    // "Demo" give "C:\Proj\Demo.cha", which lands as \Temp\Demo.cha and is moved
                    // below. The callback counts every call and writes a dot on a successful call
                    // once the count passes 1000, i.e. the 1001st if all succeed.
                    connectionErrorCode = unchecked((int)fm.DownloadFile(application_source_path + "\\" + application_name + ".cha", ".\\", delegate (int status)
                            {
                                count++;
                                if (status == CIPGeneralStatusCodes.SUCCESS && count > 1000)
                                {
                                    parentWindow.WriteOutput(".", MessageType.Information);
                                    count = 0;
                                }
                            }));
                    if (connectionErrorCode != CIPGeneralStatusCodes.SUCCESS)
                    {
                        parentWindow.WriteOutput(PVcFileTransferLibrary.DownloadFailed, MessageType.Information);
                        fm.UnMount(bufferID);
                        driver.CloseConnection();
                        driver.Disconnect();
                        return false;
                    }

                    string fileName = application_name + ".cha";
                    // The move assumes the download landed in \Temp on the terminal. The file
                    // keeps its name in the applications folder.
                    int moveResult = fm.Move(@"\Temp\" + fileName, @"\VFS\Applications\" + fileName);
                    if (moveResult != CIPGeneralStatusCodes.SUCCESS)
                    {
                        strMessage = PVcFileTransferLibrary.DownloadFailed;
                        parentWindow.WriteOutput(strMessage, MessageType.Information);
                        fm.UnMount(bufferID);
                        driver.CloseConnection();
                        driver.Disconnect();
                        return false;
                    }

                    strMessage = PVcFileTransferLibrary.AppDownloadedSuccessfully;

                    #endregion

                    // The series level comes from the global data service. It stays 0 when the
                    // service is unavailable, which returns below without fonts or auto-run.
                    var serieslevelout = 0;
                    ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_REFRESHAPPLIST);
                    parentWindow.WriteOutput(strMessage, MessageType.Information);
                    var service =
                        Package.GetGlobalService(
                            typeof(JALROTIX.PVcGlobalDataService.Interfaces.SPVcGlobalDataService)) as
                        IPVcGlobalDataService;
                    if (service != null)
                    {
                        service.GetCurrentApplicationSeries(ref serieslevelout);
                    }
                    if (serieslevelout == 0)
                    {
                        //unmount drive before disconnecting (i.e. do not return before unmount!)
                        fm.UnMount(bufferID);
                        driver.CloseConnection();
                        driver.Disconnect();
                        return true;
                    }
                    // With no fonts listed, the drive is unmounted and the application started,
                    // skipping the existence checks.
                    if (appFontFilesList.Count <= 0)
                    {
                        //unmount drive before disconnecting (i.e. do not return before unmount!)
                        fm.UnMount(bufferID);
                        // 应用程序下载成功终端上自动运行
                        AutoRunApplicaiton(driver, ixl, application_name);

                        driver.CloseConnection();
                        driver.Disconnect();

                        return true;
                    }

                    // Each listed font is checked on the terminal by file name. Only those missing
                    // from \VFS\Fonts are downloaded.
                    List<string> fontNeedDownloadedList = new List<string>();
                    foreach (var appFontFile in appFontFilesList)
                    {
                        if (!IsFileExisting(appFontFile, ixl))
                        {
                            fontNeedDownloadedList.Add(appFontFile);
                        }
                    }

                    if (fontNeedDownloadedList.Count <= 0)
                    {
                        //unmount drive before disconnecting (i.e. do not return before unmount!)
                        fm.UnMount(bufferID);
                        // 应用程序下载成功终端上自动运行
                        AutoRunApplicaiton(driver, ixl, application_name);

                        driver.CloseConnection();
                        driver.Disconnect();

                        return true;
                    }

                    // Font transfer writes its own messages. Whatever it returns, the code below
                    // unmounts and tries to start the application.
                    AutoDownloadFont(fontNeedDownloadedList, fm, ixl, driver);
                }
                else
                {
                    parentWindow.WriteOutput(PVcFileTransferLibrary.DownloadFailed, MessageType.Information);
                    fm.UnMount(bufferID);
                    driver.CloseConnection();
                    driver.Disconnect();
                    return false;
                }

                //unmount drive before disconnecting (i.e. do not return before unmount!)
                fm.UnMount(bufferID);

                // 应用程序下载成功终端上自动运行
                AutoRunApplicaiton(driver, ixl, application_name);
            }
            else
            {
                // Reached when the user declined or the unload was not confirmed. The failure text
                // is written, and the method still closes the driver and returns true.
                parentWindow.WriteOutput(PVcFileTransferLibrary.DownloadFailed, MessageType.Information);
            }

            driver.CloseConnection();
            driver.Disconnect();
            return true;
        }

        public bool IsFileExisting(string appFontFile, IIxlService ixl)
        {
            // With no IXL service, the font counts as absent, so the caller would download it.
            if (ixl == null)
                return false;
            bool isFileEixst = false;
            // Keeps the text after the last backslash. "C:\Fonts\a.ttf" gives "a.ttf", a name
            // without a backslash is kept whole, and a trailing backslash gives an empty name,
            // which checks the folder path itself.
            string path = appFontFile.Substring(appFontFile.LastIndexOf("\\") + 1, appFontFile.Length - appFontFile.LastIndexOf("\\") - 1);
            string fontPathOnTerminal = "\\VFS\\Fonts\\" + path;
            bool bfileInTerminalExisting = ixl.IsFileExisting(fontPathOnTerminal);
            if (bfileInTerminalExisting)
            {
                isFileEixst = true;
            }
            return isFileEixst;
        }

        #endregion

        // 判断设备的剩余空间是否能满足下载文件需求
        public bool IsInternalFreeSpace(ICIPTransport idriver, string appFontFilepath)
        {
            // The driver is stored first so that the FileManager property, used for the free-space
            // query, is built on it.
            mdriver = idriver;
            // Checking a different file resets the cached length. For example, a.ttf followed by
            // b.ttf re-reads b.ttf's size, while checking a.ttf twice reuses the first length.
            if (sdownloadfilepath != appFontFilepath)
            {
                mfilelength = 0;
            }
            sdownloadfilepath = appFontFilepath;

            if (appFontFilepath == string.Empty)
            {
                parentWindow.WriteOutput(PVcFileTransferLibrary.ConnectFailed, MessageType.Information);
                return false;
            }
            // Any nonzero return counts as failure. Both failure paths close and disconnect the
            // caller's driver, so it cannot be used again after a false result.
            uint ret = FileManager.GetInternalFreeSpaceInByte(out mbytesFreeSpace);
            if (ret != 0)
            {
                parentWindow.WriteOutput(PVcFileTransferLibrary.InsufficientDiskSpace, MessageType.Information);
                idriver.CloseConnection();
                idriver.Disconnect();
                return false;
            }
            // FileLength is cached after its first read and is reset when a different path is
            // checked, so each file in a loop is compared using its own length.
            if ((ulong)FileLength > mbytesFreeSpace)
            {
                parentWindow.WriteOutput(PVcFileTransferLibrary.InsufficientDiskSpace, MessageType.Information);
                idriver.CloseConnection();
                idriver.Disconnect();
                return false;
            }
            // A file exactly as large as the free space passes; for example, 4096 bytes against
            // 4096 free returns true.
            return true;
        }

        // 获取被下载文件的长度 和上面的IsInternalFreeSpace()方法结合使用来判断设备的剩余空间是否能满足下载文件需求
        public long FileLength
        {
            get
            {
                // Zero doubles as "not read", so a zero-length file is re-read on every get.
                // FileInfo.Length throws if the file does not exist.
                if (mfilelength == 0)
                {
                    System.IO.FileInfo f = new System.IO.FileInfo(sdownloadfilepath);
                    mfilelength = f.Length;
                }
                return mfilelength;
            }
            set
            {
                // Setting 0 forces the next get to read the file. Setting any other value is
                // returned as-is until the path changes.
                mfilelength = value;
            }
        }


        /// <summary>
        /// 自动下载字体文件
        /// </summary>
        /// <param name="fontNeedDownloadedList"></param>
        /// <param name="fm"></param>
        /// <param name="ixl"></param>
        /// <param name="driver"></param>
        /// <returns></returns>
        public bool AutoDownloadFont(List<string> fontNeedDownloadedList, IFileManager fm, IIxlService ixl, ICIPTransport driver)
        {
            // A missing file manager returns false without writing anything.
            if (fm == null)
            {
                return false;
            }
            // DOWNLOAD_FONT selects the font messages and destination; only the
            // screen-saver type changes the messages and destination.
            GetOutputMessage(DOWNLOAD_FONT);  // download Font
            parentWindow.WriteOutput(mDownloading, MessageType.Information);
            string strMessage = string.Empty;
            uint ret = 0;
            // A single counter is shared by every font's progress callback, so the dot rhythm
            // carries over from one file to the next.
            int count = 0;
            // Fonts are handled one at a time. A failure stops the remaining ones, while fonts
            // already moved stay on the terminal.
            foreach (string appFontFile in fontNeedDownloadedList)
            {
                // On false, IsInternalFreeSpace has already closed and disconnected the driver.
                if (!IsInternalFreeSpace(driver, appFontFile))
                {
                    strMessage = PVcFileTransferLibrary.DownloadFailed;
                    parentWindow.WriteOutput("\n", MessageType.Information);
                    parentWindow.WriteOutput(strMessage, MessageType.Information);
                    return false;
                }
                ret = unchecked(fm.DownloadFile(appFontFile, ".\\", delegate(int status)
                    {
                        count++;
                        if (status == CIPGeneralStatusCodes.SUCCESS && count > 1000)
                        {
                            parentWindow.WriteOutput(".", MessageType.Information);
                            count = 0;
                        }
                    }));

                if (ret != CIPGeneralStatusCodes.SUCCESS)
                {
                    strMessage = PVcFileTransferLibrary.DownloadFailed;
                    parentWindow.WriteOutput(strMessage, MessageType.Information); //"Font download failed!"
                    return false;
                }

                int iRes = 0;
                string fileName = appFontFile.Substring(appFontFile.LastIndexOf("\\") + 1, appFontFile.Length - appFontFile.LastIndexOf("\\") - 1);
                // The destination is fixed to the fonts folder, the same folder GetOutputMessage
                // set for DOWNLOAD_FONT.
                iRes = fm.Move("\\Temp\\" + fileName, "\\VFS\\Fonts\\" + fileName);

                if (iRes != CIPGeneralStatusCodes.SUCCESS)
                {
                    strMessage = PVcFileTransferLibrary.DownloadFailed;
                    parentWindow.WriteOutput(strMessage, MessageType.Information); //"Font download failed!"
                    return false;
                }
            }

            // This method neither unmounts nor closes the driver; the caller does both after it
            // returns.
            strMessage = mDownloadResult;
            parentWindow.WriteOutput(strMessage, MessageType.Information);    //"Font downloaded successfully!"

            // 重启终端字体才会生效
            parentWindow.WriteOutput("\n", MessageType.Information);
            parentWindow.WriteOutput(PVcFileTransferLibrary.FontResetTipForTerminal, MessageType.Information);
            return true;
        }

        /// <summary>
        /// Sets the progress and result messages and the destination folder for the file type; any
        /// type other than the screen saver uses the font settings.
        /// </summary>
        private void GetOutputMessage(string sFileType)
        {
            // The three fields are read later by the download methods, so this must run before
            // their output and Move calls.
            if (sFileType == DOWNLOAD_SCREENSAVER)
            {
                mDownloading = PVcFileTransferLibrary.DownloadingScreenSaver;
                mDownloadResult = PVcFileTransferLibrary.ScreenSaverDownloadedSuccessfully;
                mDesPath = "\\ScreenSaver\\";
            }
            else
            {
                mDownloading = PVcFileTransferLibrary.DownloadingFont;
                mDownloadResult = PVcFileTransferLibrary.FontDownloadedSuccessfully;
                mDesPath = "\\VFS\\Fonts\\";
            }
        }


        // create drive when not given transmitting core.
        public IRSLinxTransportDriverFactory TransportDriverFactory
        {
            get
            {
                // A default factory is created on first use unless one was assigned. It is only
                // asked for a driver when FileManager finds none stored.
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

        // create file manager when not given transmitting core.
        public IFileManager FileManager
        {
            get
            {
                if (mFileManager == null || (mFileManagerDriver != null && mFileManagerDriver != mdriver))
                {
                    // The lazily built file manager binds to whichever driver is in mdriver and is
                    // rebuilt when mdriver changes, unless it was assigned through the setter.
                    if (mdriver == null)
                    {
                        // A driver is only created here when neither IsInternalFreeSpace nor
                        // DownloadAndMoveFile has stored one.
                        mdriver = TransportDriverFactory.CreateRSLinxTransportDriver();
                    }
                    mFileManager = new FileManager(mdriver);
                    mFileManagerDriver = mdriver;
                }
                return mFileManager;
            }
            set
            {
                mFileManager = value;
                // Assigning null makes the next get build a new manager on the stored driver.
                mFileManagerDriver = null;
            }
        }


        public bool DownloadAndMoveFile(string sFileType, string downloadfilepath, string downloadfilename, ICIPTransport driver)
        {
            // Only a null driver or empty strings are rejected here; this return leaves the driver
            // open.
            if (driver == null || downloadfilepath == string.Empty || downloadfilename == string.Empty)
            {
                parentWindow.WriteOutput(PVcFileTransferLibrary.Failed, MessageType.Information);
                return false;
            }
            // Storing the driver makes the FileManager property return a manager bound to it,
            // unless one was assigned through the setter.
            mdriver = driver;
            var ixl = new IXL(driver);
            GetOutputMessage(sFileType);
            parentWindow.WriteOutput(mDownloading, MessageType.Information);    // download file
            string strMessage = "";
            IFileManager fm = FileManager;

            uint bufferID = 0;
            // If the mount fails, the code still unmounts using whatever bufferID came back, then
            // closes the driver.
            uint ret = fm.Mount(out bufferID);

            if (ret != CIPGeneralStatusCodes.SUCCESS)
            {
                strMessage = PVcFileTransferLibrary.DownloadFailed;
                ret = fm.UnMount(bufferID);
                parentWindow.WriteOutput(strMessage, MessageType.Information);
                driver.CloseConnection();
                driver.Disconnect();
                return false;
            }

            int count = 0;
            ret = fm.DownloadFile(downloadfilepath + "\\" + downloadfilename, ".\\", delegate(int status)
            {
                count++;
                if (status == CIPGeneralStatusCodes.SUCCESS && count > 1000)
                {
                    parentWindow.WriteOutput(".", MessageType.Information);
                    count = 0;
                }
            });

            if (ret != CIPGeneralStatusCodes.SUCCESS)
            {
                strMessage = PVcFileTransferLibrary.DownloadFailed;
                fm.UnMount(bufferID);
                parentWindow.WriteOutput(strMessage, MessageType.Information);
                driver.CloseConnection();
                driver.Disconnect();
                return false;
            }

            int moveSucceeded = 0;

            // The destination folder comes from GetOutputMessage. For example,
            // DOWNLOAD_SCREENSAVER with "logo.bmp" moves \Temp\logo.bmp to \ScreenSaver\logo.bmp.
            moveSucceeded = fm.Move(@"\Temp\" + downloadfilename, mDesPath + downloadfilename);
            if (moveSucceeded != CIPGeneralStatusCodes.SUCCESS)
            {
                strMessage = PVcFileTransferLibrary.DownloadFailed;
                fm.UnMount(bufferID);
                parentWindow.WriteOutput(strMessage, MessageType.Information);
                driver.CloseConnection();
                driver.Disconnect();
                return false;
            }
            strMessage = mDownloadResult;

            fm.UnMount(bufferID);
            parentWindow.WriteOutput(strMessage, MessageType.Information);    // file downloaded successfully

            // The font reset tip is shown only for an exact match on the font key.
            if (sFileType == DOWNLOAD_FONT)
            {
                parentWindow.WriteOutput("\n", MessageType.Information);
                parentWindow.WriteOutput(PVcFileTransferLibrary.FontResetTipForTerminal, MessageType.Information);
            }

            // The application list is refreshed after the unmount and before the session closes.
            ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_REFRESHAPPLIST);

            // The caller's driver is closed and disconnected on every path past the argument
            // check, including success.
            driver.CloseConnection();
            driver.Disconnect();
            return true;
        }


        public static bool SetDeviceIPAddress(string deviceIPAddress)
        {
            // Any non-empty string is accepted and written without format checks. Only the empty
            // string returns false.
            if (deviceIPAddress != string.Empty)
            {

                // The read-only open only tests whether the key exists, so it can be created
                // before the value is written.
                RegistryKey hk = Registry.CurrentUser.OpenSubKey("SOFTWARE\\AB\\MVR\\ApplicationConfigInfo");
                if (hk == null)
                {
                    Registry.CurrentUser.CreateSubKey("SOFTWARE\\AB\\MVR\\ApplicationConfigInfo");
                }
                // Writes DeviceIPAddress as a string value through the full HKEY_CURRENT_USER
                // path.
                Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\AB\\MVR\\ApplicationConfigInfo", "DeviceIPAddress", deviceIPAddress, RegistryValueKind.String);
                return true;
            }
            else
            {
                return false;
            }
        }

        internal OSFactory MyOSFactory
        {
            // Created on first use. StartUpApplication shows its confirmation through this
            // factory, so a replaced factory changes how that dialog is shown.
            get { return mOSFactory ?? (mOSFactory = new OSFactory()); }
            set { mOSFactory = value; }
        }

        #region Startup Project

        /// <summary>
        /// LoadApplication casts the terminal's AdditionalStatus straight to this type, so member
        /// values must keep matching the numbers it returns. EAppWaitingLoad, EAppWaitingClick and
        /// EAppRuntimeError are also assigned locally.
        /// </summary>
        internal enum StartupAppStatus
        {
            EAppWaitingLoad = 0,
            EAppWaitingClick = 1,
            EAppLoaded = 2,
            EAppPlatOrientClickNoButton = 4,
            EAppNotExist = 5,
            EAppEthernetSerialDisabled = 9,
            EAppInvalidClickNoButton = 11,
            EAppIncompVersions = 13,
            EAppRuntimeError = 16,
            EAppLoadingUnloading = 17

        }

        internal bool StartUpApplication(IXL ixl, string appname)
        {
            if (ixl == null || string.IsNullOrEmpty(appname))
            {
                OutputMessageToWindow(PVcFileTransferLibrary.Failed);
                return false;
            }
            bool isRunning;
            // If the loaded-state query fails, the terminal is reported busy and nothing is
            // started.
            bool bSuccess = CheckTerminalRunningApplication(ixl, out isRunning);
            if (!bSuccess)
            {
                OutputMessageToWindow(PVcFileTransferLibrary.StartupApplicationFailed);
                OutputMessageToWindow(PVcFileTransferLibrary.TerminalBusy);
                return false;
            }

            var ownerWindow = new NativeWindow();
            // The prompt asks to unload and run when an application is running, and to start the
            // downloaded one otherwise.
            string info = isRunning
                ? PVcFileTransferLibrary.UnloadTerminalApplicationAndRun
                : PVcFileTransferLibrary.StartApplicationDownloadedConfirm;

            ownerWindow.AssignHandle(Process.GetCurrentProcess().MainWindowHandle);

            var result = MyOSFactory.MessageBoxShow(ownerWindow, info, SystemInfo.CurrentApplicationName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
            {
                OutputMessageToWindow(PVcFileTransferLibrary.StartupAborted);
                return false;
            }

            // A running application must be unloaded before the load is attempted. If the unload
            // is not confirmed, the method stops.
            if (isRunning)
            {
                parentWindow.WriteOutput(PVcFileTransferLibrary.UnloadApplication, MessageType.Information);
                if (!UnloadRunningApplication(ixl))
                {
                    parentWindow.WriteOutput(PVcFileTransferLibrary.UnloadApplicationFailure, MessageType.Information);
                    parentWindow.WriteOutput(PVcFileTransferLibrary.SystemBusyWarning, MessageType.Information);
                    return false;
                }
                OutputMessageToWindow(PVcFileTransferLibrary.UnloadApplicationOK);
            }

            OutputMessageToWindow(PVcFileTransferLibrary.LoadingApplication);
            var startAppSuccess = LoadApplication(ixl, appname);
            // Only EAppLoaded returns true. EAppWaitingClick here means polling ran out.
            // EAppWaitingLoad, EAppRuntimeError and any undefined cast value fall to the
            // unknown-error message.
            switch (startAppSuccess)
            {
                case StartupAppStatus.EAppWaitingClick:
                    OutputMessageToWindow(PVcFileTransferLibrary.TerminalTimeout);
                    parentWindow.WriteOutput(PVcFileTransferLibrary.SystemBusyWarning, MessageType.Information);
                    break;
                case StartupAppStatus.EAppLoaded:
                    OutputMessageToWindow(PVcFileTransferLibrary.StartupApplicationSuccessfully);
                    return true;
                case StartupAppStatus.EAppPlatOrientClickNoButton:
                    OutputMessageToWindow(PVcFileTransferLibrary.TerminalPlatOritationError);
                    break;
                case StartupAppStatus.EAppNotExist:
                    OutputMessageToWindow(PVcFileTransferLibrary.TerminalAppNotExist);
                    break;
                case StartupAppStatus.EAppEthernetSerialDisabled:
                    OutputMessageToWindow(PVcFileTransferLibrary.TerminalCommError);
                    break;
                case StartupAppStatus.EAppInvalidClickNoButton:
                    OutputMessageToWindow(PVcFileTransferLibrary.TerminalApplnvalidOthers);
                    break;
                case StartupAppStatus.EAppIncompVersions:
                    OutputMessageToWindow(PVcFileTransferLibrary.TerminalInComVersion);
                    break;
                case StartupAppStatus.EAppLoadingUnloading:
                    OutputMessageToWindow(PVcFileTransferLibrary.TerminalAppLoadingUnloading);
                    break;
                default:
                    OutputMessageToWindow(PVcFileTransferLibrary.TerminalUnknownError);
                    break;
            }

            return false;
        }

        private bool CheckTerminalRunningApplication(IXL ixl, out bool isRunning)
        {
            // isRunning is false on every path that returns false.
            isRunning = false;
            if (ixl == null)
                return false;

            ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_CLEARJOB_STATUS);
            var ixlResponse = ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_GETAPPLOADED);
            if (ixlResponse.Status != CIPStatus.Success)
            {
                return false;
            }
            var reader = new CIPStreamReader(ixlResponse.ResponseData);
            uint loadStatus = reader.ReadUInt32();
            // Any nonzero load status counts as running, whichever application it is.
            isRunning = loadStatus != 0;

            return true;
        }

        private bool UnloadRunningApplication(IXL ixl)
        {
            if (ixl == null)
                return false;

            // Job status is cleared once before polling. This is the same unload loop
            // DownloadAppToPVc2 runs inline, returning whether the terminal confirmed.
            ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_CLEARJOB_STATUS);
            bool appUnloaded = false;
            for (int i = 0; i < IXLConstants.MAX_NUMBER_READ_APPSTATUS; i++)
            {
                var ixlResponse = ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_UNLOADAPP);

                if (ixlResponse.ErrorCode == 31 && ixlResponse.AdditionalStatus == 2)
                {
                    appUnloaded = true;
                    break;
                }
                if (
                    (ixlResponse.ErrorCode == 31 && ixlResponse.AdditionalStatus == 3) ||
                    (ixlResponse.Status != CIPStatus.Success && ixlResponse.ErrorCode != 31))
                {
                    break;
                }
                Thread.Sleep(1000);
                parentWindow.WriteOutput(".", MessageType.Information);
            }
            return appUnloaded;
        }

        private StartupAppStatus LoadApplication(IXL ixl, string appname)
        {
            if (ixl == null || string.IsNullOrEmpty(appname))
            {
                return StartupAppStatus.EAppRuntimeError;
            }

            ixl.ExecuteCommand(IXLConstants.IXL_NEXUS_CMD_CLEARJOB_STATUS);

            // If MAX_NUMBER_READ_APPSTATUS were zero, this initial value would be returned and
            // reported as an unknown error.
            StartupAppStatus status = StartupAppStatus.EAppWaitingLoad;
            for (int i = 0; i < IXLConstants.MAX_NUMBER_READ_APPSTATUS; i++)
            {
                var ixlResponse = ixl.StartApp(appname);

                // Error 31 with an additional status of 2 or more ends polling with that value
                // cast to the enum. For example, 2 gives EAppLoaded, 13 gives EAppIncompVersions,
                // and 7 gives an undefined member.
                if (ixlResponse.ErrorCode == 31 && ixlResponse.AdditionalStatus >= 2)
                {
                    status = (StartupAppStatus)ixlResponse.AdditionalStatus;
                    break;
                }
                if (ixlResponse.Status != CIPStatus.Success && ixlResponse.ErrorCode != 31)
                {
                    status = StartupAppStatus.EAppRuntimeError;
                    break;
                }
                // Any other response is treated as still pending. After the last round this value
                // tells the caller that polling timed out.
                status = StartupAppStatus.EAppWaitingClick;
                Thread.Sleep(1000);
                parentWindow.WriteOutput(".", MessageType.Information);
            }
            return status;
        }

        private void OutputMessageToWindow(string str)
        {
            // The newline keeps each message off the dot line written by the polling loops.
            parentWindow.WriteOutput("\n", MessageType.Information);
            parentWindow.WriteOutput(str, MessageType.Information);
        }

        internal bool AutoRunApplicaiton(ICIPTransport driver, IXL ixl, string appname)
        {
            if (driver == null || ixl == null || string.IsNullOrEmpty(appname))
            {
                OutputMessageToWindow(PVcFileTransferLibrary.StartupApplicationFailed);
                OutputMessageToWindow(PVcFileTransferLibrary.TerminalBusy);
                return false;
            }

            // Identity is requested a second time if the first reply is null. Two nulls report
            // failure.
            var identityParams = driver.GetIdentity();
            if (identityParams == null)
            {
                identityParams = driver.GetIdentity();
            }

            if (identityParams == null)
            {
                OutputMessageToWindow(PVcFileTransferLibrary.StartupApplicationFailed);
                OutputMessageToWindow(PVcFileTransferLibrary.TerminalBusy);
                return false;
            }
            // Startup requires revision 5.12 or later. For example, 5.11 is refused, while 5.12
            // and 6.0 proceed to the confirmation prompt.
            if ((identityParams.MajorRevision == 5 && identityParams.MinorRevision >= 12) || (identityParams.MajorRevision > 5))
            {
                return StartUpApplication(ixl, appname);
            }
            else
            {
                OutputMessageToWindow(PVcFileTransferLibrary.TerminalVersionNotSupportStartup);
                return false;
            }
        }

        #endregion

    }
}
