using System;
using System.Text;
using System.Runtime.InteropServices;

namespace CommonInstallPlugin
{
	/// <summary>
	/// Thin P/Invoke layer over the Windows Installer library; the enums mirror native values, so a
	/// member's number must match what msi.dll expects or returns, not its name.
	/// </summary>
	public class MsiInterop
	{
		/// <summary>
		/// Installation level values for MsiConfigureProductEx.
		/// </summary>
		public enum MsiInstallLevel
		{
			Default = 0,          // use default install level
			Minimum = 1,          // use lowest install level
			Maximum = 0x0000FFFF, // use highest install level
		}


		/// <summary>
		/// Error codes returned by windows installer methods.
		/// </summary>
		public enum MsiError : uint
		{
			/// <summary>
			/// NoError and Success share 0, so converting a returned value to a name may show
			/// either one; compare against the value.
			/// </summary>
			NoError = 0,
			Success = 0,
			FileNotFound = 2,
			AccessDenied = 5,
			InvalidHandle = 6,
			NotEnoughMemory = 8,
			InvalidData = 13,
			OutOfMemory = 14,
			InvalidParameter = 0x57, 
			OpenFailed = 110,
			DiskFull = 112,
			CallNotImplemented = 120,
			BadPathName = 161,
			NoData = 232,
			/// <summary>
			/// MoreData from a buffer-filling call means the buffer was too small; with
			/// MsiGetProductInfo the size argument then holds the length needed.
			/// </summary>
			MoreData = 234,
			NoMoreItems = 259,
			Directory = 267,
			FileInvalid = 1006,

			// http://msdn.microsoft.com/library/en-us/msi/setup/appcompatflags.asp
			AppHelpBlock = 1259,  // compatibility inidcated, possible app compat problem

			// install failure
			// (http://msdn.microsoft.com/library/en-us/msi/setup/windows_installer_error_messages.asp)
			InstallServiceFailure = 1601,
			InstallUserExit = 1602,
			InstallFailure = 1603,
			InstallSuspend = 1604,
			UnknownProduct = 1605,
			UnknownFeature = 1606,
			UnknownComponent = 1607,
			UnknownProperty = 1608,
			InvalidHandleState = 1609,
			BadConfiguration = 1610,
			IndexAbsent = 1611,
			InstallSourceAbsent = 1612,
			InstallPackageVersion = 1613,
			ProductUninstalled = 1614,
			BadQuerySyntax = 1615,
			InvalidField = 1616,
			InstallAlreadyRunning = 1618,
			InstallPackageOpenFailed = 1619,
			InstallPackageInvalid = 1620,
			InstallUIFailure = 1621,
			InstallLogFailure = 1622,
			InstallLanguageUnsupported = 1623,
			InstallTransformFailure = 1624,
			InstallPackageRejected = 1625,
			FunctionNotCalled = 1626,
			FunctionFailed = 1627, 
			InvalidTable = 1628, 
			DatatypeMismatch = 1629, 
			UnsupportedType = 1630, 
			CreateFailed = 1631, 
			InstallTempUnwritable = 1632,
			InstallPlatformUnsupported = 1633, 
			InstallNotUsed = 1634,
			PatchPackageOpenFailed = 1635,
			PatchPackageInvalid = 1636,
			PatchPackageUnsupported = 1637,
			ProductVersion = 1638,
			InvalidCommandLine = 1639,
			InstallRemoteDisallowed = 1640,
			/// <summary>
			/// Both reboot codes are outcomes where the operation completed, so a caller should not
			/// count them as a plain failure.
			/// </summary>
			SuccessRebootInitiated = 1641,
			PatchTargetNotFound = 1642,
			InstallTransformRejected = 1643,
			InstallRemoteProhibited = 1644,
			InvalidDataType = 1804,
			BadUserName = 2202,
			SucessRebootRequired = 3010,
			/// <summary>
			/// Cast through unchecked because the HRESULT value sets the top bit of a uint;
			/// 0x80004005 is 2147500037 as an unsigned value.
			/// </summary>
			E_Fail = unchecked((uint)0x80004005) // Generic failure
		}


		/// <summary>
		/// Enum values to define the level of messages that windows installer
		/// sends to the external or internal UI.
		/// </summary>
		public enum MsiInstallLogMode : uint
		{
			None = 0,             // no logging
			/// <summary>
			/// These are bit flags and can be OR'ed into one filter; the values skip bit 5.
			/// </summary>
			FatalExit = (1 << 0), // out of memory or fatal exit
			Error = (1 << 1),     // error message
			Warning = (1 << 2),   // warning message
			User = (1 << 3),      // user request message
			Info = (1 << 4),      // informational message
			ResolveSource = (1 << 6),   //resolve source message
			OutOfDiskSpace = (1 << 7),  //out of disk space message
			ActionStart = (1 << 8),     //action start message
			ActionData = (1 << 9),      //action data message
			CommonData = (1 << 11),     //data used by all messages
			/// <summary>
			/// PropertyDump and Progress share bit 10, Verbose and Initialize share bit 12, and
			/// ExtraDebug and Terminate share bit 13, so each pair sets the same flag.
			/// </summary>
			PropertyDump = (1 << 10),   //property dump
			Verbose = (1 << 12),    // verbose progressbar output
			ExtraDebug = (1 << 13), // extra debugging information
			Progress = (1 << 10),   // progress: start, step, etc.
			Initialize = (1 << 12), // init info -- actions, etc.
			Terminate = (1 << 13),  // term info
			ShowDialog = (1 << 14), // display a dialog box
			/// <summary>
			/// A filter for MsiSetExternalUI that covers every message kind the handler is meant to
			/// receive.
			/// </summary>
			ExternalUI = FatalExit | Error | Warning | User | Info | ResolveSource | OutOfDiskSpace | ActionStart | ActionData | CommonData | Progress | Initialize | Terminate | ShowDialog,
			/// <summary>
			/// The same set as ExternalUI minus Terminate and ShowDialog.
			/// </summary>
			MsiLogMode = FatalExit | Error | Warning | User | Info | ResolveSource | OutOfDiskSpace | ActionStart | ActionData | CommonData | Progress | Initialize
		}

		/// <summary>
		/// Values to define the kind of messages that windows installer
		/// sends to the external or internal UI.
		/// </summary>
		public enum MsiInstallMessage : long
		{
			/// <summary>
			/// These kinds live in the high byte of the message type; mask the handler's
			/// messageType with MessageTypeMask before comparing, because the low bits carry extra
			/// data.
			/// </summary>
			FatalExit               = 0x00000000L,   // premature termination, possibly fatal out of memory
			Error                   = 0x01000000L,   // formatted error message, user ignore, retry, etc.
			Warning                 = 0x02000000L,   // formatted warning message, user ignore or retry
			User                    = 0x03000000L,   // user request message, sent to standard handler
			Info                    = 0x04000000L,   // informative message, sent to standard handler
			FilesInUse              = 0x05000000L,   // list of files in use that need to be replaced
			ResolveSource           = 0x06000000L,   // request to determine a valid source location
			OutOfDiskSpace          = 0x07000000L,   // insufficient disk space, message contains details
			ActionStart             = 0x08000000L,   // action start, message contains description and template
			ActionData              = 0x09000000L,   // action data, message contains template and data records
			Progress                = 0x0A000000L,   // progress gauge info, contains integers which specify progress type
			CommonData              = 0x0B000000L,   // sent prior to UI initialization, no user output 
			Initialize              = 0x0C000000L,   // sent prior to UI initialization, no user output
			Terminate               = 0x0D000000L,   // sent after UI termination, no user output
			ShowDialog              = 0x0E000000L    // sent prior to display or authored dialog or wizard
		}


        /// <summary>
        /// The user interface handler
        /// http://msdn.microsoft.com/library/en-us/msi/setup/msiinstalluihandler.asp
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="messageType">The message</param>
        /// <param name="message">Message string being logged</param>
        /// <returns>non zero to cancel installation</returns>
        public delegate int MsiInstallUIHandler(
			IntPtr context,
			uint messageType,
			[MarshalAs(UnmanagedType.LPTStr)] string message);


		/// <summary>
		/// Installation states for products and components.
		/// </summary>
		public enum MsiInstallState
		{
			/// <summary>
			/// Negative values are error or status results rather than states that can be
			/// requested.
			/// </summary>
			NotUsed = -7,  // component disabled
			BadConfig = -6,  // configuration data corrupt
			Incomplete = -5,  // installation suspended or in progress
			SourceAbsent = -4,  // run from source, source is unavailable
			MoreData = -3,  // return buffer overflow
			InvalidArg = -2,  // invalid function argument
			Unknown = -1,  // unrecognized product or feature
			Broken = 0,  // broken
			Advertised = 1,  // advertised feature
			/// <summary>
			/// Advertised and Removed share the value 1, so the meaning depends on whether an
			/// installed state or an action state is being read.
			/// </summary>
			Removed = 1,  // component being removed (action state, Not settable)
			Absent = 2,  // uninstalled (or action state absent but clients remain)
			Local = 3,  // installed on local drive
			Source = 4,  // run from source, CD or network
			Default = 5,  // use default, local or source
		}


		/// <summary>
		/// Defines the display levels for the internal UI.
		/// </summary>
		public enum MsiInstallUILevel : uint
		{
			NoChange    = 0,    // UI level is unchanged
			Default     = 1,    // default UI is used
			None        = 2,    // completely silent installation
			Basic       = 3,    // simple progress and error handling
			Reduced     = 4,    // authored UI, wizard dialogs suppressed
			Full        = 5,    // authored UI with wizards, progress, errors
			/// <summary>
			/// The values from 0x20 upward are modifier flags meant to be OR'ed onto one of the
			/// base levels 0 to 5.
			/// </summary>
			EndDialog   = 0x80, // Show dialog at the end of installation
			ProgressOnly = 0x40,  // show progress only 
			HideCancel  = 0x20, // don't show Cancel button 
			SourceResOnly = 0x100, // Show source resolution dialog only
		}


		/// <summary>
		/// Controls the behavior of the log file.
		/// </summary>
		public enum MsiLogAttribute : int
		{
			Append = 1,
			FlushEachLine = 2
		}


		/// <summary>
		/// Access modes for database opening.
		/// </summary>
		public enum MsiDbPersistMode : int
		{
			ReadOnly = 0,// open database read-only
			Transact = 1,// open database read/write, will save changes
			Direct = 2,// open database read/write, in direct mode
			Create = 3,// create new database, transact mode read/write
			CreateDirect = 4,// create new database, direct mode read/write
			PatchFile = 16// open patch for printing
		}


		//---------------------------------------------------------------------
		// Some constants
		//---------------------------------------------------------------------		
		private const string MSI_LIB = "msi";
		/// <summary>
		/// Keeps the high byte of a UI handler's messageType, which holds an MsiInstallMessage
		/// kind; for example 0x0B000042 becomes 0x0B000000, CommonData.
		/// </summary>
		public const uint MessageTypeMask = 0xff000000;


		//---------------------------------------------------------------------
		// Some P/Invoke methods. 
		//---------------------------------------------------------------------
		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiError MsiConfigureProductEx(
			string product,
			MsiInstallLevel level, 
			MsiInstallState installState, 
			string commandLine);


		/// <summary>
		/// CharSet.Auto picks the wide entry points on current Windows, so strings go across as
		/// UTF-16.
		/// </summary>
		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiError MsiInstallProduct(
			string product,
			string commandLine);


		/// <summary>
		/// Returns the handler that was installed before; the delegate passed in must stay
		/// referenced while the installer can call it, or the collector may free it.
		/// </summary>
		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiInstallUIHandler MsiSetExternalUI(MsiInstallUIHandler handler,
			MsiInstallLogMode filter,
			IntPtr context);

		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiInstallUILevel MsiSetInternalUI(
			MsiInstallUILevel level,
			ref IntPtr parentWindow);


		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiError MsiEnableLog(
			MsiInstallLogMode logMode, 
			string logFile, 
			MsiLogAttribute logAttributes);



		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiError MsiEnumRelatedProducts(
			string upgradeCode,
			uint reserved,
			uint index,
			StringBuilder product);


		/// <summary>
		/// valueSize is in characters, in and out; set it to the StringBuilder capacity before the
		/// call and read the length from it afterwards.
		/// </summary>
		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiError MsiGetProductInfo(
			string productcode,
			string property,
			StringBuilder value, 
			ref uint valueSize);


		/// <summary>
		/// Each handle from these open calls must later be released with MsiCloseHandle.
		/// </summary>
		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiError MsiOpenProduct(
			string product,
			out IntPtr handle);


		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiError MsiOpenDatabase(
			string path,
			MsiDbPersistMode persist,
			out IntPtr handle);


		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiError MsiDatabaseOpenView(
			IntPtr database,
			string query,
			out IntPtr view);


		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiError MsiViewExecute(
			IntPtr view,
			IntPtr record);


		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiError MsiViewClose(
			IntPtr view);


		[DllImport(MSI_LIB)] 
		public static extern MsiError MsiCloseHandle(IntPtr handle);


		[DllImport(MSI_LIB, CharSet=CharSet.Auto)] 
		public static extern MsiError MsiDatabaseCommit(
			IntPtr database);
	
	}
}
