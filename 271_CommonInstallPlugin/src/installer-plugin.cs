using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using IFenlevioSetup;
using Microsoft.Win32;
using CommonInstallPlugin.Resources;

namespace CommonInstallPlugin
{
    public class MsiInterop
    {
        private const string MSI_LIB = "msi";

        /// <summary>
        /// The message type is in the top byte of the messageType value passed to an external UI
        /// handler. The low bytes carry flags.
        /// </summary>
        public const uint MessageTypeMask = 0xFF000000;
        public enum MsiError : uint
        {
            NoError = 0,                  // The action completed successfully.
            /// <summary>
            /// Success is an alias of NoError, so both names compare equal to 0.
            /// </summary>
            Success = 0,                  // The action completed successfully.
            FileNotFound = 2,             // The file cannot be opened.
            AccessDenied = 5,             // Access is denied.
            InvalidHandle = 6,            // The handle is invalid.
            NotEnoughMemory = 8,          // Memory is insufficient to complete this action.
            InvalidData = 13,             // The data is invalid.
            OutOfMemory = 14,             // Not enough memory is available to complete this action.
            InvalidParameter = 87,        // A parameter is invalid.
            OpenFailed = 110,             // The system cannot open the file.
            DiskFull = 112,               // There is not enough disk space to complete the operation.
            CallNotImplemented = 120,     // The function is not supported on this platform.
            BadPathName = 161,            // The specified path is invalid.
            
            NoData = 232,

            MoreData = 234,               // This message is returned by the Win32 function when the buffer is too small to contain the requested data.
            NoMoreItems = 259,            // No more data is available.
            Directory = 267,              // The specified path is invalid.
            FileInvalid = 1006,           // The volume for a file has been externally altered such that the opened file is no longer valid.
            AppHelpBlock = 1259,          // The app that you are trying to run has been blocked by Group Policy. Contact your system administrator for more information.
            
            
            
            InstallServiceFailure = 1601, // The Windows Installer service could not be accessed. Contact your support personnel to verify that the Windows Installer service is properly registered.
            InstallUserExit = 1602,       // The user cancels installation.
            InstallFailure = 1603,        // Fatal error during installation.
            InstallSuspend = 1604,        // Installation suspended, incomplete.
            UnknownProduct = 1605,        // This action is only valid for products that are currently installed.
            UnknownFeature = 1606,        // The feature identifier is not registered.
            UnknownComponent = 1607,      // The component identifier is not registered.
            UnknownProperty = 1608,       // This is an unknown property.
            InvalidHandleState = 1609,    // The handle is in an invalid state.
            BadConfiguration = 1610,      // The configuration data for this product is corrupt. Contact your support personnel.
            IndexAbsent = 1611,           // The component qualifier not present.
            InstallSourceAbsent = 1612,   // The installation source for this product is not available. Verify that the source exists and that you can access it.
            InstallPackageVersion = 1613, // This installation package cannot be installed by the Windows Installer service. You must install a Windows service pack that contains a newer version of the Windows Installer service.
            ProductUninstalled = 1614,    // The product is uninstalled.
            BadQuerySyntax = 1615,        // The SQL query syntax is invalid or unsupported.
            InvalidField = 1616,          // The record field does not exist.

            InstallAlreadyRunning = 1618, // Another installation is already in progress. Complete that installation before proceeding with this install.
            InstallPackageOpenFailed = 1619, // This installation package could not be opened. Verify that the package exists and that you can access it, or contact the application vendor to verify that this is a valid Windows Installer package.
            InstallPackageInvalid = 1620, // This installation package could not be opened. Contact the application vendor to verify that this is a valid Windows Installer package.
            InstallUIFailure = 1621,      // There was an error starting the Windows Installer service user interface. Contact your support personnel.
            InstallLogFailure = 1622,     // Error opening installation log file. Verify that the specified log file location exists and that you can write to it.
            InstallLanguageUnsupported = 1623, // This language of this installation package is not supported by your system.
            InstallTransformFailure = 1624, // Error applying transforms. Verify that the specified transform paths are valid.
            InstallPackageRejected = 1625, // This installation is forbidden by system policy. Contact your system administrator.
            FunctionNotCalled = 1626,     // Function could not be executed.
            FunctionFailed = 1627,        // Function failed during execution.
            InvalidTable = 1628,          // Invalid or unknown table specified.
            DatatypeMismatch = 1629,      // Data supplied is of wrong type.
            UnsupportedType = 1630,       // Data of this type is not supported.
            CreateFailed = 1631,          // The Windows Installer service failed to start. Contact your support personnel.
            InstallTempUnwritable = 1632, // The Temp folder is on a drive that is full or is inaccessible. Free up space on the drive or verify that you have write permission on the Temp folder.
            InstallPlatformUnsupported = 1633, // This installation package is not supported by this processor type. Contact your product vendor.
            InstallNotUsed = 1634,        // Component is not used on this machine.
            PatchPackageOpenFailed = 1635, // This patch package could not be opened. Verify that the patch package exists and that you can access it, or contact the application vendor to verify that this is a valid Windows Installer patch package.
            PatchPackageInvalid = 1636,   // This patch package could not be opened. Contact the application vendor to verify that this is a valid Windows Installer patch package.
            PatchPackageUnsupported = 1637, // This patch package cannot be processed by the Windows Installer service. You must install a Windows service pack that contains a newer version of the Windows Installer service.
            ProductVersion = 1638,        // Another version of this product is already installed. Installation of this version cannot continue. To configure or remove the existing version of this product, use Add/Remove Programs on the Control Panel.
            InvalidCommandLine = 1639,    // Invalid command line argument. Consult the Windows Installer SDK for detailed command line help.
            InstallRemoteDisallowed = 1640, // Installation from a Terminal Server client session not permitted for current user.
            SuccessRebootInitiated = 1641, // The installer has initiated a restart. This message is indicative of a success.
            PatchTargetNotFound = 1642,   // The installer cannot install the upgrade patch because the program being upgraded may be missing or the upgrade patch updates a different version of the program. Verify that the program to be upgraded exists on your computer and that you have the correct upgrade patch.
            InstallTransformRejected = 1643, // The patch package is not permitted by system policy.
            InstallRemoteProhibited = 1644, // The client-side install is disabled or an unsupported SKU such as Starter is in use. Client-side install is only supported for Windows Desktop SKUs.
            InvalidDataType = 1804,       // Invalid datatype for object table or column.
            BadUserName = 2202,           // The user name is invalid.

            SucessRebootRequired = 3010,  // A restart is required to complete the install. This message is indicative of a success. This does not include installs where the ForceReboot action is run.

            /// <summary>
            /// This is an HRESULT stored as uint, so it can sit in the same enum as the Win32
            /// codes.
            /// </summary>
            E_Fail = 0x80004005,
        }

        //
        // Installation states
        //
        public enum MsiInstallState : int
        {
            NotUsed = -7,  // Component disabled
            BadConfig = -6,  // Configuration data corrupt
            Incomplete = -5,  // Installation suspended or in progress
            SourceAbsent = -4,  // Run from source, source is unavailable
            MoreData = -3,  // Return buffer overflow
            InvalidArg = -2,  // Invalid function argument
            Unknown = -1,  // Unrecognized product or feature
            Broken = 0,  // Broken
            Advertised = 1,  // Advertised feature
            /// <summary>
            /// Removed and Advertised share the value 1. Which one is meant depends on whether an
            /// install state or an action state is being read.
            /// </summary>
            Removed = 1,  // Component being removed (action state, not settable)
            Absent = 2,  // Uninstalled (or action state absent but clients remain)
            Local = 3,  // Installed on local drive
            Source = 4,  // Run from source, CD or net
            Default = 5,  // Use default, local or source
        }

        //
        // Installation levels
        //
        public enum MsiInstallLevel : int
        {
            Default = 0,   // Product default
            Minimum = 1,   // Minimum installation
            Maximum = 65535 // Maximum installation
        }

        //
        // internal UI levels
        //
        public enum MsiInstallUILevel : uint
        {
            NoChange = 0,   // UI level is unchanged
            Default = 1,   // default UI is used
            None = 2,   // completely silent installation
            Basic = 3,   // simple progress and error handling
            Reduced = 4,   // authored UI, wizard dialogs suppressed
            Full = 5,   // authored UI with wizards, progress, errors
            /// <summary>
            /// These values are flags to OR with one of the base levels 0 to 5. For example, Basic
            /// | ProgressOnly = 3 | 64 = 67.
            /// </summary>
            EndDialog = 128, // display success/failure dialog at end of install
            ProgressOnly = 64,  // display only progress dialog
            HideCancel = 32,  // do not display the cancel button in basic UI
            SourceResOnly = 256 // display only the localized strings for the Source from the Property table.
        }

        //Installer Message Types
        public enum MsiInstallMessage : long
        {
            FatalExit = 0x00000000L,
            Error = 0x01000000L,
            Warning = 0x02000000L,
            User = 0x03000000L,
            Info = 0x04000000L,
            FilesInUse = 0x05000000L,
            ResolveSource = 0x06000000L,
            OutOfDiskSpace = 0x07000000L,
            ActionStart = 0x08000000L,
            ActionData = 0x09000000L,
            Progress = 0x0A000000L,
            CommonData = 0x0B000000L,
            Initialize = 0x0C000000L,
            Terminate = 0x0D000000L,
            ShowDialog = 0x0E000000L
        }

        //
        // Logging
        // 
        public enum MsiInstallLogMode : uint
        {
            None = 0,
            /// <summary>
            /// Each log bit is 1 shifted by the message type's top byte. For example, Error
            /// 0x01000000 &gt;&gt; 24 = 1 gives 1 &lt;&lt; 1 = 2, and Warning gives 4.
            /// </summary>
            FatalExit = 1 << ((int)MsiInstallMessage.FatalExit >> 24),
            Error = 1 << ((int)MsiInstallMessage.Error >> 24),
            Warning = 1 << ((int)MsiInstallMessage.Warning >> 24),
            User = 1 << ((int)MsiInstallMessage.User >> 24),
            Info = 1 << ((int)MsiInstallMessage.Info >> 24),
            ResolveSource = 1 << ((int)MsiInstallMessage.ResolveSource >> 24),
            OutOfDiskSpace = 1 << ((int)MsiInstallMessage.OutOfDiskSpace >> 24),
            ActionStart = 1 << ((int)MsiInstallMessage.ActionStart >> 24),
            ActionData = 1 << ((int)MsiInstallMessage.ActionData >> 24),
            CommonData = 1 << ((int)MsiInstallMessage.CommonData >> 24),
            /// <summary>
            /// PropertyDump = 1024 is 1 &lt;&lt; 10, the bit that CommonData's type 0x0B would not
            /// take, and it is set directly.
            /// </summary>
            PropertyDump = 1024, // log view property dump (rare)
            /// <summary>
            /// Verbose has the same bit as Initialize (1 &lt;&lt; 12 = 4096), and ExtraDebug the
            /// same as Terminate (1 &lt;&lt; 13 = 8192).
            /// </summary>
            Verbose = 1 << ((int)MsiInstallMessage.Initialize >> 24),
            ExtraDebug = 1 << ((int)MsiInstallMessage.Terminate >> 24),
            Progress = 1 << ((int)MsiInstallMessage.Progress >> 24),
            Initialize = 1 << ((int)MsiInstallMessage.Initialize >> 24),
            Terminate = 1 << ((int)MsiInstallMessage.Terminate >> 24),
            ShowDialog = 1 << ((int)MsiInstallMessage.ShowDialog >> 24),
            ExternalUI = (FatalExit | Error | Warning | User | Info | ResolveSource
                      | OutOfDiskSpace | ActionStart | ActionData | CommonData
                      | Progress | Initialize | Terminate | ShowDialog),
            MsiLogMode = (FatalExit | Error | Warning | User | Info | ResolveSource
                      | OutOfDiskSpace | ActionStart | ActionData | CommonData
                      | PropertyDump | Verbose)
        }


        // Define input and out parameter types
        public delegate int MsiInstallUIHandler(IntPtr context, uint messageType,
                                                [MarshalAs(UnmanagedType.LPTStr)] String message);

        //
        // logging modes for MsiEnableLog
        //
        public enum MsiLogAttribute : int
        {
            Append = 1 << 0,
            FlushEachLine = 1 << 1,
        }

        //
        // Database persist modes supplied to MsiOpenDatabase
        //
        public enum MsiDbPersistMode
        {
            ReadOnly = 0,
            Transact = 1,
            Direct = 2,
            Create = 3,
            CreateDirect = 4,
            PatchFile = 16
        }

        //
        // Api functions; the ones that the plug-in calls go to the Windows Installer stand-in
        // (stubs/MsiStandIn).
        //
        [DllImport(MSI_LIB, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern MsiError MsiConfigureProductEx(
            String product,
            MsiInstallLevel level,
            MsiInstallState installState,
            String commandLine);

        // Installs or configures a product.
        [DllImport(MSI_LIB, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern MsiError MsiInstallProduct(String product, String commandLine);

        /// <summary>
        /// This returns the previously installed handler. The delegate passed in must stay
        /// referenced for as long as it is installed, or the garbage collector may collect it while
        /// native code still calls it.
        /// </summary>
        [DllImport(MSI_LIB, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern MsiInstallUIHandler MsiSetExternalUI(MsiInstallUIHandler handler, MsiInstallLogMode filter, IntPtr context);

        /// <summary>
        /// The parent window is passed by reference and the previous UI level is returned.
        /// </summary>
        [DllImport(MSI_LIB, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern MsiInstallUILevel MsiSetInternalUI(MsiInstallUILevel level, ref IntPtr parentWindow);
        
        [DllImport(MSI_LIB, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern MsiError MsiEnableLog(MsiInstallLogMode logMode, String logFile, MsiLogAttribute logAttributes);

        /// <summary>
        /// The `product` buffer must hold at least 39 characters. The result is NoMoreItems once
        /// `index` passes the last related product.
        /// </summary>
        public static MsiError MsiEnumRelatedProducts(String upgradeCode, uint reserved, uint index, StringBuilder product)
            => (MsiError)MsiStandIn.Msi.MsiEnumRelatedProducts(upgradeCode, reserved, index, product);

        /// <summary>
        /// `valueSize` holds the buffer length in characters on the way in and the string length on
        /// the way out. MoreData means the buffer was too small.
        /// </summary>
        public static MsiError MsiGetProductInfo(String productcode, String property, StringBuilder value, ref uint valueSize)
            => (MsiError)MsiStandIn.Msi.MsiGetProductInfo(productcode, property, value, ref valueSize);

        [DllImport(MSI_LIB, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Auto)]
        public static extern MsiError MsiOpenProduct(String product, out IntPtr handle);

        public static MsiError MsiOpenDatabase(String path, MsiDbPersistMode persist, out IntPtr handle)
            => (MsiError)MsiStandIn.Msi.MsiOpenDatabase(path, (int)persist, out handle);

        public static MsiError MsiDatabaseOpenView(IntPtr database, String query, out IntPtr view)
            => (MsiError)MsiStandIn.Msi.MsiDatabaseOpenView(database, query, out view);

        public static MsiError MsiViewExecute(IntPtr view, IntPtr record)
            => (MsiError)MsiStandIn.Msi.MsiViewExecute(view, record);

        public static MsiError MsiViewClose(IntPtr view)
            => (MsiError)MsiStandIn.Msi.MsiViewClose(view);

        public static MsiError MsiCloseHandle(IntPtr handle)
            => (MsiError)MsiStandIn.Msi.MsiCloseHandle(handle);

        public static MsiError MsiDatabaseCommit(IntPtr database)
            => (MsiError)MsiStandIn.Msi.MsiDatabaseCommit(database);
    }

    public class Plugin
    {
        public static IFenlevioSetupStage PluginStage;
        public static IFenlevioSetupCallback PluginCallback;
        public static IFenlevioSetupProduct PluginProduct;

        /// <summary>
        /// Only an installed product whose VersionString equals this text exactly has its launch
        /// conditions removed.
        /// </summary>
        public const string MLConverterProductVersion = "3.00.00";
        public const string MLConverterProductName = "CCW MicroLogix to Micro800 Conversion Tool";

        /// <summary>
        /// The classic Windows path limit, used as the buffer size for the cached package path.
        /// </summary>
        public const int MAX_PATH = 260;

        public bool PerformFenlevioSetupAction(IFenlevioSetupStage pStage, IFenlevioSetupCallback pCallback, IFenlevioSetupProduct pProduct)
        {
	        PluginStage = pStage;
            PluginCallback = pCallback;
            PluginProduct = pProduct;
	        bool bRet = true;

            InstallUIMode installMode = pCallback.GetInstallUIMode();
	
	        // Add the actions via stages
	        if( pStage.IsStage_Initialize() )
	        {
                WriteToLog("Initialize stage starts.");
                // Launch conditions are stripped from the 3.00.00 package first. The check for
                // older 1.00 to 2.01 copies, which only warns, runs after it.
                RemoveMLConverterCondition();
                RemoveOldMLConverter();
                WriteToLog("Initialize stage ends.");
	        }

            if (pStage.IsStage_ProductSelectedForInstallChanged() )
	        {
                WriteToLog("ProductSelectedForInstallChanged stage starts.");

                WriteToLog("ProductSelectedForInstallChanged stage ends.");
	        }

            if( pStage.IsStage_PreConfigureFeatures() )
	        {
                WriteToLog("PreInstall stage starts.");
                
                WriteToLog("PreInstall stage ends.");
	        }

            if (pStage.IsStage_PreInstall())
	        {
                WriteToLog("PreInstall stage starts.");
                
                WriteToLog("PreInstall stage ends.");
	        }

            if( pStage.IsStage_PostInstall() )
	        {
                WriteToLog("PostInstall stage starts.");
                WriteToLog("PostInstall stage ends.");
	        }
	
	        return bRet;
        }

        protected void RemoveOldMLConverter()
        {
            string[] uninstallRegKeys = {
                                       "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\MicroLogix to Micro800 Conversion Tool 2.01",
                                       "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\MicroLogix to Micro800 Conversion Tool 2.00",
                                       "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\MicroLogix to Micro800 Conversion Tool 1.00" 
                                       };
            RegistryHive eRegistryHive = RegistryHive.LocalMachine;
            RegistryKey baseKey = null;
            // The 32-bit registry view is used, so on 64-bit Windows these uninstall keys are read
            // from the WOW6432Node side of HKLM.
            RegistryView _viewMode = RegistryView.Registry32;
            baseKey = RegistryKey.OpenBaseKey(eRegistryHive, _viewMode);
            if (baseKey == null)
            {
                WriteToLog("Cannot Open HKLM");
                return;

            }
            for (int i = 0; i < uninstallRegKeys.Length; i++)
            {
                string uninstallRegKey = uninstallRegKeys[i];
                WriteToLog(uninstallRegKey);
                // The key is opened read-only. A missing key is logged and the next version is
                // tried.
                RegistryKey regKey = baseKey.OpenSubKey(uninstallRegKey);
                if(regKey == null)
                {
                    WriteToLog("Cannot find MLConverter Uninstall registry key: ", uninstallRegKey);
                    continue;
                }
                // A key that exists but has no UninstallString, or an empty one, is skipped
                // without a message.
                var strUninstallPath = (string)regKey.GetValue("UninstallString");
                if (string.IsNullOrEmpty(strUninstallPath))
                {
                    continue;
                }
                WriteToLog("find MLConverter Uninstall registry key: ", uninstallRegKey);
                WriteToLog("find MLConverter Uninstall string: ", strUninstallPath);
                var installMode = PluginCallback.GetInstallUIMode();
                // The warning is shown once for every older version found, so two installed
                // versions give two messages.
                string msg = string.Format(Resources.Resources.IDS_EARLIER_CONVERTER);
                // With UI_Hide the message goes to an exception page. In every other mode it is
                // written to the console.
                if (installMode == InstallUIMode.UI_Hide)
                {
                    PluginCallback.ShowExceptionPage("Connected Components Workbench", msg, false, "", "", false);
                }
                else
                {
                    PluginProduct.OutputStringToConsole(msg, true);
                }
            }
        }

        protected void RemoveMLConverterCondition()
        {
            bool doContinue = true;
            uint index = 0;
            try
            {
                while (doContinue)
                {
                    // Holds one product code: a braced GUID is 38 characters, plus the terminating
                    // null, so 39.
                    StringBuilder relatedProduct = new StringBuilder(39);
                    // The upgrade code is fixed. Each call returns the product code at position
                    // `index` among the products that share it.
                    MsiInterop.MsiError err = MsiInterop.MsiEnumRelatedProducts("{2AB35ACF-6453-4089-8C71-51E3D6FA0E21}", 0,
                                                                           index, relatedProduct);
                    // NoMoreItems is the only way the loop ends normally. Every other exit is a
                    // `return` or an exception.
                    if (err == MsiInterop.MsiError.NoMoreItems)
                    {
                        doContinue = false;
                        continue;
                    }
                    else if (err != MsiInterop.MsiError.NoError)
                    {
                        // Any error other than NoMoreItems skips this index and moves to the next,
                        // so one bad entry does not end the scan.
                        index++;
                        continue;
                    }
                    //Check Version
                    var sbProductName = new StringBuilder(256);
                    var sbProductVersion = new StringBuilder(256);
                    // `size` is in and out, counted in characters. It is reset before each
                    // MsiGetProductInfo call because each call overwrites it with the length it
                    // returned.
                    uint size = 100;
                    err = MsiInterop.MsiGetProductInfo(relatedProduct.ToString(), "ProductName", sbProductName, ref size);
                    if (err != MsiInterop.MsiError.NoError)
                    {
                        WriteToLog("Check for product on box: failed to get product name for ", relatedProduct.ToString());
                        // Failing to read the name of any one related product ends the whole scan.
                        // Products at later indexes are not examined.
                        return;
                    }
                    size = 128;
                    err = MsiInterop.MsiGetProductInfo(relatedProduct.ToString(), "VersionString", sbProductVersion, ref size );
                    if (err != MsiInterop.MsiError.NoError)
                    {
                        WriteToLog("Check for product on box: failed to get product version for ", relatedProduct.ToString());
                        return;
                    }
                    // The version must match "3.00.00" exactly, by ordinal comparison, so "3.0.0"
                    // or "3.00.01" do not qualify. The name only has to contain the tool name.
                    if (sbProductVersion.ToString().CompareTo(MLConverterProductVersion) == 0
                        && sbProductName.ToString().Contains(MLConverterProductName))
                    {
                        //Check installed product is need to be uninstalled.
                        size = MAX_PATH;
                        var sbLocalPackage = new StringBuilder(MAX_PATH);
                        // LocalPackage is the installer's cached copy of the installed package.
                        // Later maintenance and uninstall read that copy, so this edit changes how
                        // the installed product is removed.
                        err = MsiInterop.MsiGetProductInfo(relatedProduct.ToString(), "LocalPackage", sbLocalPackage, ref size);
                        if (err != MsiInterop.MsiError.NoError)
                        {
                            WriteToLog("Get package of product failed:  ", relatedProduct.ToString());
                            return;
                        }
                        IntPtr db = IntPtr.Zero;
                        // In Transact mode, changes reach the file only when MsiDatabaseCommit is
                        // called.
                        err = MsiInterop.MsiOpenDatabase(sbLocalPackage.ToString(),
                                               MsiInterop.MsiDbPersistMode.Transact, out db);
                        if (err != MsiInterop.MsiError.NoError)
                        {
                            WriteToLog("Open database failed:  ", sbLocalPackage);
                            return;
                        }
                        // This deletes every row of LaunchCondition, so no launch condition is
                        // evaluated when the cached package is used to uninstall.
                        string sql = "DELETE FROM LaunchCondition";
                        IntPtr view = IntPtr.Zero;
                        err = MsiInterop.MsiDatabaseOpenView(db, sql, out view);
                        if (err != MsiInterop.MsiError.NoError)
                        {
                            // Each failure path releases the handles it has opened so far before
                            // returning. The database handle is committed and then closed.
                            MsiInterop.MsiDatabaseCommit(db);
                            MsiInterop.MsiCloseHandle(db);
                            WriteToLog("Open View failed:  ", sbLocalPackage);
                            return;
                        }
                        err = MsiInterop.MsiViewExecute(view, IntPtr.Zero);
                        if (err != MsiInterop.MsiError.NoError)
                        {
                            // The view is closed and its handle released before the database is
                            // committed and closed. The view belongs to that database.
                            MsiInterop.MsiViewClose(view);
                            MsiInterop.MsiCloseHandle(view);
                            MsiInterop.MsiDatabaseCommit(db);
                            MsiInterop.MsiCloseHandle(db);
                            WriteToLog("Execute MSI SQL failed:  ", sbLocalPackage);
                            return;
                        }
                        // Success path: close the view, release it, commit the delete to the
                        // cached package, then close the database.
                        MsiInterop.MsiViewClose(view);
                        MsiInterop.MsiCloseHandle(view);
                        MsiInterop.MsiDatabaseCommit(db);
                        MsiInterop.MsiCloseHandle(db);
                    }
                    // The index advances by exactly one per item. MsiEnumRelatedProducts expects
                    // successive indexes starting at 0.
                    index++;
                }
            }
            catch(Exception ex)
            {
                WriteToLog("Exception happened when trying to remove action of old MSI:  ", ex.Message);
            }
            
        }

        /// <summary>
        /// This overload is chosen only for calls with two or more arguments, or a non-string
        /// single argument. Each argument is appended with its ToString and no separator. It does
        /// nothing when PluginCallback is null.
        /// </summary>
        private void WriteToLog(params object[] obj)
        {
            if (PluginCallback != null)
            {
                var sb = new StringBuilder("[CCWRMUninstallerPlugin]:\t");
                foreach (var o in obj)
                {
                    sb.Append(o);
                }
                PluginCallback.WriteToLog(sb.ToString());
            }
        }

        /// <summary>
        /// A call with a single string argument binds to this overload rather than the params one,
        /// so those lines get this prefix instead.
        /// </summary>
        static void WriteToLog(string message)
        {
            PluginCallback.WriteToLog("[MLConverterUninstallPlugin]:\t" + message);
        }
    }
}
