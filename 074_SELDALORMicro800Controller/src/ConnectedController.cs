namespace SELDALOR.Micro800Controller
{
	#region
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Reflection;
	using System.Security;
	using System.Threading;

	using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
	using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
	using TorvaZa.ConnectedComponentsWorkbench.Utilities;

using ZalveLia.Acf;
using ZalveLia.Acf.Aam;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.Globalization;
using ZalveLia.ObviFen.Internal.Control;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.IXL;

using SELDALOR.CCWShellUtilities;
using SELDALOR.CommsUtility;
using SELDALOR.CustomControls;
using SELDALOR.Framework.Types;
using SELDALOR.Logger;
using SELDALOR.Micro800.AuthenticationProtocol;
using SELDALOR.Micro800.Globalization;
using SELDALOR.Micro800.Security;
using SELDALOR.PipeClient;
using SELDALOR.PipeBase;
using SELDALOR.ScanManager;
using SELDALOR.ShellInterop;
using SELDALOR.TransactionManager;
using SELDALOR.UI.Framework;
using LORLEVEX.Comm;
using LORLEVEX.Utilities.Message;

using Microsoft.VisualStudio.Shell.Interop;

using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

#endregion

	/// <summary>
	/// Only one instance exists, created by the static constructor and exposed through Instance; it
	/// also registers itself as a service provider so other components can find it without a direct
	/// reference.
	/// </summary>
	public class ConnectedController : IMicro800ConnectedController, INotifyPropertyChanged
	{
		/// <summary>
		/// Passed as the revision argument when TargetID builds the device key, so the key does not
		/// depend on the revision the connected device reports.
		/// </summary>
		private static readonly ushort R6_MAJORVERSION = 6;

		/// <summary>
		/// Invoked by SetSelectedPath on every call, with null sender and null arguments, even when
		/// the new path equals the old one.
		/// </summary>
		public EventHandler OnControllerPathChangedEvent;

		private static CCWLogger _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Result codes of ValidateConnectedDevice; ERR_NONE is the only value that lets
		/// IsValidTargetDevice return true and the connection state machine move past
		/// ConnectedState.
		/// </summary>
		public const int ERR_NONE = 0;
		public const int ERR_INVALID_IDENTITY_OBJ = 1;
		public const int ERR_NOT_A_MICRO800_CONTROLLER = 2;
		public const int ERR_INCOMPATIBLE_CONTROLLER = 3;
		public const int ERR_INCOMPATIBLE_REVISION = 4;
		public const int ERR_INCOMPATIBLE_SIMULATOR = 5;

		/// <summary>
		/// Read and written only under stateLock_ through IsConnectionLost; GoOffline sets it back
		/// to false after an explicit disconnect.
		/// </summary>
		private bool _isConnectionLost;
		/// <summary>
		/// User action given to the last GoOnline call. ValidateConnectedDevice and ConnectedState
		/// read it to allow a minor-revision mismatch only when going online for Download, and
		/// ChangeState passes it in the OnlineChange arguments.
		/// </summary>
		private UserAction goOnlineInAction_;

		public EventHandler<SelectedTargetChangeEventArgs> ConfigSolutionTargetChanged;

		/// <summary>
		/// Connection path; guarded by stateLock_, set by SetSelectedPath and returned to null by
		/// Reset.
		/// </summary>
		private string cipPath_;
		/// <summary>
		/// Holds a deep copy of the uploaded identity; ValidateConnectedDevice reads it directly,
		/// so callers of that method must hold stateLock_.
		/// </summary>
		private IdentityObject connectedDeviceIdentity_;
		/// <summary>
		/// Protection class and protection status of the device; both are guarded by
		/// controllerPasswordLock_ and stored and returned as deep copies.
		/// </summary>
		private IXLConfigClass controllerPasswordProtectionClass_;
		private IXLConfiguration controllerPasswordStatus_;
		/// <summary>
		/// Result of the last CheckControllerPassword call; CheckPasswordStatusState advances to
		/// OnlineState only while this is true.
		/// </summary>
		private bool passwdCheckPassed_;

		/// <summary>
		/// Runs the transaction that the current IConnectState hands out from NextTransaction.
		/// </summary>
		private SELDALOR.TransactionManager.TransactionManager connectMgr_;
		/// <summary>
		/// Current connection state; starts as OfflineState and is replaced only inside ChangeState
		/// while stateLock_ is held.
		/// </summary>
		private IConnectState onlineState_;
		private object stateLock_;
		private object controllerPasswordLock_;
		/// <summary>
		/// Last system status uploaded from the controller. It is swapped with Interlocked.Exchange
		/// and replaced by an empty SystemStatus when the state machine reaches OfflineState.
		/// </summary>
		private SystemStatus previousSystemStatus_;
		/// <summary>
		/// Receives build and debug commands when the configuration target is not Online.
		/// </summary>
		private SimulationManager SimulationMgr;
		/// <summary>
		/// ConfigSolutionsTarget stored as int so Interlocked.Exchange can swap it;
		/// UpdateConfigurationSolutionTarget uses the old value returned by the swap to detect a
		/// change.
		/// </summary>
		private int previousConfigSlnTarget_;

		/// <summary>
		/// Image info read from the controller by RefreshControllerImageInfo; both are null while
		/// offline and are used by the CRC and uncommitted-change checks.
		/// </summary>
		private IIsa5ResourceImageInfo _cachedRunningImageInfo;
		private IIsa5ResourceImageInfo _cachedStoredImageInfo;

		/// <summary>
		/// Captured in the constructor; the option dialogs are run through Send on this context so
		/// they execute on its thread and the caller waits for the selection.
		/// </summary>
		private SynchronizationContext _uicontext;

		/// <summary>
		/// Hooks assigned from outside: StopDebugging is called when a debug session must end, and
		/// chgConfigSlnToTarget is called by StartSimulator to switch the target back to Online.
		/// </summary>
		public Action StopDebugging;
		public Action<bool> StartDebugging;
		public ChangeConfigSlnToTarget chgConfigSlnToTarget;
		public Action SetConfigSolutionToTargetOnProject;
		public GetLoadedProjectTargetName GetProjectTargetName;

		private EnvDTE.BuildEvents _buildEvents;

		/// <summary>
		/// Progress flags are stored as 0 or 1 in long fields so the properties can write them with
		/// Interlocked.Exchange; _uploading is a volatile bool instead.
		/// </summary>
		private long _downloading;
		private volatile bool _uploading;
		private long _building;
		private long _onlineChanging;
		private long _debugging;

		#region Authentication

		/// <summary>
		/// Owner identity sent with every authentication request; AccessAuthenticationState
		/// compares the device's stored owner string with this value.
		/// </summary>
		public string MyOwnerIDString
		{
			get
			{
				return OwnerID.MyOwnerID.ToString();
			}
		}

		/// <summary>
		/// Builds the device key from the connected device's vendor, device type and product code
		/// plus R6_MAJORVERSION; it needs an uploaded identity, because ConnectedDeviceIdentity is
		/// null before one exists.
		/// </summary>
		public string TargetID
		{
			get
			{
				return CIPStandard.GenerateDeviceKey(ConnectedDeviceIdentity.VendorID, (ushort)ConnectedDeviceIdentity.DeviceType, ConnectedDeviceIdentity.ProductCode, R6_MAJORVERSION);
			}
		}

		/// <summary>
		/// Algorithm the device reported during the last unverified or verified authentication;
		/// AuthenticateConnection_ClearPassword reuses it when asked to use the connection's
		/// algorithm.
		/// </summary>
		internal Micro800CryptographicCapability AuthenticationHashAlgorithm { get; private set; }

		/// <summary>
		/// Each read goes through ConnectedDeviceProtectionClass, which deep-copies the stored
		/// class under controllerPasswordLock_.
		/// </summary>
		public bool ConnectedDeviceSupportsAuthentication
		{
			get
			{
				IXLConfigClass protectionClass = this.ConnectedDeviceProtectionClass;
				return protectionClass != null && protectionClass.SupportsAuthentication;
			}
		}

		/// <summary>
		/// A device counts as active only when it supports authentication, its status has been
		/// uploaded, and its KeyedState is Active_Unprotected or Active_Verified.
		/// </summary>
		public bool ConnectedDeviceIsActive
		{
			get
			{
				IXLConfigClass protectionClass = this.ConnectedDeviceProtectionClass;
				if (protectionClass != null && protectionClass.SupportsAuthentication && this.ConnectedDeviceProtectionStatus != null)
				{
					IXLConfigStandard.KeyedState keyedState = this.ConnectedDeviceProtectionStatus.KeyedState;
					return keyedState == IXLConfigStandard.KeyedState.Active_Unprotected || keyedState == IXLConfigStandard.KeyedState.Active_Verified;
				}

				return false;
			}
		}

		/// <summary>
		/// Returns the owner parsed from the status XML string only for the two active keyed
		/// states; for any other state, or without authentication support or status, it returns
		/// null.
		/// </summary>
		public OwnerID ConnectedDeviceActiveOwnerID
		{
			get
			{
				IXLConfigClass protectionClass = this.ConnectedDeviceProtectionClass;
				if (protectionClass != null && protectionClass.SupportsAuthentication)
				{
					IXLConfiguration protectionStatus = this.ConnectedDeviceProtectionStatus;
					if (protectionStatus != null)
					{
						IXLConfigStandard.KeyedState keyedState = this.ConnectedDeviceProtectionStatus.KeyedState;
						if (keyedState == IXLConfigStandard.KeyedState.Active_Unprotected || keyedState == IXLConfigStandard.KeyedState.Active_Verified)
						{
							return OwnerID.CreateFromXML(protectionStatus.OwnerIDString);
						}
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Protected means Idle_Protected or Active_Verified, so Active_Verified is both active and
		/// protected, while Active_Unprotected is active but not protected.
		/// </summary>
		public bool ConnectedDeviceIsPasswordProtected
		{
			get
			{
				IXLConfigClass protectionClass = this.ConnectedDeviceProtectionClass;
				if (protectionClass != null && protectionClass.SupportsAuthentication)
				{
					IXLConfiguration protectionStatus = this.ConnectedDeviceProtectionStatus;
					if (protectionStatus != null)
					{
						IXLConfigStandard.KeyedState keyedState = protectionStatus.KeyedState;
						return keyedState == IXLConfigStandard.KeyedState.Idle_Protected || keyedState == IXLConfigStandard.KeyedState.Active_Verified;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Counts rejected verified logins; CountChallengeKeyMismatch raises it, and
		/// UnconnectedState resets it to zero when a new connection is made.
		/// </summary>
		public int ConnectedDeviceAuthenticationAttemptCounter { get; private set; }

		public bool ConnectedDeviceAuthenticationTooManyFailedAttempts
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Counts rejected change or clear attempts; each Start*Password method resets it to zero
		/// before starting its workflow.
		/// </summary>
		public int ConnectedDeviceChangePasswordAttemptCounter { get; private set; }

		/// <summary>
		/// Setting a password is offered only on a connected device that supports authentication
		/// and has no password yet; change and clear below require a password to exist. Each call
		/// creates a new workflow manager.
		/// </summary>
		public bool StartSetPassword()
		{
			if (this.IsConnected() && this.ConnectedDeviceSupportsAuthentication && !this.ConnectedDeviceIsPasswordProtected)
			{
				this.ConnectedDeviceChangePasswordAttemptCounter = 0;
				ChangePassword.ChangePasswordWorkflowManager changePasswordWorkflowManager = new ChangePassword.ChangePasswordWorkflowManager(this);
				return changePasswordWorkflowManager.StartSetPassword();
			}

			return false;
		}

		public bool StartChangePassword()
		{
			if (this.IsConnected() && this.ConnectedDeviceSupportsAuthentication && this.ConnectedDeviceIsPasswordProtected)
			{
				this.ConnectedDeviceChangePasswordAttemptCounter = 0;
				ChangePassword.ChangePasswordWorkflowManager changePasswordWorkflowManager = new ChangePassword.ChangePasswordWorkflowManager(this);
				return changePasswordWorkflowManager.StartChangePassword();
			}

			return false;
		}

		/// <summary>
		/// Passes false to the workflow, whereas ResetControllerPasswordBeforeDownload passes true
		/// to StartClearPassword.
		/// </summary>
		public bool StartClearPassword()
		{
			if (this.IsConnected() && this.ConnectedDeviceSupportsAuthentication && this.ConnectedDeviceIsPasswordProtected)
			{
				this.ConnectedDeviceChangePasswordAttemptCounter = 0;
				ChangePassword.ChangePasswordWorkflowManager changePasswordWorkflowManager = new ChangePassword.ChangePasswordWorkflowManager(this);
				return changePasswordWorkflowManager.StartClearPassword(false);
			}

			return false;
		}

		/// <summary>
		/// Used for set and change, and for clear when the session algorithm is not requested:
		/// SHA-256 when SuperTDB reports support for it, otherwise SHA-1.
		/// </summary>
		internal Micro800CryptographicCapability GetHashAlgorithmForSetPassword()
		{
			if (SuperTDB.Instance.IsControllerPasswordSha256Supported)
			{
				return Micro800CryptographicCapability.Sha256;
			}

			return Micro800CryptographicCapability.Sha1;
		}

		/// <summary>
		/// Counts a failed login only when the device answered while connected with a privilege
		/// violation whose extended error is a challenge-key mismatch; null results, communication
		/// failures and other errors leave the counter unchanged.
		/// </summary>
		internal void CountChallengeKeyMismatch(AuthenticationErrorObject errorObject)
		{
			if (errorObject != null && errorObject.Connected && !errorObject.CommsFailure
				&& errorObject.GeneralStatus == IXLConfigStandard.CIPResponse_GeneralStatus.PrivilegeViolation
				&& errorObject.ExtendedError == IXLConfigStandard.PrivilegeViolation_ExtendedError.ChallengeKeyMismatch)
			{
				this.ConnectedDeviceAuthenticationAttemptCounter++;
			}
		}

		/// <summary>
		/// Same filter as CountChallengeKeyMismatch, but increments the change-password counter;
		/// used by change and clear.
		/// </summary>
		internal void CountChangeKeyMismatch(AuthenticationErrorObject errorObject)
		{
			if (errorObject != null && errorObject.Connected && !errorObject.CommsFailure
				&& errorObject.GeneralStatus == IXLConfigStandard.CIPResponse_GeneralStatus.PrivilegeViolation
				&& errorObject.ExtendedError == IXLConfigStandard.PrivilegeViolation_ExtendedError.ChallengeKeyMismatch)
			{
				this.ConnectedDeviceChangePasswordAttemptCounter++;
			}
		}

		/// <summary>
		/// Unlike the verified variant, this sends neither TargetID nor a password and does not
		/// count mismatches.
		/// </summary>
		public AuthenticationErrorObject AuthenticateConnection_UnverifiedAccess(IXLConfigStandard.KeyedState keyedState)
		{
			Micro800CryptographicCapability hashAlgorithm = default(Micro800CryptographicCapability);
			// The pipe client fills hashAlgorithm through out. It is stored so a later clear with
			// useConnectionHashAlgorithm can reuse the algorithm this session negotiated.
			AuthenticationErrorObject result = CCWControllerConnectionManager.Instance.PipeClient.Authenticate_UnverifiedAccess(keyedState, this.MyOwnerIDString, out hashAlgorithm);
			this.AuthenticationHashAlgorithm = hashAlgorithm;
			return result;
		}

		/// <summary>
		/// Sends the password with the owner and target keys, records the algorithm the device
		/// reports, and adds one to the attempt counter if the password was rejected.
		/// </summary>
		public AuthenticationErrorObject AuthenticateConnection_VerifiedAccess(IXLConfigStandard.KeyedState keyedState, SecureString password)
		{
			Micro800CryptographicCapability hashAlgorithm = default(Micro800CryptographicCapability);
			AuthenticationErrorObject result = CCWControllerConnectionManager.Instance.PipeClient.Authenticate_VerifiedAccess(keyedState, this.MyOwnerIDString, this.TargetID, password, out hashAlgorithm);
			this.AuthenticationHashAlgorithm = hashAlgorithm;
			this.CountChallengeKeyMismatch(result);
			return result;
		}

		/// <summary>
		/// The hash algorithm is chosen locally from SuperTDB rather than taken from the
		/// connection, and failures are not counted.
		/// </summary>
		public AuthenticationErrorObject AuthenticateConnection_SetPassword(IXLConfigStandard.KeyedState keyedState, SecureString password)
		{
			return CCWControllerConnectionManager.Instance.PipeClient.Authenticate_SetPassword(keyedState, this.MyOwnerIDString, this.TargetID, password, this.GetHashAlgorithmForSetPassword());
		}

		/// <summary>
		/// A rejected old password raises ConnectedDeviceChangePasswordAttemptCounter.
		/// </summary>
		public AuthenticationErrorObject AuthenticateConnection_ChangePassword(IXLConfigStandard.KeyedState keyedState, SecureString oldPassword, SecureString newPassword)
		{
			AuthenticationErrorObject result = CCWControllerConnectionManager.Instance.PipeClient.Authenticate_ChangePassword(keyedState, this.MyOwnerIDString, this.TargetID, oldPassword, newPassword, this.GetHashAlgorithmForSetPassword());
			this.CountChangeKeyMismatch(result);
			return result;
		}

		public AuthenticationErrorObject AuthenticateConnection_ClearPassword(IXLConfigStandard.KeyedState keyedState, SecureString password, bool useConnectionHashAlgorithm)
		{
			// With useConnectionHashAlgorithm true the algorithm recorded by the last
			// authentication is reused; before any authentication that property still holds its
			// default value. With false it is chosen as for setting a password.
			Micro800CryptographicCapability hashAlgorithm = useConnectionHashAlgorithm ? this.AuthenticationHashAlgorithm : this.GetHashAlgorithmForSetPassword();
			AuthenticationErrorObject result = CCWControllerConnectionManager.Instance.PipeClient.Authenticate_ClearPassword(keyedState, this.MyOwnerIDString, this.TargetID, password, hashAlgorithm);
			this.CountChangeKeyMismatch(result);
			return result;
		}

		#endregion

		#region Instance

		/// <summary>
		/// Assigned once by the static constructor; the constructor is private, so this is the only
		/// instance.
		/// </summary>
		public static ConnectedController Instance { get; private set; }

		static ConnectedController()
		{
			Instance = new ConnectedController();
		}

		/// <summary>
		/// Cache of configuration objects; every access takes stateLock_, and Reset empties it.
		/// </summary>
		private List<ICIPConfigObject> cacheList = new List<ICIPConfigObject>();

		/// <summary>
		/// Constructor order matters: stateLock_ must exist before Reset locks it, and the managers
		/// are created after the state machine is in its offline starting point.
		/// </summary>
		private ConnectedController()
		{
			// Runs during type initialization, so this is the context of whichever thread first
			// touches ConnectedController.
			this._uicontext = SynchronizationContext.Current;
			Micro800Utility.RegisterToEventListener(this);
			this.previousSystemStatus_ = new SystemStatus();

			// Two periodic jobs: the slow clock rate checks the connection, and the slow data rate
			// uploads system status.
			this.ScanManager = new SELDALOR.ScanManager.ScanManager(this, SELDALOR.ScanManager.ScanManager.TIMER_INTERVAL_QUANTUM);
			this.ScanManager.Add(SELDALOR.ScanManager.ScanManager.SCAN_RATE_SLOW_CLOCK, new IsConnectedTransaction(), this);
			this.ScanManager.Add(SELDALOR.ScanManager.ScanManager.SCAN_RATE_SLOW_DATA, new UploadSystemStatusTransaction(), this);

			this.connectMgr_ = new SELDALOR.TransactionManager.TransactionManager();
			this.StateMachineOperation = eVerbs.Offline;
			this.onlineState_ = new OfflineState(this);
			this.stateLock_ = new object();
			this.controllerPasswordLock_ = new object();
			this.CheckIdentity = true;
			this.previousConfigSlnTarget_ = 0;
			// Must follow the creation of stateLock_, because Reset locks on it and locking on
			// null throws.
			this.Reset();

			this.DownloadUploadMgr = new DownloadUploadManager(this);
			// Both managers report progress changes through InProgressChanged_EventHandler, which
			// turns them into ControllerStateChanged events.
			this.DownloadUploadMgr.InProgressChanged += new EventHandler(this.InProgressChanged_EventHandler);

			this.SimulationMgr = new SimulationManager(this);
			this.SimulationMgr.InProgressChanged += new EventHandler(this.InProgressChanged_EventHandler);

			CCWSingleton.Instance.AddServiceProvider(CCWSingleton.Provider_Micro800ConnectedController, this);
			this._enableDownload = false;
		}

		#endregion

		#region Infrastructure methods

		#region CCWShellUtils = Micro800Utility

	
		/// <summary>
		/// Looked up on each access; it is null when no provider is registered or the provider is
		/// not an ICCWShellUtilities.
		/// </summary>
		internal ICCWShellUtilities CCWShellUtils
		{
			get { return CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_CCWShellUtilities) as ICCWShellUtilities; }
		}



		#endregion

		#region IsConnectionLost 

		public bool IsConnectionLost
		{
			get
			{
				lock (this.stateLock_)
				{
					return this._isConnectionLost;
				}
			}
			set
			{
				lock (this.stateLock_)
				{
					this._isConnectionLost = value;
				}
			}
		}

		#endregion

		#region SelectedPath

		public string SelectedPath
		{
			get
			{
				lock (this.stateLock_)
				{
					return this.cipPath_;
				}
			}
		}

		/// <summary>
		/// The path must not be null, because Equals is called on it. It is stored, written to
		/// preferences only when it differs from the saved one, and then the change event is
		/// raised.
		/// </summary>
		public void SetSelectedPath(string path)
		{
			lock (this.stateLock_)
			{
				
					this.cipPath_ = path;
				

				// This comparison is case-sensitive, while GoOnline compares the same two values
				// ignoring case, so a path differing only in case is rewritten to preferences.
				if (!path.Equals(DevicePreferenceManager.Instance.DevicePreferences.Micro800ConnectionPath))
				{
					DevicePreferenceManager.Instance.DevicePreferences.Micro800ConnectionPath = path;
					DevicePreferenceManager.Instance.Write();
				}

				// Handlers run while stateLock_ is held; the lock is reentrant, so a handler on
				// this thread can still read SelectedPath.
				if (this.OnControllerPathChangedEvent != null)
				{
					this.OnControllerPathChangedEvent(null, null);
				}


			}
		}

		#endregion

		#region SelectedTargetName

		/// <summary>
		/// Offline, or when the device advertises no name, the product family name from the project
		/// is used; otherwise the connected device's Assigned_Name.
		/// </summary>
		public string TargetName
		{
			get
			{
				string targetName = DeviceInfo.Instance.Controller.ProductFamilyName;

				// When online, use the advertised Assigned_Name for the target name
				if (IsConnected() && ConnectedDeviceIdentity != null && !string.IsNullOrEmpty(ConnectedDeviceIdentity.Assigned_Name))
				{
					targetName = ConnectedDeviceIdentity.Assigned_Name;
				}

				return targetName;
			}
		}

		#endregion

		#region Password

		/// <summary>
		/// Password remembered only for the clear-before-download and restore-after-download
		/// sequence; ClearTemporaryPasswordForDownload wipes and drops it.
		/// </summary>
		private SecureString Password { get; set; }

		/// <summary>
		/// Stores a copy, so the caller may clear or dispose its own SecureString.
		/// </summary>
		internal void SetPasswordResetRequiredForDownload(SecureString password)
		{
			this.RequirePasswordResetForDownload = true;
			this.Password = password.Copy();
		}

		internal bool RequirePasswordResetForDownload { get; private set; }
		#endregion


		/// <summary>
		/// Runs only after the controller has left download mode and a reset was requested: it sets
		/// the stored password again without prompting, wipes the stored copy, re-reads the
		/// protection class and reports the outcome.
		/// </summary>
		internal void RestoreControllerPassword()
		{
			// Controller passowrd to be restored only AFTER successful download.
			if (!this.DownloadUploadMgr.ControllerStatus.IsInDownload && this.RequirePasswordResetForDownload)
			{
				ChangePassword.ChangePasswordWorkflowManager changePasswordWorkflowManager = new ChangePassword.ChangePasswordWorkflowManager(this);

				changePasswordWorkflowManager.SkipUserPrompt(this.Password);

				changePasswordWorkflowManager.StartSetPassword();

				// The stored copy is wiped right after use, whatever the outcome of setting the
				// password.
				ClearTemporaryPasswordForDownload();

				this.UploadIXLConfigClass();

				if (ConnectedDeviceProtectionStatus.KeyedState == IXLConfigStandard.KeyedState.Active_Verified)
				{
					OutputWindowUtility.WriteToGeneralOutputPane(PresentationAndUIRes.ControllerPasswordRestored, false, true);
				}
				else
				{
                    // In command-line runs no dialog is shown for the failure.
                    if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
					{
						CCWMessageBox.Show(PresentationAndUIRes.ControllerPasswordCannotBeRestored, PresentationAndUIRes.DownloadAction, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
					}
				}
			}
		}

		/// <summary>
		/// Clears the device password before a download with the remembered password, asking the
		/// workflow to use the connection's algorithm; the password stays stored so
		/// RestoreControllerPassword can set it again afterwards.
		/// </summary>
		internal void ResetControllerPasswordBeforeDownload()
		{
			// Controller password to be cleared before download ONLY if present.
			if (!this.RequirePasswordResetForDownload)
			{
				return;
			}

			ChangePassword.ChangePasswordWorkflowManager changePasswordWorkflowManager = new ChangePassword.ChangePasswordWorkflowManager(this);

			changePasswordWorkflowManager.SkipUserPrompt(this.Password);

			changePasswordWorkflowManager.StartClearPassword(true);
		}

		/// <summary>
		/// SecureString.Clear zeroes the contents before the reference is dropped; calling this
		/// with no stored password only clears the flag. GoOffline, FinishDownload, FinishDebug and
		/// RestoreControllerPassword all call it.
		/// </summary>
		internal void ClearTemporaryPasswordForDownload()
		{
			if (this.Password != null)
			{
				this.Password.Clear();
				this.Password = null;
			}

			this.RequirePasswordResetForDownload = false;
		}

		#region Product ID

		/// <summary>
		/// Gets the selected device Product ID
		/// CCWCommsUtility.GetDeviceType() returns RSLinx browse selection while ConnectedController.ProductID returns XML-generated value
		/// </summary>
		public CIPProductID ProductID
		{
			get
			{
				// Comes from the project's device information, not from the connected device.
				return DeviceInfo.Instance.Controller.ProductID;
			}
		}

		#endregion

		#region IsProjectDirty

		/// <summary>
		/// Gets a value indicating if project has changed and should be rebuilt.
		/// </summary>
		public bool IsProjectDirty
		{
			get
			{
				return Micro800Utility.IsProjectDirty();
			}
		}
		#endregion

		#region IsCompilationUpToDate

		/// <summary>
		/// Gets a value indicating if project should be recompiled.
		/// </summary>
		public bool IsCompilationUpToDate
		{
			get
			{
				return Micro800Utility.IsCompilationUpToDate();
			}
		}

		#endregion

		#region WasBuiltAfterOpen

		/// <summary>
		/// Gets a value indicating if project was ever built since last open.
		/// </summary>
		public bool WasBuiltAfterOpen { get; set; }

		#endregion

		#region IsCrcMatchWithController

		/// <summary>
		/// Returns a boolean value to indicate if CRC's match or no match between the source project and the target controller
		/// </summary>
		public bool IsCrcMatchWithController(out bool isVersionMatch)
		{
			// isVersionMatch stays false unless both the compiled image and the cached running
			// image are available.
			isVersionMatch = false;

			if (!this.IsConnected())
			{
				return false;
			}

			IIsa5ResourceImageInfo compiledImageInfo = Micro800Utility.GetCompiledImageInfo();

			// The running image cache is filled only by RefreshControllerImageInfo while online,
			// so this returns false before the first online transition.
			if (compiledImageInfo == null || this._cachedRunningImageInfo == null)
			{
				return false;
			}

			// Version match
			isVersionMatch = compiledImageInfo.Version == this._cachedRunningImageInfo.Version;

			//Need to always visit since a different driver could check without going online
			this.OnPostCrcCheck(null);

			if (compiledImageInfo.Crc != this._cachedRunningImageInfo.Crc)
			{
				return false;
			}
			
			return true;
		}

		#endregion

		#region IsConfigMatchWithController
		/// <summary>
		/// Is pending offline modifications configuration good to Go. 
		/// Compare 
		/// 1. Fault Setup. 
		/// 2. Misc. Settings
		/// 3. Data logging
		/// 4. Recipe
		/// </summary>
		/// <returns></returns>
		public bool IsConfigMatchWithController(out IList<ICIPConfigObject> differentCipObjects, out IList<ICIPConfigObject> similarCipObjects)
		{
			// Both lists stay null on the early returns and when the device upload fails.
			differentCipObjects = null;
			similarCipObjects = null;

			// Miscellaneous configuration CRC check not supported. Ignore Config compatibility check. Always return true 
			if (!SuperTDB.Instance.IsControllerConfigCrcSupported)
			{
				return true;
			}

			if (!this.IsConnected())
			{
				return false;
			}

			//Create a copy of current device web data so that file's connectedController copy does not get modified.
			MiscellaneousConfiguration currCpyObj = DeviceInfo.Instance.FindObject<MiscellaneousConfiguration>(SuperTDBConstants.GUID_MiscellaneousConfig);
			// The deep copy receives the device's values, so the project's own object stays
			// unchanged; if the upload fails the short-circuit returns true and the comparison is
			// skipped.
			MiscellaneousConfiguration webCpyObj = currCpyObj.DeepCopy() as MiscellaneousConfiguration;

			// Miscellaneous configuration - Always return true, if upload fails
			return !DeviceInfo.AdHocUploadCIPObject(webCpyObj) || currCpyObj.CompareCrcsWith(webCpyObj, DeviceInfo.Instance, out differentCipObjects, out similarCipObjects);
		}

		#endregion

		#region IsRevisionMatchWithController
		/// <summary>
		/// Compares the major firmware revision of the project's controller with the revision
		/// parsed from the target name; offline always gives false.
		/// </summary>
		public bool IsRevisionMatchWithController()
		{
			if (!this.IsConnected())
			{
				return false;
			}

			// For example, a major revision of 21 against a target name that parses to 20 returns
			// false.
			ushort target6XMajorVersion = SuperTDB.Instance.FWOSRevision.MajorRev;

            int projectRevision = Micro800FirmwareUtility.GetProjectRevisionFromTargetName(CCWCommsUtility.GetIXLTargetName());

			if (target6XMajorVersion != projectRevision)
			{
				return false;
			}
			return true;
		}
		#endregion

		#region IsConfigMatchWithController

		/// <summary>
		/// If connected to a device, check the config (IsConfigMatchWithController(out IList<ICIPConfigObject> differentCipObjects, out IList<ICIPConfigObject> similarCipObjects))
		/// If not connected, returns True
		/// </summary>
		/// <returns></returns>
		public bool IsConfigMatchWithController()
		{
			// Calls the full check and discards both lists.
			IList<ICIPConfigObject> differentCipObjects;
			IList<ICIPConfigObject> similarCipObjects;
			return this.IsConfigMatchWithController(out differentCipObjects, out similarCipObjects);
		}

		#endregion

		#region IsContentMatchWithController

		/// <summary>
		/// Check for both CRC and m_tag_crcs
		/// </summary>
		/// <returns></returns>
		public bool IsContentMatchWithController()
		{
			// With &&, the configuration check, which uploads from the device, runs only when the
			// CRCs match.
			bool isVersionMatch;
			return this.IsCrcMatchWithController(out isVersionMatch) && this.IsConfigMatchWithController();
		}
		#endregion

		#region IsContextMatchWithTarget
		/// <summary>
		/// Check for CRC, M_tag_crcs and Revision
		/// </summary>
		/// <returns></returns>
		public bool IsContentMatchWithController(out bool isVersionMatch, out IList<ICIPConfigObject> differentCipObjects, out IList<ICIPConfigObject> similarCipObjects)
		{
			// Both checks always run here, so every out parameter is assigned and the lists are
			// filled even when the CRCs differ.
			bool isCrcMatch = this.IsCrcMatchWithController(out isVersionMatch);
			bool isConfigMatch = this.IsConfigMatchWithController(out differentCipObjects, out similarCipObjects);
			return isCrcMatch && isConfigMatch;
		}
		#endregion

		#region IsInDownload

		/// <summary>
		/// Indicates the controller is in download mode.
		/// </summary>
		public bool IsInDownload
		{
			// Reports the flag from the last uploaded status; offline it gives false rather than a
			// stale value.
			get
			{
				// If not online we don't know what is the status, so return false.
				if (!this.IsOnline)
				{
					return false;
				}
				
				return this.CurrentSystemStatus.IsInDownload;
			}
		}

		#endregion

		#region ControllerState

		public IControllerStateChange ControllerState
		{
			get
			{
				SystemStatus controllerState = new SystemStatus();
				// Interlocked.Exchange stores the field's current object in the local, so the
				// snapshot is the shared status object itself.
				Interlocked.Exchange(ref controllerState, this.previousSystemStatus_);

				// The hint is NoChange because this is a snapshot; the user action comes from
				// DownloadUploadMgr for the Online target and from SimulationMgr otherwise.
				return new ControllerStateChange(ControllerStateChangeHint.NoChange, controllerState, this.CurrentConfigSolutionTarget == ConfigSolutionsTarget.Online ? DownloadUploadMgr.InProgressUserAction : SimulationMgr.CurrentUserAction);
			}
		}
		#endregion

		#region ScanManager

		public IScanManager ScanManager { get; private set; }

		#endregion

		/// <summary>
		/// Uses ControllerState, which is built from the last uploaded system status.
		/// </summary>
		public ControllerMode GetCurrentControllerMode()
		{
			if (this.ControllerState != null)
			{
				return this.ControllerState.CurrentControllerMode;
			}
			else
			{
				return ControllerMode.Unknown;
			}
		}
		/// <summary>
		/// True in AccessAuthenticationState, IncompatibleRevisionState, CheckPasswordStatusState
		/// and OnlineState; false in OfflineState, UnconnectedState and ConnectedState.
		/// </summary>
		public bool IsOnline
		{
			get
			{
				lock (this.stateLock_)
				{
					return this.onlineState_.IsOnline;
				}
			}
		}

		public event EventHandler IsOnlineChanged;

		/// <summary>
		/// Order matters: comms data is refreshed and the image cache reloaded before handlers run,
		/// and the connection permission is released only after handlers have seen the offline
		/// change.
		/// </summary>
		protected virtual void OnIsOnlineChanged(EventArgs e)
		{
			// Update the device info now, so that we have it available when the Online Changed event is fired
			if (this.IsOnline)
			{
				DeviceInfo.Instance.UpdateCommsData();
			}

			// refresh cached stuff so we can use it in the automation interface
			this.RefreshControllerImageInfo();

			// Copying the delegate into a local first means an unsubscribe between the null check
			// and the call cannot leave a null to invoke; the other raisers below use the same
			// pattern.
			EventHandler onlineChanged = null;
			Interlocked.Exchange(ref onlineChanged, this.IsOnlineChanged);
			if (onlineChanged != null)
			{
				onlineChanged(this, e);
			}

			if (!this.IsOnline)
			{
				CCWControllerConnectionManager.Instance.ReleaseConnPermission();
			}

			this.NotifyPropertyChanged("ConnectedController.IsOnlineChanged");
		}

		/// <summary>
		/// Online it reads both images from the controller; offline it clears them, so the CRC
		/// checks and HasUncommittedChanges see nothing stale.
		/// </summary>
		public void RefreshControllerImageInfo()
		{
			if (this.IsOnline)
			{
				this._cachedRunningImageInfo = Micro800Utility.GetRunningImageInfo();
				this._cachedStoredImageInfo = Micro800Utility.GetStoredImageInfo();
			}
			else
			{
				this._cachedRunningImageInfo = null;
				this._cachedStoredImageInfo = null;
			}
		}

		public event EventHandler<ConnectionCompletedEventArgs> ConnectionCompleted;

		protected virtual void OnConnectionCompleted(ConnectionCompletedEventArgs e)
		{
			EventHandler<ConnectionCompletedEventArgs> handler = null;
			Interlocked.Exchange(ref handler, this.ConnectionCompleted);
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public event EventHandler PostCrcCheck;

		/// <summary>
		/// Raised from IsCrcMatchWithController whenever both image infos are available, before the
		/// CRC comparison.
		/// </summary>
		protected virtual void OnPostCrcCheck(EventArgs e)
		{
			EventHandler handler = null;
			Interlocked.Exchange(ref handler, this.PostCrcCheck);
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Compares the stored int with ConfigSolutionsTarget.Online.
		/// </summary>
		public bool IsConfigSlnTargetOnline
		{
			get
			{
				int currConfigSlnTarget = 0;
				Interlocked.Exchange(ref currConfigSlnTarget, this.previousConfigSlnTarget_);
				return currConfigSlnTarget == (int)ConfigSolutionsTarget.Online;
			}
		}

		public virtual void OnConfigSolutionTargetChanged(SelectedTargetChangeEventArgs e)
		{
			EventHandler<SelectedTargetChangeEventArgs> handler = null;
			Interlocked.Exchange(ref handler, this.ConfigSolutionTargetChanged);
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public ConfigSolutionsTarget CurrentConfigSolutionTarget
		{
			get
			{
				int currConfigSlnTarget = 0;
				Interlocked.Exchange(ref currConfigSlnTarget, this.previousConfigSlnTarget_);
				return (ConfigSolutionsTarget)currConfigSlnTarget;
			}
		}

		public event EventHandler SystemStatusChanged;

		protected virtual void OnSystemStatusChanged(SystemStatusChange e)
		{
			EventHandler handler = null;
			Interlocked.Exchange(ref handler, this.SystemStatusChanged);
			if (handler != null)
			{
				handler(this, e);
			}
		}

		public event EventHandler ControllerStateChanged;

		/// <summary>
		/// Also raises PropertyChanged, so bindings refresh after the handlers have run.
		/// </summary>
		protected virtual void OnControllerStateChanged(ControllerStateChange e)
		{
			EventHandler handler = null;
			Interlocked.Exchange(ref handler, this.ControllerStateChanged);
			_logger.Debug("OnControllerStateChanged");
			if (handler != null)
			{
				handler(this, e);
			}

			this.NotifyPropertyChanged("ConnectedController.ControllerStateChanged");
		}

		/// <summary>
		/// Replaces the stored status with an empty one, so the next upload is compared against an
		/// empty status.
		/// </summary>
		private void ResetControllerState()
		{
			Interlocked.Exchange(ref this.previousSystemStatus_, new SystemStatus());
		}

		/// <summary>
		/// The stored status is replaced only when DetectControllerStateChange reports a change;
		/// with fireEvents false the new status is still stored but no event is raised.
		/// </summary>
		private void UpdateControllerState(SystemStatus currState, bool fireEvents)
		{
			SystemStatus prevState = new SystemStatus();
			Interlocked.Exchange(ref prevState, this.previousSystemStatus_);

			_logger.Debug("Update Controller State");

			ControllerStateChangeHint stateChange = ControllerStateChange.DetectControllerStateChange(currState, prevState);
			if (stateChange != ControllerStateChangeHint.NoChange)
			{
				Interlocked.Exchange(ref this.previousSystemStatus_, currState);
				if (fireEvents)
				{
					this.OnControllerStateChanged(new ControllerStateChange(stateChange, currState, this.IsConfigSlnTargetOnline ? DownloadUploadMgr.InProgressUserAction : this.SimulationMgr.CurrentUserAction));
				}
			}
		}

		/// <summary>
		/// Exchange returns the old value, so event and simulator handling run only on a real
		/// change; calling again with the same target does nothing.
		/// </summary>
		public void UpdateConfigurationSolutionTarget(ConfigSolutionsTarget currConfigSlnTarget)
		{
			if (Interlocked.Exchange(ref this.previousConfigSlnTarget_, (int)currConfigSlnTarget) != (int)currConfigSlnTarget)
			{
				this.OnConfigSolutionTargetChanged(new SelectedTargetChangeEventArgs(currConfigSlnTarget));
				// Switching to Simulation may prompt and go offline through StartSimulator;
				// switching to Online calls StopSimulation.
				if (currConfigSlnTarget == ConfigSolutionsTarget.Simulation)
				{
					StartSimulator();
				}
				else if (currConfigSlnTarget == ConfigSolutionsTarget.Online)
				{
					StopSimulation();
				}
			}
		}


		/// <summary>
		/// Acts only for the Online target. It aligns the path with preferences, refuses a
		/// controller held by another user, starts the go-online transaction once, and then reports
		/// completion if the state machine reached an online state.
		/// </summary>
		public void GoOnline(UserAction goOnlineInAction)
		{
			if (this.IsConfigSlnTargetOnline)
			{
				_logger.Debug("Going online");

				// Set Default RS Linx Version Path Only if there is no currently selected path
				if (string.IsNullOrEmpty(this.SelectedPath) || !this.SelectedPath.Equals(DevicePreferenceManager.Instance.DevicePreferences.Micro800ConnectionPath, StringComparison.OrdinalIgnoreCase))
				{
					this.SetSelectedPath(DevicePreferenceManager.Instance.DevicePreferences.Micro800ConnectionPath);
				}

                string strErrorMessage = string.Empty;

                // In the UI a message box reports the conflict; in command-line runs the message
                // goes to the error list. In both cases nothing else happens.
                if (this.IsControllerConnectedByAnotherUser(out strErrorMessage))
                {
                    if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
                    {
						MessageBox.Show(strErrorMessage, PresentationAndUIRes.ConnectedComponentsCaption,
										MessageBoxButtons.OK,
										MessageBoxIcon.Error);
						return;
                    }
                    else
                    {
                        ErrorListWindowUtility.AddError(CCWBridgeManager.Instance.ErrorListProvider, Microsoft.VisualStudio.Shell.TaskErrorCategory.Error, Microsoft.VisualStudio.Shell.TaskCategory.Misc, strErrorMessage);
                        return;
                    }
                }

				ITransaction goOnlineTransaction = null;
				lock (this.stateLock_)
				{
					// A repeated call while the operation is already Online gets no transaction,
					// but still updates goOnlineInAction_ and may raise ConnectionCompleted.
					if (this.StateMachineOperation != eVerbs.Online)
					{
						this.StateMachineOperation = eVerbs.Online;
						goOnlineTransaction = this.NextTransaction();
					}
				}

				// Set before the transaction runs, because identity validation during the
				// transaction reads it.
				this.goOnlineInAction_ = goOnlineInAction;

				if (goOnlineTransaction != null)
				{
					this.connectMgr_.Run(goOnlineTransaction);
				}
				// Only a warning: the connection stays up when the controller is in download mode
				// and the user asked for Upload.
				if (this.CurrentSystemStatus.IsInDownload && goOnlineInAction == UserAction.Upload)
				{
					string caption = ControllerStatusRes.WorkflowMsgBox_Caption;
					string message = string.Format(ControllerStatusRes.UploadActionDisallowedError1, this.TargetName) + "\n" + ControllerStatusRes.UploadActionDisallowedError2;
					MessageBoxButtons buttons = MessageBoxButtons.OK;

					CCWMessageBox.Show(message, caption, buttons, MessageBoxIcon.Error);
				}
				

				if (this.IsOnline)
				{
					this.OnConnectionCompleted(new ConnectionCompletedEventArgs { CurrentAction = goOnlineInAction });

					// Only successful connections with a non-empty path are added to the recent
					// connections list.
					if (!string.IsNullOrEmpty(this.SelectedPath))
					{
						// Save last connection path
						MRUItemsUtil.AddToRecentConnectionsList(this.SelectedPath);
					}
				}


			}
		}

        /// <summary>
        /// Returns true if the selected controller is already connected by another user;
        /// the message to show is returned in the out parameter.
        /// </summary>

        private bool IsControllerConnectedByAnotherUser(out string message)
        {
            message = string.Empty;
            try
            {
                // With no selected path there is nothing to check and the result is false.
                if (!string.IsNullOrEmpty(this.SelectedPath))
                {
                    var communicationsUtility = new CCWBrowserItemDependency();
                    string selectedPath = string.Empty;
                    System.Drawing.Image selectedImageIcon = null;
                    // A false result from DeviceSelectionMessage together with a non-empty
                    // returned string counts as "in use", and that string becomes the message
                    // shown to the user.
                    if (!communicationsUtility.DeviceSelectionMessage(String.Empty,
                                                              SuperTDB.Instance.ProductID.DisplayName,
                                                              this.SelectedPath,
                                                              out selectedPath,
                                                              out selectedImageIcon) && !string.IsNullOrEmpty(selectedPath))
                    {
                        message = selectedPath;
                        return true;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Error in function ConnectedController.IsControllerConnectedByAnotherUser:" + ex.Message);
                return false;
            }
        }

		public void GoOffline()
		{
			// Clear the memory for Session Password
			this.ClearTemporaryPasswordForDownload();
			
			
			// Only go offline if necessary. When we restart the state machine from disconnected
			// we don't want to go back offline.
			ITransaction transaction = null;
			lock (this.stateLock_)
			{
				// Already Offline or Restart: no transaction is run and scanning is not touched,
				// but the password is still wiped and IsConnectionLost cleared.
				if (this.StateMachineOperation != eVerbs.Offline && this.StateMachineOperation != eVerbs.Restart)
				{
					this.StateMachineOperation = eVerbs.Offline;
					transaction = this.NextTransaction();
				}
			}

			if (transaction != null)
			{
				// Stop Scanning to prevent connection.DisConnect() method from throwing an exception.
				this.ScanManager.Stop();

				// Execute the transaction.
				this.connectMgr_.Run(transaction);

				// Already terminated upload or download by disconnecting.
				if (this.Downloading)
				{
					// These flags are cleared without raising the downloading or uploading mode
					// events.
					this.Downloading = false;
				}
				if (this.Uploading)
				{
					this.Uploading = false;
				}
				if (this.OnlineChanging)
				{
					this.OnlineChanging = false;
				}
			}

			// We are explicitly going offline, should set connection lost as false
			this.IsConnectionLost = false;
		}


		/// <summary>
		/// Starts a download for the Online target when no other operation is in progress, going
		/// online first if needed; the downloading-mode event is raised at the end in every case,
		/// with false when nothing started.
		/// </summary>
		public void Download()
		{
			// Set to false before download begins because
			// the flag will be read in OnControllerStateChanged
			// event handler, invoking InProgressChanged_EventHandler()
			this.Downloading = false;
			this.DownloadCommsConfigurationSuccess = false;

			if (this.IsConfigSlnTargetOnline && !DownloadUploadMgr.InProgress)
			{
				if (!this.IsOnline)
				{
					// First go online - we'll then check whether the connected device is compatible and has a valid identity
					this.GoOnline(UserAction.Download);
				}

				// Did we succeed in Going Online?
				if (this.IsOnline)
				{
					// Stop Scanning to prevent connection.DisConnect() method from throwing an exception.
					this.ScanManager.Stop();

					OutputWindowUtility.BringUpOutputWindow();

					// Start download
					DownloadUploadMgr.StartDownload();
					// Downloading mirrors whether the manager actually started; a failed start
					// leaves it false and scanning is resumed below.
					this.Downloading = DownloadUploadMgr.InProgress;

					if (this.IsOnline && !DownloadUploadMgr.InProgress)
					{
						// Download failed, resume scanning.
						this.ScanManager.Start();
					}
				}
			}

			this.OnDownloadingModeChanged(new DownloadUploadChangeArgs(this.Downloading, false));
		}

		public void FinishDownload()
		{
			#region Sanity check
			// Ignored unless the Online target is active and the manager's current action is
			// Download.
			if (!this.IsConfigSlnTargetOnline || DownloadUploadMgr.InProgressUserAction != UserAction.Download)
			{
				return;
			}
			#endregion


			DownloadUploadMgr.FinishDownload();
			// The running image changed with the download, so the cache is reloaded before
			// handlers compare CRCs.
			this.RefreshControllerImageInfo();

			this.Downloading = false;
			OnDownloadingModeChanged(new DownloadUploadChangeArgs(this.Downloading, true));
			this.OnDownloadDone(new EventArgs());

			// Clear controller password state and in-memory password
			ClearTemporaryPasswordForDownload();

			// Scanning restarts only if the pipe link still answers; otherwise the user is warned,
			// or an error is logged in command-line runs, and the controller goes offline.
			if (this.IsOnline)
			{
				if (this.IsConnected())
				{
					// Start scanning after completion of download.
					this.ScanManager.Start();
				}
				else
				{
					if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
					{
						// Inform the user that we are going off line as there is no connection to the controller
						CCWMessageBox.Show(ControllerStatusRes.ConnectionLostMessage, ControllerStatusRes.ConnectionLostCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						ErrorListWindowUtility.AddError(CCWBridgeManager.Instance.ErrorListProvider, Microsoft.VisualStudio.Shell.TaskErrorCategory.Error, Microsoft.VisualStudio.Shell.TaskCategory.BuildCompile, ControllerStatusRes.ConnectionLostMessage);
					}
					// Go offline and cause jump to offline state
					this.GoOffline();
					
				}
			}
		}

		/// <summary>
		/// Uploading is set to true before anything else and set back to false when the manager did
		/// not start; the uploading-mode event is raised only for the Online target with no
		/// operation in progress.
		/// </summary>
		public void Upload()
		{
			this.UploadFinished = false;
			this.Uploading = true;

			if (this.IsConfigSlnTargetOnline && !DownloadUploadMgr.InProgress)
			{
				if (!this.IsOnline)
				{
					this.GoOnline(UserAction.Upload);
				}

				if (this.IsOnline)
				{
					// Stop Scanning to prevent connection.DisConnect() method from throwing an exception.
					this.ScanManager.Stop();
				}
				DownloadUploadMgr.StartUpload();

				if (this.IsOnline && !DownloadUploadMgr.InProgress)
				{
					// Upload failed, resume scanning.
					this.ScanManager.Start();
				}
				if (!DownloadUploadMgr.InProgress)
				{
					// reset status if failure
					this.Uploading = false;
				}
				OnUploadingModeChanged(new DownloadUploadChangeArgs(this.Uploading, this.UploadFinished));
			}
		}

		public void FinishUpload(bool terminateUpload, bool discoverModules)
		{
			// Acts only while a hardware upload is running and the manager has yielded to ZalveLia.
			// Otherwise the call is ignored.
			if (this.IsConfigSlnTargetOnline && DownloadUploadMgr.InProgressUserAction == UserAction.Upload && DownloadUploadMgr.YieldToZalveLia)
			{
				bool isSuccessful = false;

				// The discovery request is set before finishing or terminating, so it is in place
				// when that call runs.
				if (discoverModules)
				{
					DownloadUploadMgr.SetDiscoverAfterUpload();
				}

				if (terminateUpload)
				{
					isSuccessful = DownloadUploadMgr.Terminate();
				}
				else
				{
					isSuccessful = DownloadUploadMgr.FinishUpload();
				}

				this.UploadFinished = true;
				this.Uploading = false;

				// A successful upload replaces the project content, so it is marked as not built
				// since open and saved.
				if (isSuccessful)
				{
					this.WasBuiltAfterOpen = false;
                    DTECommandsUtility.ExecuteSave();
				}

				this.OnUploadingModeChanged(new DownloadUploadChangeArgs(this.Uploading, this.UploadFinished));

				// Upload/Terminate has no effect when the DCF2 file is modified and saved. Therefore, explictly force save
				if (isSuccessful)
				{
					DTECommandsUtility.ExecuteSave();
				}
				
				// As after a download, scanning restarts only if the link still answers; otherwise
				// the user is warned and the controller goes offline.
				if (this.IsOnline)
				{
					if (this.IsConnected())
					{
						// Start scanning after completion of Upload
						this.ScanManager.Start();
					}
					else
					{
						CCWMessageBox.Show(ControllerStatusRes.ConnectionLostMessage, ControllerStatusRes.ConnectionLostCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						// Go offline and cause jump to offline state
						this.GoOffline();
					}
				}
			}
		}

		/// <summary>
		/// Routes to DownloadUploadMgr for the Online target and to SimulationMgr otherwise.
		/// </summary>
		public void StartDebug()
		{
			if (this.IsConfigSlnTargetOnline)
			{
				DownloadUploadMgr.StartDebug();
			}
			else
			{
				SimulationMgr.StartDebug();
				return;
			}
		}

		public void FinishDebug()
		{
			// For the Online target it acts only when the manager's current action is Debug: it
			// wipes the remembered password, finishes the session and resumes scanning.
			if (this.IsConfigSlnTargetOnline)
			{
				if (DownloadUploadMgr.InProgressUserAction == UserAction.Debug)
				{
					// Clear controller password state and in-memory password
					ClearTemporaryPasswordForDownload();

					DownloadUploadMgr.FinishDebug();

					// Resume Scanning
					this.ResumeScan();
				}
			}
			else if (SimulationMgr.InProgressUserAction == UserAction.Debug)
			{
				SimulationMgr.FinishDebug();
				return;
			}
		}

		public void StartBuild()
		{
			// There was at least one build. Drives determination of ZalveLia Exception on close.
			if (!this.WasBuiltAfterOpen)
			{
				this.WasBuiltAfterOpen = true;
			}

			if (this.IsConfigSlnTargetOnline)
			{
				DownloadUploadMgr.StartBuild();
			}
			else
			{
				SimulationMgr.StartBuild();
			}
		}

		public void FinishBuild()
		{
			// For the Online target FinishBuild is forwarded only when the manager's action is
			// Build; the simulation manager always receives it.
			if (this.IsConfigSlnTargetOnline)
			{
				if (DownloadUploadMgr.InProgressUserAction == UserAction.Build)
				{
					DownloadUploadMgr.FinishBuild();
				}
			}
			else
			{
				SimulationMgr.FinishBuild();
			}
		}

		/// <summary>
		/// OnlineChanging mirrors whether the manager started the change; the downloading-mode
		/// event reports it either way, using false as the finished argument.
		/// </summary>
		public void StartOnlineChange()
		{

			this.OnlineChanging = false;

			if (this.IsConfigSlnTargetOnline)
			{
				if (this.IsOnline)
				{
					// Stop Scanning to prevent connection.DisConnect() method from throwing an exception.
					this.ScanManager.Stop();
				}
				DownloadUploadMgr.StartOnlineChange();

				this.OnlineChanging = DownloadUploadMgr.InProgress;
				
			}

			OnDownloadingModeChanged(new DownloadUploadChangeArgs(this.OnlineChanging, false));
		}

		/// <summary>
		/// Scanning is resumed even when no online change was in progress; ResumeScan itself
		/// requires the Online target and an online state.
		/// </summary>
		public void FinishOnlineChange()
		{
			if (DownloadUploadMgr.InProgressUserAction == UserAction.OnlineChange)
			{
				DownloadUploadMgr.FinishOnlineChange();

				this.OnlineChanging = false;
				OnDownloadingModeChanged(new DownloadUploadChangeArgs(this.OnlineChanging, true));
			}

			// Start scanning after completion of online change 
			this.ResumeScan();
		}
		
		/// <summary>
		/// Both scan controls act only for the Online target while the state machine is in an
		/// online state.
		/// </summary>
		public void SuspendScan()
		{
			if (this.IsConfigSlnTargetOnline && this.IsOnline)
			{
				this.ScanManager.Stop();
			}
		}
		public void ResumeScan()
		{
			if (this.IsConfigSlnTargetOnline && this.IsOnline)
			{
				this.ScanManager.Start();
			}
		}

		/// <summary>
		/// Runs under stateLock_ and prompts only when the operation is not Offline: while online
		/// the user may cancel, which switches the target back to Online; OK goes offline.
		/// GoOffline takes stateLock_ again, which the reentrant lock allows on the same thread.
		/// </summary>
		public void StartSimulator()
		{
			lock (this.stateLock_)
			{
				if (this.StateMachineOperation != eVerbs.Offline)
				{
					DialogResult result = DialogResult.Cancel;
					string title = ControllerStatusRes.ConnectedControllerSimulationCaption;
					string msgText = ControllerStatusRes.ConnectedControllerSimulationProceedMessage;
					MessageBoxButtons buttons = MessageBoxButtons.OK;

					if (this.IsOnline)
					{
						msgText = ControllerStatusRes.ConnectedControllerTransToSimulationModeMessage;
						buttons = MessageBoxButtons.OKCancel;
					}

					result = MessageBox.Show(msgText, title, buttons, MessageBoxIcon.Exclamation);

					if (result == DialogResult.Cancel)
					{
						this.chgConfigSlnToTarget(ZalveLia.Acf.Globalization.Debugger.Online);
						return;
					}

					else if (result == DialogResult.OK)
					{
						this.GoOffline();
					}
				}
			}
		}

		public void StopSimulation()
		{
		}


		/// <summary>
		/// Both mode changes resume scanning afterwards and return the result of the status
		/// download.
		/// </summary>
		public bool ProgramMode()
		{
			return this.SetControllerModeToProgram();
		}

		public bool RunMode()
		{
			return this.SetControllerModeToRun();
		}

		#endregion

		#region ConnectedController Methods

		public bool Connected
		{
			get
			{				
				return CCWControllerConnectionManager.Instance.Connected;
			}
		}

		/// <summary>
		/// Saves the operation successfulness
		/// </summary>
		public bool DownloadCommsConfigurationSuccess { get; private set; }

		/// <summary>
		/// Check Controller & Client Pipe Connection 
		/// </summary>
		/// <returns></returns>
		public bool IsConnected()
		{
			// First the connection manager's flag, then the pipe client; the flag is read again
			// after the pipe call so a link lost during that call sends the controller offline.
			// The pipe client's answer is returned.
			if (this.Connected == false)
			{
				return false;
			}

			bool bIsCCWConnected = CCWControllerConnectionManager.Instance.PipeClient.IsConnected();

		    if (this.Connected == false)
		    {
                this.GoOffline();
            }

            return bIsCCWConnected;

		}

		/// <summary>
		/// Reads device state from the connected device
		/// </summary>
		public bool UploadSystemStatus()
		{
			// The public overload always raises the status and state events.
			bool fireEvents = true;
			return this.UploadSystemStatus(fireEvents);
		}

		/// <summary>
		/// Returns false without events when not connected. If the link drops during the upload the
		/// controller goes offline, but a successful result is still applied.
		/// </summary>
		internal bool UploadSystemStatus(bool fireEvents)
		{
			if (this.Connected == false)
			{
				return false;
			}

			_logger.Debug("Upload System Status");

			SystemStatus uploadedSystemStatus;
			bool uploadSuccessful = DeviceInfo.AdHocUploadSystemStatus(out uploadedSystemStatus);

			if (this.Connected == false)
			{
				// Go online detected lost connection
				this.GoOffline();
			}

			if (uploadSuccessful)
			{
				// The controller state is compared and updated before SystemStatusChanged is
				// raised, so those handlers can read the new state.
				this.UpdateControllerState(uploadedSystemStatus, fireEvents);
				if (fireEvents)
				{
					this.OnSystemStatusChanged(new SystemStatusChange(uploadedSystemStatus));
				}
			}

			return uploadSuccessful;
		}

		/// <summary>
		/// Writes desired state to the connected device
		/// </summary>
		public bool DownloadSystemStatus(SystemStatus desiredState, bool uploadToConfirm)
		{
			// Writes only while connected; with uploadToConfirm the status is read back with
			// events so listeners see the effect, and that read-back returns false if the link was
			// lost.
			bool downloadSuccessful = false;

			if (this.Connected)
			{
				downloadSuccessful = DeviceInfo.AdHocDownloadSystemStatus(desiredState);

				if (this.Connected == false)
				{
					// Go online detected lost connection
					this.GoOffline();
				}

				if (uploadToConfirm)
				{
					this.UploadSystemStatus();
				}
			}

			return downloadSuccessful;
		}

		/// <summary>
		///  Write Back to Device Info works this way when 
		///  
		///  1. Egde Device (NAC) functional but Controller is not Online -- Proceed/Deny
		///  2. Egde Device (Serial) functional but Controller is not Online - straight forward 
		///  3. Egde Device Fault/not responsive -- Proceed/Deny
		///  4. No Controller or About to go Online: Edit Mode After Deleting Cable after successful download. Go Online uploads 0 nodes 
		///  
		///  
		///     Result of changing IPAddr or DHCP from Proceed is Menu versus Go Offline -> Proceed(Edit Tags)/ DownloadEthernet(If Online)
		/// </summary>
		internal bool DownloadCommsConfiguration(out bool goOffline)
		{
			#region Set default return values
			// validationResult stays true when nothing is written, so a cancelled or skipped
			// download still returns true; DownloadCommsConfigurationSuccess tells the two apart.
			bool validationResult = true;
			goOffline = false;
			#endregion

			// write Ethernet configuration into connected device
			bool isDownload = true;
			// As long as the project is in Hardware mode, we will do the following process.
			// This also covers the case when Upload is followed by Download, and Online is NOT pushed prior to download.
			if (this.IsConfigSlnTargetOnline)
			{
				_logger.DebugFormat("Download communication configuration - STARTED.");

				string warningMessage = ControllerStatusRes.ConnectedControllerDownloadEthernetWarning;

				// DeviceInfo decides whether a comms download is wanted and whether it forces
				// going offline, and may rewrite the warning text shown to the user.
				isDownload = DeviceInfo.Instance.ProposeCommsDownload(out goOffline, ref warningMessage);

				if (goOffline)
				{
					// If the user declines, both flags are cleared, so nothing is written and the
					// controller stays online.
					this.HandleGoOffline( warningMessage, ref isDownload, ref goOffline);
				}

				// Download if Ethernet operation is not cancelled.
				if (isDownload)
				{
					// When the write will take the controller offline while it is in download
					// mode, download mode is ended and the password restored first, while the link
					// is still up.
					if (goOffline && DownloadUploadMgr.ControllerStatus.IsInDownload)
					{
						Micro800Utility.ResetDownloadMode();
						DownloadUploadMgr.UpdateControllerStatus(false);
						RestoreControllerPassword();
					}

					validationResult = DeviceInfo.Instance.DownloadCommsConfiguration();
				}

				_logger.DebugFormat("Download communication configuration - COMPLETED.");

				// For example, a declined prompt gives isDownload false, so the success flag is
				// false while the method returns true.
				this.DownloadCommsConfigurationSuccess = isDownload && validationResult;
			}

			else
			{
				this.DownloadCommsConfigurationSuccess = false;
			}
			return validationResult;
		}


        /// <summary>
        /// In the UI any answer other than Yes cancels; in command-line runs the change proceeds
        /// only if the apply-communication-settings flag was given, otherwise both flags are
        /// cleared.
        /// </summary>
        private void HandleGoOffline( string message, ref bool isDownload, ref bool goOffline)
		{
			if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
			{
				string windowCaption = "Connected Components Workbench";
				MessageBoxButtons buttons = MessageBoxButtons.YesNo;
				if (CCWMessageBox.Show(message, windowCaption, buttons, MessageBoxIcon.Warning) != DialogResult.Yes)
				{
					isDownload = false;
					goOffline = false;
					return;
				}
			}
			else if (!DteCommandLineFlags.IsApplyCommSetting)
			{
				isDownload = false;
				goOffline = false;
			}
		}

		#region ConnectionValidation

        /// <summary>
        /// Returns a DownloadUploadPageOption as int. In the UI the dialog runs synchronously on
        /// the captured context, so the selection is available when Send returns; command-line runs
        /// choose from the project-value flag.
        /// </summary>
        public int ShowDownloadOptionDialog(bool needPasswordReset)
		{
			DownloadUploadPageOption option = DownloadUploadPageOption.None;

			if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
			{
				CommandLinkItem item = null;

				this._uicontext.Send((o) =>
										 {
											 CommandLinkDialog cmd = new CommandLinkDialog();

											 cmd.Title = PresentationAndUIRes.DownloadConfirmationDialogTitle;
											 cmd.Message = PresentationAndUIRes.DownloadProjectNotesWarningMessage;
											 cmd.ExtendedMessage = "\n";

											 // HasUncommittedChanges chooses between the
											 // uncommitted-changes warning and the logical
											 // download warning.
											 if (this.HasUncommittedChanges())
											 {
												 cmd.ExtendedMessage += PresentationAndUIRes.RmcUncommittedDownloadWarningMsg;
											 }
											 else
											 {
												 cmd.ExtendedMessage += PresentationAndUIRes.LogicalDownloadWarningMessage;
											 }

											 if (this.GetCurrentControllerMode() != ControllerMode.Program)
											 {
												 cmd.ExtendedMessage += PresentationAndUIRes.SwitchToProgramModeMessage;
											 }

                                             if (!Micro800Utility.GetEmbeddedProjectGenerated())
											 {
												 cmd.ExtendedMessage += PresentationAndUIRes.SourceCodeNotDownloadWarningMessage;
											 }

											 // ExtendedMessage already starts with a newline here,
											 // so the separator is always added before the
											 // password-reset warning.
											 if (needPasswordReset)
											 {
												 if (!string.IsNullOrEmpty(cmd.ExtendedMessage))
												 {
													 cmd.ExtendedMessage += Environment.NewLine;
												 }

												 cmd.ExtendedMessage += PresentationAndUIRes.PasswordResetRequiredForDownloadWarning;
											 }

											 cmd.ExtendedMessage += "\n";
											 cmd.HelpTopic = "DataValue_DownloadUpload";

											 List<CommandLinkItem> items = new List<CommandLinkItem>();
								
											 items.Add(new CommandLinkItem(1, PresentationAndUIRes.DownloadProjectOnly));
											 items.Add(new CommandLinkItem(2, PresentationAndUIRes.DownloadProjectWithLogicalValue));
											
										
											 cmd.ShowDialogWindow(MainWindowWrapper.GetMainWindow(), items);

											 item = cmd.SelectedItem;
										 },
									 null);

				// Closing the dialog without a choice gives None; item IDs 1 and 2 map to project
				// only and project with values.
				if (item == null)
				{
					return (int)DownloadUploadPageOption.None;
				}

				switch (item.CommandID)
				{
					case 1:		// Download project only
						option = DownloadUploadPageOption.DownloadProject;
						break;
					case 2:		// Download project with value
						option = DownloadUploadPageOption.DownloadProjectWithValues;
						break;
					default:
						option = DownloadUploadPageOption.None;
						break;
				}
			}
			else
			{
				if (DteCommandLineFlags.IsDownloadWithProjectValue)
				{
					option = DownloadUploadPageOption.DownloadProjectWithValues;
				}
				else
				{
					option = DownloadUploadPageOption.DownloadProject;
				}
			}

			return (int)option;
		}

		/// <summary>
		/// Has no command-line branch: the dialog is always shown on the captured context.
		/// </summary>
		public int ShowUploadOptionDialog()
		{
			CommandLinkItem item = null;
			this._uicontext.Send((o) =>
									 {
										 CommandLinkDialog cmd = new CommandLinkDialog();
										 cmd.Title = ControllerStatusRes.OkayTransactionUploadConfirmCaption;
										 cmd.Message = PresentationAndUIRes.UploadConfirmationMessage;
										 cmd.HelpTopic = "UploadConfirmation";

										 List<CommandLinkItem> items = new List<CommandLinkItem>
																		   {
																			   new CommandLinkItem(1, PresentationAndUIRes.ConnectionUploadCaption),
																			   new CommandLinkItem(2, PresentationAndUIRes.UploadWithLogicalValueOption)
																		   };

										 cmd.ShowDialogWindow(MainWindowWrapper.GetMainWindow(), items);

										 item = cmd.SelectedItem;
									 },
								 null);

			DownloadUploadPageOption option = DownloadUploadPageOption.None;

			if (item == null)
			{
				return (int)option;
			}

			switch (item.CommandID)
			{
				case 1:		// Upload project only
					option = DownloadUploadPageOption.UploadProject;
					break;
				case 2:		// Upload project with values
					option = DownloadUploadPageOption.UploadProjectWithValues;
					break;
				default:
					option = DownloadUploadPageOption.None;
					break;
			}

			return (int)option;
		}

		/// <summary>
		/// Fails when no shell utilities provider is registered; false selects the download
		/// direction, and only a SUCCESS result returns true.
		/// </summary>
		internal bool DownloadLogicalValuesConfiguration()
		{
			ZalveLia_RESULT result = ZalveLia_RESULT.FAIL;

			if (this.CCWShellUtils != null)
			{
				_logger.DebugFormat("Download logical values configuration - STARTED.");
				result = Micro800Utility.ExecuteLogicalValueUploadDownload(false);
				_logger.DebugFormat("Download logical values configuration - COMPLETED with return value:{0}", result);
			}

			return result == ZalveLia_RESULT.SUCCESS ? true : false;
		}

		/// <summary>
		/// Passes true to select the upload direction of the same call.
		/// </summary>
		internal bool UploadLogicalValuesConfiguration()
		{
			if (this.CCWShellUtils != null)
			{
				_logger.DebugFormat("Upload logical values configuration - STARTED.");
				Micro800Utility.ExecuteLogicalValueUploadDownload(true);
				_logger.DebugFormat("Upload logical values configuration - COMPLETED.");
			}

			return true;
		}

		/// <summary>
		/// The type check runs before the connection check, so a wrong argument throws
		/// ArgumentException even while offline; offline it returns false.
		/// </summary>
		public bool DownloadCipObject(object obj)
		{
			bool result = false;

			CIPObject cipObject = obj as CIPObject;
			if (cipObject == null)
			{
				throw new ArgumentException("Object is null or does not derive from CIPObject.", "obj");
			}

			if (this.Connected)
			{
				result = cipObject.Download();

				if (this.Connected == false)
				{
					// Go online detected lost connection
					this.GoOffline();
				}
			}

			return result;
		}

		/// <summary>
		/// Uploads through the project's template object for the class and instance; the result is
		/// null when not connected or when no template exists.
		/// </summary>
		public object UploadCipObject(Guid classID, ushort instanceID, bool updateDeviceInfo)
		{
			CIPObject cipObject = null;

			if (this.Connected)
			{
				_logger.Debug("Upload CIP object.");

				CIPObject objTemplate = DeviceInfo.Instance.FindObject(classID, instanceID) as CIPObject;

				if (objTemplate != null)
				{
					cipObject = objTemplate.Upload(updateDeviceInfo);
				}

				if (this.Connected == false)
				{
					// Go online detected lost connection
					this.GoOffline();
				}
			}

			return cipObject;
		}

		/// <summary>
		/// Same upload with instance ID 0xFFFF.
		/// </summary>
		public object UploadCipObject(Guid classID, bool updateDeviceInfo)
		{
			return this.UploadCipObject(classID, 0xFFFF, updateDeviceInfo);
		}

		/// <summary>
		/// Reports Closed without asking the pipe when the manager flag is down; a link lost during
		/// the query sends the controller offline.
		/// </summary>
		public ConnectionStatus GetConnectionStatus()
		{
			if (this.Connected == false)
			{
				return ConnectionStatus.Closed; // No connection
			}

			ConnectionStatus connectionStatus = CCWControllerConnectionManager.Instance.PipeClient.GetConnectionStatus();

			if (this.Connected == false)
			{
				// Go online detected lost connection
				this.GoOffline();
			}

			return connectionStatus;
		}

		/// <summary>
		/// Returns 0 and leaves isTimedOut untouched when not connected.
		/// </summary>
		public ushort GetGeneralStatus(ref bool isTimedOut)
		{
			if (this.Connected == false)
			{
				return 0x00;
			}

			ushort bStatus = CCWControllerConnectionManager.Instance.PipeClient.GetGeneralStatus(ref isTimedOut);

		    if (this.Connected == false)
		    {
                // Go online detected lost connection
                this.GoOffline();
            }

            return bStatus;

		}

		/// <summary>
		/// Sends a CIPObject to the remote host.
		/// Note that this is used by Proxies so the user will not see data returned to cipParam.
		/// </summary>
		/// <param name="cipParam"></param>
		public bool SendMessage(ref PipeTransaction cipParam)
		{
			// The pipe client may update cipParam; a link lost during the call sends the
			// controller offline.
			if (this.Connected == false)
			{
				return false;
			}

			bool bSuccess = CCWControllerConnectionManager.Instance.PipeClient.SendMessage(ref cipParam);

			if (this.Connected == false)
			{
				// Go online detected lost connection
				this.GoOffline();
			}

			return bSuccess;
		}

		#endregion

		#region Handling ConnectedController State

		/// <summary>
		/// Gets the requested action or the user or automatic intervention. 
		/// </summary>
		public eVerbs StateMachineOperation { get; set; }

		/// <summary>
		/// Requests operation. Operations include go online and go offline and also 
		/// connection retention and auto commissioning operations.
		/// </summary>
		/// <param name="newOperation"></param>
		public void ChangeOperation(ConnectedController.eVerbs newOperation)
		{
			// The log reads the old operation outside the lock; the new operation only takes
			// effect at the next ChangeState or NextTransaction call, because no transaction is
			// run here.
			_logger.DebugFormat("Change operation from {0} to {1}", this.StateMachineOperation.ToString(), newOperation.ToString());

			lock (this.stateLock_)
			{
				this.StateMachineOperation = newOperation;
			}
		}

		#region Pattern and operations support for controller state handling

		/// <summary>
		/// Change state.
		/// </summary>
		/// <returns></returns>
		public bool ChangeState()
		{
			// The state step happens under stateLock_, while events and uploads run after the lock
			// is released.
			IConnectState prevState, nextState;
			lock (this.stateLock_)
			{
				prevState = this.onlineState_;
				this.onlineState_ = prevState.NextState();
				nextState = this.onlineState_;
			}

			// Check if the state changed
			bool hasChanged = nextState != prevState;

			// This branch runs whenever the resulting state is OfflineState, changed or not. With
			// Restart, the operation becomes Online so the next step reconnects, and no reset or
			// offline event happens.
			if (nextState.GetType() == typeof(OfflineState))
			{
				if (this.StateMachineOperation == eVerbs.Restart)
				{
					this.StateMachineOperation = eVerbs.Online;
				}
				else
				{
					this.ResetControllerState();
					this.OnIsOnlineChanged(new OnlineChange(this.IsOnline, this.goOnlineInAction_));
					this.LastOnlineStatus = false;
				}
			}
			else if (hasChanged && nextState.GetType() == typeof(OnlineState))
			{
				this.UploadSystemStatus(true);
				this.OnIsOnlineChanged(new OnlineChange(this.IsOnline, this.goOnlineInAction_));
				this.LastOnlineStatus = true;
			}

			return hasChanged;
		}

		/// <summary>
		/// Returns the transaction of the current state.
		/// </summary>
		public ITransaction NextTransaction()
		{
			// Returns the current state's transaction, or null when that state has nothing to do.
			lock (this.stateLock_)
			{
				return this.onlineState_.NextTransaction();
			}
		}

		/// <summary>
		/// Returns the first cached object matching the predicate, or null when none matches or the
		/// match is not of type T.
		/// </summary>
		public T FindObject<T>(Func<ICIPConfigObject, bool> predicate) where T : class, ICIPConfigObject
		{
			lock (this.stateLock_)
			{
				return this.cacheList.FirstOrDefault(predicate) as T;
			}
		}

		public bool ReplaceOrAddObject(ICIPConfigObject obj)
		{
			lock (this.stateLock_)
			{
				// Uses each cached object's Matches test to decide whether obj replaces an entry
				// or is appended.
				return Collections.ReplaceOrAdd(this.cacheList, cipObj => cipObj.Matches(obj), obj);
			}
		}

		/// <summary>
		/// Copies are made in both directions, so callers can never change the stored identity; the
		/// setter needs a non-null value because it calls DeepCopy on it.
		/// </summary>
		public IdentityObject ConnectedDeviceIdentity
		{
			get
			{
				lock (this.stateLock_)
				{
					if (this.connectedDeviceIdentity_ == null)
					{
						return null;
					}

					return this.connectedDeviceIdentity_.DeepCopy() as IdentityObject;
				}
			}
			private set
			{
				lock (this.stateLock_)
				{
					this.connectedDeviceIdentity_ = value.DeepCopy() as IdentityObject;
				}
			}
		}

		/// <summary>
		/// Null until UploadIXLConfigClass succeeds; copies are made in both directions under
		/// controllerPasswordLock_.
		/// </summary>
		public IXLConfigClass ConnectedDeviceProtectionClass
		{
			get
			{
				lock (this.controllerPasswordLock_)
				{
					if (this.controllerPasswordProtectionClass_ == null)
					{
						return null;
					}

					return this.controllerPasswordProtectionClass_.DeepCopy() as IXLConfigClass;
				}
			}
			private set
			{
				lock (this.controllerPasswordLock_)
				{
					this.controllerPasswordProtectionClass_ = value.DeepCopy() as IXLConfigClass;
				}
			}
		}

		/// <summary>
		/// Null until UploadIXLConfigObject succeeds; same copy and lock rules as the protection
		/// class.
		/// </summary>
		public IXLConfiguration ConnectedDeviceProtectionStatus
		{
			get
			{
				lock (this.controllerPasswordLock_)
				{
					if (this.controllerPasswordStatus_ == null)
					{
						return null;
					}

					return this.controllerPasswordStatus_.DeepCopy() as IXLConfiguration;
				}
			}
			private set
			{
				lock (this.controllerPasswordLock_)
				{
					this.controllerPasswordStatus_ = value.DeepCopy() as IXLConfiguration;
				}
			}
		}

		/// <summary>
		/// Set by ValidateConnectedDevice only for a minor-revision mismatch while going online for
		/// Download; ConnectedState then routes through IncompatibleRevisionState.
		/// </summary>
		public bool IsIncompatibleRevision { get; private set; }

		public bool IsPasswordCheckPassed
		{
			get
			{
				return this.passwdCheckPassed_;
			}
			private set
			{
				this.passwdCheckPassed_ = value;
			}
		}

		internal byte[] GetSavedPasswordOfDevice()
		{
			return new byte[0];
		}

		/// <summary>
		/// resourceID is passed to the pipe client together with the saved password bytes; the
		/// result is stored for CheckPasswordStatusState and returned.
		/// </summary>
		public bool CheckControllerPassword(ushort resourceID)
		{
			this.IsPasswordCheckPassed = CCWControllerConnectionManager.Instance.PipeClient.CheckControllerPassword(resourceID, this.GetSavedPasswordOfDevice());
			return this.IsPasswordCheckPassed;
		}

		/// <summary>
		/// Clears the path and cache and turns identity checking back on; it does not change
		/// onlineState_ or the stored identity.
		/// </summary>
		private void Reset()
		{
			lock (this.stateLock_)
			{
				this.cipPath_ = null;
				this.cacheList.Clear();
				this.CheckIdentity = true;
			}
		}

		/// <summary>
		/// Restart is turned into Online by ChangeState once OfflineState is reached, and GoOffline
		/// leaves it alone.
		/// </summary>
		public enum eVerbs
		{
			Offline, // Go offline and notify the client accordingly
			Online, // Go online and notify the client accordingly
			Restart // Do online cycle
		}

		public delegate void ChangeConfigSlnToTarget(string targetName);
		public delegate string GetLoadedProjectTargetName();
		/// <summary>
		/// NextState returns the same instance to stay, or a new state to move; NextTransaction
		/// returns the work that state needs, or null.
		/// </summary>
		public interface IConnectState
		{
			IConnectState NextState();

			ConnectedController Controller { get; }

			bool IsOnline { get; }

			ITransaction NextTransaction();
		}

		/// <summary>
		/// Completion status of a connection cycle.
		/// </summary>
		public class ConnectionCompletedEventArgs : EventArgs
		{
			public UserAction CurrentAction { get; set; }
		}

		#endregion

		#region IConnectState State Machine state internal classes

		/// <summary>
		/// OfflineState is a final state.
		/// </summary>
		public class OfflineState : IConnectState
		{
			public OfflineState(ConnectedController device)
			{
				this.Controller = device;
			}

			public OfflineState(IConnectState prevState)
			{
				this.Controller = prevState.Controller;
			}

			#region IConnectState Members

			/// <summary>
			/// Leaves OfflineState only when going online has been requested and a path exists.
			/// </summary>
			public ConnectedController.IConnectState NextState()
			{
				// go online only if some path is selected
				// otherwise stay offline
				if (this.Controller.StateMachineOperation == eVerbs.Online && this.Controller.HasValidSelectedPath)
				{
					return new UnconnectedState(this);
				}

				return this;
			}

			public ConnectedController Controller { get; private set; }

			public bool IsOnline
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// Going online with no path first runs SelectPathTransaction; with a path it connects.
			/// Any other operation needs no work.
			/// </summary>
			public ITransaction NextTransaction()
			{
				switch (this.Controller.StateMachineOperation)
				{
					case eVerbs.Online:
						if (string.IsNullOrEmpty(this.Controller.SelectedPath))
						{
							return new SelectPathTransaction(this.Controller);
						}
						else
						{
							return new ConnectDeviceTransaction(this.Controller);
						}
				}

				return null;
			}

			#endregion IConnectState Members
		}

		/// <summary>
		/// UnconnectedState doesn't have final state - it should lead either to online or offline depending on the type
		/// of connection and availability of a connection.
		/// It also stays in this state until the desired according to the state machine operation state change
		/// </summary>
		public class UnconnectedState : IConnectState
		{
			public UnconnectedState(ConnectedController device)
			{
				this.Controller = device;
			}

			public UnconnectedState(IConnectState prevState)
			{
				this.Controller = prevState.Controller;
			}

			#region IConnectState Members

			/// <summary>
			/// changes the state to the next state depending on the state machine operation and whether
			/// we are connected or not
			/// </summary>
			/// <returns></returns>
			public ConnectedController.IConnectState NextState()
			{
				// Online with a live link moves to ConnectedState and resets the login attempt
				// counter; otherwise it waits here. A non-Online operation without a path falls
				// back to OfflineState.
				if (this.Controller.StateMachineOperation == eVerbs.Online)
				{
					if (this.Controller.IsConnected())
					{
						this.Controller.ConnectedDeviceAuthenticationAttemptCounter = 0;
						return new ConnectedState(this);
					}
				}
				else if (this.Controller.HasValidSelectedPath == false)
				{
					// ignore the actions if we don't have either driver or valid target path
					return new OfflineState(this);
				}

				return this;
			}

			public ConnectedController Controller { get; private set; }

			public bool IsOnline
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// Keeps trying to connect while the operation is Online; any other operation gets an
			/// OfflineTransaction.
			/// </summary>
			public ITransaction NextTransaction()
			{
				switch (this.Controller.StateMachineOperation)
				{
					case eVerbs.Online:
						return new ConnectDeviceTransaction(this.Controller);
				}

				return new OfflineTransaction(this.Controller);
			}

			#endregion IConnectState Members
		}

		public class ConnectedState : IConnectState
		{
			public ConnectedState(ConnectedController device)
			{
				this.Controller = device;
			}

			public ConnectedState(IConnectState prevState)
			{
				this.Controller = prevState.Controller;
			}

			#region IConnectState Members

			public ConnectedController.IConnectState NextState()
			{
				// Identity checking switched off skips validation; IsValidTargetDevice itself
				// returns false when CheckIdentity is off, so the order of this test matters. An
				// invalid identity keeps the machine here, repeating the identity check.
				if (this.Controller.StateMachineOperation == eVerbs.Online)
				{
					// if we don't even need to check the identity or the device identity is valid,
					// proceed with the connection operation
					if (this.Controller.CheckIdentity == false || this.Controller.IsValidTargetDevice())
					{
						if (this.Controller.goOnlineInAction_ == UserAction.Download && this.Controller.IsIncompatibleRevision)
						{
							return new IncompatibleRevisionState(this);
						}

						// Expects the protection class to be uploaded by this point, since its
						// property is read directly.
						if (this.Controller.ConnectedDeviceProtectionClass.SupportsAuthentication)
						{
							return new AccessAuthenticationState(this);
						}

						return new CheckPasswordStatusState(this);
					}
				}
				else if (this.Controller.HasValidSelectedPath == false || this.Controller.IsConnected() == false)
				{
					// release connection if the device is no longer selected or connection is lost
					return new OfflineState(this);
				}

				return this;
			}

			public ConnectedController Controller { get; private set; }

			public bool IsOnline
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// While going online, the work for this state is checking the device identity.
			/// </summary>
			public ITransaction NextTransaction()
			{
				switch (this.Controller.StateMachineOperation)
				{
					case eVerbs.Online:

						return new CheckIdentityTransaction(this.Controller);
				}

				return new OfflineTransaction(this.Controller);
			}

			#endregion IConnectState Members
		}

		public class AccessAuthenticationState : IConnectState
		{
			public AccessAuthenticationState(ConnectedController device)
			{
				this.Controller = device;
			}

			public AccessAuthenticationState(IConnectState prevState)
			{
				this.Controller = prevState.Controller;
			}

			#region IConnectState Members


			public ConnectedController.IConnectState NextState()
			{
				if (this.Controller.StateMachineOperation == eVerbs.Online)
				{
					// Moves on only when the device is active and its recorded owner equals this
					// owner, so a device keyed by another owner keeps the machine here.
					if (this.Controller.ConnectedDeviceIsActive && (this.Controller.ConnectedDeviceProtectionStatus.OwnerIDString == OwnerID.MyOwnerID.ToString()))
					{
						return new CheckPasswordStatusState(this);
					}
				}
				else if (this.Controller.IsConnected() == false)
				{
					return new OfflineState(this);
				}

				return this;
			}

			public ConnectedController Controller { get; private set; }

			public bool IsOnline
			{
				get
				{
					return true;
				}
			}

			public ITransaction NextTransaction()
			{
				switch (this.Controller.StateMachineOperation)
				{
					case eVerbs.Online:

						return new AccessAuthenticationTransaction(this.Controller);
				}

				return new OfflineTransaction(this.Controller);
			}

			#endregion IConnectState Members
		}

		public class IncompatibleRevisionState : IConnectState
		{
			public IncompatibleRevisionState(ConnectedController device)
			{
				this.Controller = device;
			}

			public IncompatibleRevisionState(IConnectState prevState)
			{
				this.Controller = prevState.Controller;
			}

			#region IConnectState Members

			public ConnectedController.IConnectState NextState()
			{
				// While still online it takes the same authentication or password-check branch as
				// ConnectedState; otherwise it goes offline only when the link is gone.
				if (this.Controller.StateMachineOperation == eVerbs.Online)
				{
					if (this.Controller.ConnectedDeviceProtectionClass.SupportsAuthentication)
					{
						return new AccessAuthenticationState(this);
					}

					return new CheckPasswordStatusState(this);
				}

				if (this.Controller.IsConnected() == false)
				{
					return new OfflineState(this);
				}

				return this;
			}

			public ConnectedController Controller { get; private set; }

			public bool IsOnline
			{
				get
				{
					return true;
				}
			}

			public ITransaction NextTransaction()
			{
				switch (this.Controller.StateMachineOperation)
				{
					case eVerbs.Online:

						return new IncompatibleRevisionTransaction(this.Controller);
				}

				return new OfflineTransaction(this.Controller);
			}

			#endregion IConnectState Members
		}

		public class CheckPasswordStatusState : IConnectState
		{
			public CheckPasswordStatusState(ConnectedController device)
			{
				this.Controller = device;
			}

			public CheckPasswordStatusState(IConnectState prevState)
			{
				this.Controller = prevState.Controller;
			}

			#region IConnectState Members

			public ConnectedController.IConnectState NextState()
			{
				if (this.Controller.StateMachineOperation == eVerbs.Online)
				{
					// Waits here until CheckControllerPassword has passed.
					if (this.Controller.IsPasswordCheckPassed)
					{
						return new OnlineState(this);
					}
				}
				else if (this.Controller.HasValidSelectedPath == false)
				{
					return new OfflineState(this);
				}

				return this;
			}

			public ConnectedController Controller { get; private set; }

			public bool IsOnline
			{
				get
				{
					return true;
				}
			}

			public ITransaction NextTransaction()
			{
				switch (this.Controller.StateMachineOperation)
				{
					case eVerbs.Online:

						return new CheckPasswordstatusTransaction(this.Controller);
				}

				return new OfflineTransaction(this.Controller);
			}

			#endregion IConnectState Members
		}

		/// <summary>
		/// OnlineState doesn't have final state - it should lead either to connected or disconnected 
		/// depending on the state machine operation state change
		/// </summary>
		public class OnlineState : IConnectState
		{
			public OnlineState(ConnectedController device)
			{
				this.Controller = device;
			}

			public OnlineState(IConnectState prevState)
			{
				this.Controller = prevState.Controller;
			}

			#region IConnectState Members

			public ConnectedController.IConnectState NextState()
			{
				// Stays online while the operation is Online. When going offline is requested it
				// still stays until the path is gone or the link is down, and meanwhile
				// NextTransaction hands out OfflineTransaction.
				if (this.Controller.StateMachineOperation != eVerbs.Online)
				{
					// ignore the actions if we don't have either driver or valid target path
					if (this.Controller.HasValidSelectedPath == false || this.Controller.IsConnected() == false)
					{
						return new OfflineState(this);
					}
				}

				return this;
			}

			public ConnectedController Controller { get; private set; }

			public bool IsOnline
			{
				get
				{
					return true;
				}
			}

			public ITransaction NextTransaction()
			{
				switch (this.Controller.StateMachineOperation)
				{
					case eVerbs.Online:
						// We have online state anyway so there is nothing needs to be done. 
						return null;
				}

				// default operation involved going offline
				return new OfflineTransaction(this.Controller);
			}

			#endregion IConnectState Members

		}

		#endregion

		#endregion

		#region Connection & Device Management(moved from Connection Manager)

		internal TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.SystemStatus CurrentSystemStatus
		{
			get
			{
				// Interlocked.Exchange copies the field's current object into the local, so
				// callers get the shared status object.
				SystemStatus currentState = new SystemStatus();
				Interlocked.Exchange(ref currentState, this.previousSystemStatus_);
				return currentState;
			}
		}

		/// <summary>
		/// Disconnects the pipe unless the machine is in OfflineState or UnconnectedState, and
		/// resets path, cache and identity checking whenever it is not already offline;
		/// onlineState_ itself is not changed here.
		/// </summary>
		internal void CauseTransitionToOfflineState()
		{
			bool noPathAndNoConnection = false;
			bool needToTransitState = false;

			lock (this.stateLock_)
			{
				needToTransitState = this.onlineState_.GetType() != typeof(OfflineState);
				noPathAndNoConnection = this.onlineState_.GetType() == typeof(UnconnectedState);
			}

			if (needToTransitState)
			{
				if (noPathAndNoConnection)
				{
					_logger.Debug("Going offline - no connection to close.");
				}
				else
				{
					_logger.Debug("Going offline - issuing manual disconnect to close connection.");
					// Explicitly disconnect here 
					CCWControllerConnectionManager.Instance.PipeClient.Disconnect();
				}

				this.Reset();
			}
		}

		/// <summary>
		///  sanity check - in this case - there should be some path defined
		///  to proceed 
		/// </summary>
		internal bool HasValidSelectedPath
		{
			// A path counts as valid when it is non-null and non-empty; whitespace-only paths
			// pass.
			get
			{
				string path = this.SelectedPath;
				return path != null && path.Length > 0 ? true : false;
			}
		}

		/// <summary>
		/// selects the path to the controller and removes the previously 
		/// selected path(prompts browser first), if any. 
		/// </summary>
		public void SelectPathToDevice()
		{
			// A null result from the browser keeps the current path.
			string path = new CCWCommsUtility().BrowseForDevice();

			if (path != null)
			{
				this.SetSelectedPath(path);
			}
		}



		/// <summary>
		/// Connects to the device with the selected path through the pipe client
		/// </summary>
		internal void ConnectToDevice()
		{
			// The path is read under the lock, but the pipe call is made outside it; a null path
			// does nothing.
			string path;
			lock (this.stateLock_)
			{
				path = this.cipPath_;
			}
			
			if (path != null)
			{
				_logger.DebugFormat("Micro800ConnectedController: connect");

				string connectStr = this.ConnectStrConvert();
				CCWControllerConnectionManager.Instance.PipeClient.SetCIPPath(path, connectStr);
			}
		}

		/// <summary>
		/// Determines which type of Comm Browser will be used by the pipe server
		/// </summary>
		/// <returns></returns>
		private String ConnectStrConvert()
		{
			// Picks the communication browser type name for the configured edition; any other
			// edition gives an empty string.
			String cbname = String.Empty;
			switch (PreferencesRSLinxEdition.GetCurrentRSLinxEdition())
			{
				case RSLinxEdition.RSLC:
					cbname = "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser";
					break;
				case RSLinxEdition.Enterprise:
					cbname = "LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser";
					break;
			}
			return cbname;
		}


		/// <summary>
		/// Does a GetAttribute_AII of the IXL identity object.
		/// </summary>
		internal void UploadIdentityObject()
		{
			// The setter stores a deep copy of the uploaded identity.
			IdentityObject identityObject = DeviceInfo.AdHocUploadIdentity();

			this.ConnectedDeviceIdentity = identityObject;
		}

		/// <summary>
		/// Does a HTTP Read of the IXL Config Class.
		/// </summary>
		internal bool UploadIXLConfigClass()
		{
			// On failure the previously stored protection class is kept and false is returned.
			IXLConfigClass configClass = DeviceInfo.UploadIXLConfigClass();

			if (configClass != null)
			{
				this.ConnectedDeviceProtectionClass = configClass;
				_logger.DebugFormat("UploadIXLConfigClass completed. Revision: {0}{1}.", configClass.Revision.ToString(),
					configClass.SupportsAuthentication ? " - supports protection" : string.Empty);
				return true;
			}
			else
			{
				_logger.DebugFormat("UploadIXLConfigClass failed.");
				return false;
			}
		}

		/// <summary>
		/// Does a HTTP Read of the IXL Config Object.
		/// </summary>
		internal bool UploadIXLConfigObject()
		{
			// Retrieve the configuration parameters
			IXLConfiguration configObject = DeviceInfo.UploadIXLConfig();

			// On failure the previously stored protection status is kept and false is returned.
			if (configObject != null)
			{
				this.ConnectedDeviceProtectionStatus = configObject;
				_logger.DebugFormat("UploadIXLConfigObject completed. KeyedState: {0}.", configObject.KeyedState.ToString());
				return true;
			}
			else
			{
				_logger.DebugFormat("UploadIXLConfiguration failed.");
				return false;
			}
		}        

		/// <summary>
		/// Updates and evaluates the identity of the connected device
		/// </summary>
		/// <returns></returns>
		internal int ValidateConnectedDevice()
		{
			// Cleared on each call, so only the latest validation decides the
			// IncompatibleRevisionState route.
			this.IsIncompatibleRevision = false;

			// A missing identity or product code 0 is reported as an invalid identity object.
			if (this.connectedDeviceIdentity_ == null || this.connectedDeviceIdentity_.ProductCode == 0)
			{
				return ERR_INVALID_IDENTITY_OBJ;
			}

			// Any device type other than 14 is rejected before compatibility is checked.
			if (this.connectedDeviceIdentity_.ProductID.DeviceType != 14)
			{
				return ERR_NOT_A_MICRO800_CONTROLLER;
			}

			CIPProductID.DeviceCompatibilityCode revisionCompatibility = CIPProductID.GetConnectionCompatibilityCode(connectedDeviceIdentity_.ProductID, DeviceInfo.Instance.Controller.ProductID);

			if (revisionCompatibility != CIPProductID.DeviceCompatibilityCode.OK)
			{
				// Any difference in revision, product type or product code refuses the connection
				// with ERR_INCOMPATIBLE_CONTROLLER, regardless of minor-revision flags.
				if (
					(revisionCompatibility & CIPProductID.DeviceCompatibilityCode.Revision) != 0 ||
					(revisionCompatibility & CIPProductID.DeviceCompatibilityCode.ProductType) != 0 ||
					(revisionCompatibility & CIPProductID.DeviceCompatibilityCode.ProductCode) != 0)
				{
					// Do not allow connection - different DeviceType, ProductCode or major revision
					return ERR_INCOMPATIBLE_CONTROLLER;
				}

				// Only a minor-revision difference reaches here: for example a simulator gives 5,
				// a Download go-online sets IsIncompatibleRevision and returns 0, and any other
				// action gives 4.
				if ((revisionCompatibility & CIPProductID.DeviceCompatibilityCode.MinorRev) == CIPProductID.DeviceCompatibilityCode.MinorRev)
				{
					if (DeviceInfo.Instance.Controller.IsSimulator())
					{
						return ERR_INCOMPATIBLE_SIMULATOR;
					}
					else
					{
						// Going online for download - flag the minor revision incompatibility
						if (this.goOnlineInAction_ == UserAction.Download)
						{
							this.IsIncompatibleRevision = true;
						}
						else
						{
							return ERR_INCOMPATIBLE_REVISION;
						}
					}
				}
			}

			// Still all good - we are connected with a valid identity
			return ERR_NONE;
		}

		/// <summary>
		/// Returns true if identity check is required and the connected device has a valid identity.
		/// </summary>
		/// <returns></returns>
		internal bool IsValidTargetDevice()
		{
			lock (this.stateLock_)
			{
				// validate the identity as well - we don't want to connect with an unsupported controller
				if (this.CheckIdentity && this.ValidateConnectedDevice() == ERR_NONE)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// returns the error code of the connected device identification
		/// </summary>
		/// <returns></returns>
		internal int IdentityCheckErrorCode()
		{
			// Without an identity it reports ERR_INVALID_IDENTITY_OBJ without running the
			// validation.
			lock (this.stateLock_)
			{
				if (this.connectedDeviceIdentity_ != null)
				{
					return this.ValidateConnectedDevice();
				}
			}

			return ERR_INVALID_IDENTITY_OBJ;
		}

		#endregion

		#region Download/Upload

		/// <summary>
		/// Performs the individual steps to download into the controller
		/// </summary>
		/// <returns></returns>
		public bool PerformDownload()
		{
			// Errors from a previous download are cleared first. The Online target needs an online
			// state to download, Simulation counts as success with nothing sent, and the Online
			// target while offline returns false.
			bool downLoadStatus = false;
			DeviceInfo.Instance.DownloadErrors.Clear();

			if (this.IsConfigSlnTargetOnline && this.IsOnline)
			{
				_logger.DebugFormat("SELDALOR.VSX: Download before Execution: Controller Config Download");
				// Config Download
				downLoadStatus = DeviceInfo.Instance.DownloadConfiguration();
				_logger.DebugFormat("SELDALOR.VSX: Download before Execution: Controller Config Download - COMPLETED");
			}
			else if (this.CurrentConfigSolutionTarget == ConfigSolutionsTarget.Simulation)
			{
				_logger.WarnFormat("SELDALOR.VSX: Target Selected is Simulation : Nothing to download");
				downLoadStatus = true;
			}


			return downLoadStatus;
		}

		/// <summary>
		/// Performs the indiviual steps to upload into the controller
		/// </summary>
		/// <returns></returns>
		public bool PerformUpload()
		{
			bool uploadStatus = false;

			if (this.IsConfigSlnTargetOnline && this.IsOnline)
			{
				_logger.DebugFormat("SELDALOR.VSX: Upload after Execution: Performing Controller Config Upload");
				// The discovery request set by FinishUpload is passed to the configuration upload.
				uploadStatus = DeviceInfo.Instance.UploadConfiguration(DownloadUploadMgr.DiscoverAfterUpload);
				_logger.DebugFormat("SELDALOR.VSX: Upload after Execution: Controller Config Upload - COMPLETED");
			}
			else if (this.CurrentConfigSolutionTarget == ConfigSolutionsTarget.Simulation)
			{
				_logger.WarnFormat("SELDALOR.VSX: Target Selected is Simulation : Nothing to Upload");
				uploadStatus = true;
			}

			return uploadStatus;
		}

		#endregion

		#endregion

		#region Status handling mitigation. Should not change
		/// <summary>
		/// Names compared by IsMicro800Context to decide whether the selected project belongs to
		/// this controller family.
		/// </summary>
		private const string MICRO800CAMLIB_TYPE = "SELDALOR.Micro800CamLibrary.Micro800CamLibrary";
		private const string MICRO800PROJECT_TYPE = "Controller";

		public bool EnableUpload
		{

			// Recomputed only while a CAM project is selected; otherwise the last computed value
			// is returned. No PropertyChanged is raised here.
			get
			{
				if (AcfUtil.GetSelectedCamProject() != null)
				{
					this._enableUpload = this.GetUploadStatus();
				}
				
				return this._enableUpload;
			}
		}
		private bool _enableUpload = false;

		/// <summary>
		/// Upload needs the Online target, no operation in progress, a Micro800 project and no
		/// debug session, and is refused while the controller reports download mode.
		/// </summary>
		private bool GetUploadStatus()
		{
			if (!this.IsConfigSlnTargetOnline)
			{
				return false;
			}

			if (DownloadUploadMgr.InProgress)
			{
				return false;
			}
			if (!this.IsMicro800Context())
			{
				return false;
			}
			if (this.Debugging)
			{
				return false;
			}

			if (this.IsOnline && this.CurrentSystemStatus.IsInDownload)
			{
				return false;
			}

			return true;
		}

		public bool EnableDownload
		{
			get
			{
				// Recomputed only while a CAM project is selected, and
				// PropertyChanged("EnableDownload") is raised only when the value flips.
				if (AcfUtil.GetSelectedCamProject() != null)
				{
					bool value = this.GetDownloadStatus();
					if (this._enableDownload != value)
					{
						this._enableDownload = value;
						this.NotifyPropertyChanged("EnableDownload");
					}
					
				}
				return this._enableDownload;
			}
		}
		private bool _enableDownload = false;

		/// <summary>
		/// Same as upload except that download mode on the controller does not block a download.
		/// </summary>
		private bool GetDownloadStatus()
		{
			if (!this.IsConfigSlnTargetOnline)
			{
				return false;
			}

			if (DownloadUploadMgr.InProgress)
			{
				return false;
			}
			if (!this.IsMicro800Context())
			{
				return false;
			}
			if (this.Debugging)
			{
				return false;
			}

			return true;
		}

		public bool EnableOnlineChange
		{
			// Computed on every read without caching; it also needs the controller resource to be
			// started according to the last status.
			get
			{
				if (!this.IsConfigSlnTargetOnline)
				{
					return false;
				}

				if (DownloadUploadMgr.InProgress)
				{
					return false;
				}
				if (!this.IsMicro800Context())
				{
					return false;
				}
				if (!this.ControllerState.IsResourceStarted)
				{
					return false;
				}

				return true;
			}
		}

		public bool EnableDebug
		{
			get
			{
				if (AcfUtil.GetSelectedCamProject() != null)
				{
					this._enableDebug = this.GetDebugStatus();
				}

				return this._enableDebug;
			}
		}
		private bool _enableDebug = false;

		/// <summary>
		/// Debug needs the Online target, no operation in progress, an up-to-date and clean
		/// compilation, an online state, a started resource and a Micro800 project.
		/// </summary>
		private bool GetDebugStatus()
		{
			if (!this.IsConfigSlnTargetOnline)
			{
				return false;
			}

			if (DownloadUploadMgr.InProgress)
			{
				return false;
			}
			if (!this.IsCompilationUpToDate)
			{
				return false;
			}
			if (this.IsProjectDirty)
			{
				return false;
			}
			if (!this.IsOnline)
			{
				return false;
			}
			if (!this.ControllerState.IsResourceStarted)
			{
				return false;
			}
			if (!this.IsMicro800Context())
			{
				return false;
			}

			return true;
		}

		public bool EnableBuild
		{
			get
			{
				if (AcfUtil.GetSelectedCamProject() != null)
				{
					this._enableBuild = this.GetBuildStatus();
				}

				return this._enableBuild;
			}
		}
		private bool _enableBuild = false;

		/// <summary>
		/// Building does not depend on the configuration target; only an operation in progress, a
		/// debug session or a foreign project block it.
		/// </summary>
		private bool GetBuildStatus()
		{
			if (DownloadUploadMgr.InProgress)
			{
				return false;
			}
			if (this.Debugging)
			{
				return false;
			}
			if (!this.IsMicro800Context())
			{
				return false;
			}

			return true;
		}
		public bool IsMicro800Context()
		{
			// Uses the current project's name when one is selected, otherwise the CAM project's
			// runtime type name, and accepts either constant ignoring case.
			IAcfCamProject camProject = AcfUtil.GetSelectedCamProject();
			if (camProject == null)
			{
				return false;
			}
			IAcfProject acfProject = AcfUtil.GetCurrentSelectedProject();
			string typeName = (acfProject != null) ? acfProject.Name : camProject.GetType().ToString();
			bool isController = typeName.Equals(MICRO800PROJECT_TYPE, StringComparison.OrdinalIgnoreCase);
			bool isCamLibrary = typeName.Equals(MICRO800CAMLIB_TYPE, StringComparison.OrdinalIgnoreCase);

			return isController || isCamLibrary;
		}



		#region IMicro800ConnectedController Members

		/// <summary>
		/// Indicates whether the upload process has finished
		/// </summary>
		public bool UploadFinished { get; set; }

		/// <summary>
		/// Keeps track of the download upload and related operations in Micro800 project
		/// </summary>
		public DownloadUploadManager DownloadUploadMgr { get; private set; }

		#endregion

		#endregion

		#region DownloadUpload/Micron Device Specific

		/// <summary>
		/// Sets the device to download mode
		/// </summary>
		/// <returns></returns>
		internal bool SetControllerToDownload()
		{
			// Whatever GetSavedPasswordOfDevice returns is sent with the download-mode request.
			byte[] savedPassword = GetSavedPasswordOfDevice();

			bool bstatus = CCWControllerConnectionManager.Instance.PipeClient.DownloadMode(savedPassword);

			return bstatus;
		}

		/// <summary>
		/// Changes the operation mode of the controller to Run
		/// </summary>
		/// <returns></returns>
		public bool SetControllerModeToRun()
		{
			return this.SetControllerSoftMode(SoftModeChange.Run, true);
		}

		/// <summary>
		/// Changes the operation mode of the controller to Program
		/// </summary>
		/// <returns></returns>
		public bool SetControllerModeToProgram()
		{
			return this.SetControllerSoftMode(SoftModeChange.Program, true);
		}

		/// <summary>
		/// Changes the operation mode of the controller
		/// </summary>
		/// <param name="desiredMode"></param>
		/// <returns></returns>
		internal bool SetControllerSoftMode(SoftModeChange desiredMode, bool resumeScanning)
		{
			// NoChange or an offline state returns false without touching scanning.
			if (desiredMode == SoftModeChange.NoChange)
			{
				return false;
			}

			if (!this.IsOnline)
			{
				return false;
			}

			// Stop Scanning to prevent connection.DisConnect() method from throwing an exception.
			this.ScanManager.Stop();

			// The status sent carries only the soft mode change; for example Run maps to
			// PPICDConstants.SoftModeChange.Run.
			TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.SystemStatus autoModeState = new SystemStatus();
			PPICDConstants.SoftModeChange descModeAsSoftModeChange = PPICDConstants.SoftModeChange.NoChange;

			if (desiredMode == SoftModeChange.Run)
			{
				descModeAsSoftModeChange = PPICDConstants.SoftModeChange.Run;
			}
			else if (desiredMode == SoftModeChange.Program)
			{
				descModeAsSoftModeChange = PPICDConstants.SoftModeChange.Program;
			}

			autoModeState.SoftModeChange = descModeAsSoftModeChange;

			// Refresh and optionally fire the event
			bool success = this.DownloadSystemStatus(autoModeState, true);

			// After download resume scanning!
			if (resumeScanning && this.IsOnline)
			{
				this.ScanManager.Start();
			}

			return success;
		}

		/// <summary>
		/// InProgress is part of the controller state, so a change raises ControllerStateChanged
		/// with the previous status and the current user action, without uploading new status.
		/// </summary>
		private void InProgressChanged_EventHandler(object sender, EventArgs e)
		{
			// Refresh controller state since InProgress is one of the state variables
			SystemStatus prevState = new SystemStatus();
			Interlocked.Exchange(ref prevState, this.previousSystemStatus_);

			this.OnControllerStateChanged(new ControllerStateChange(ControllerStateChangeHint.UserActionChanged,
																 prevState,
																 this.CurrentConfigSolutionTarget == ConfigSolutionsTarget.Online ? DownloadUploadMgr.InProgressUserAction : this.SimulationMgr.CurrentUserAction));
		}

		#endregion

		#region Simple properties

		/// <summary>
		/// Determines whether the connected device identity will be verified
		/// </summary>
		public bool CheckIdentity { get; private set; }

		/// <summary>
		/// Captures the last online status reached by the state machine
		/// </summary>
		public bool LastOnlineStatus { get; private set; }

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Does nothing when there are no subscribers.
		/// </summary>
		protected void NotifyPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				PropertyChangedEventArgs eventArgs = new PropertyChangedEventArgs(propertyName);
				this.PropertyChanged(this, eventArgs);
			}
		}

		#endregion

		#region Controller Image Info Methods


		/// <summary>
		/// Both image infos are null while offline or before the first refresh after going online.
		/// </summary>
		public IIsa5ResourceImageInfo RunningImageInfo
		{
			get
			{
				return this._cachedRunningImageInfo;
			}
		}

		public IIsa5ResourceImageInfo StoredImageInfo
		{
			get
			{
				return this._cachedStoredImageInfo;
			}
		}

		/// <summary>
		/// Compares the running crc with the stored crc of the controller.  If they're different, then the
		/// controller has new projects in ram that have not been stored.  This indicates that the downloaded
		/// project does not match what is actually stored in the controller, so we should refresh the webpages
		/// </summary>
		/// <returns></returns>
		public bool HasUncommittedChanges()
		{
			if (!this.IsOnline)
			{
				return false;
			}

            // Then check the image info
            if (this._cachedRunningImageInfo == null)
            {
                throw new ApplicationException("Failed to get running image info from controller");
            }
            if (this._cachedStoredImageInfo == null)
            {
                throw new ApplicationException("Failed to get stored image info from controller");
            }

            // If the crcs match, there are not outstanding changes
            if (this._cachedStoredImageInfo.Crc != 0 && !AcfUtil.IsImageInfoMatch(this._cachedRunningImageInfo, this._cachedStoredImageInfo))
            {
                return true;
            }
            
			return false;
		}
		#endregion

		#region Misc

		public event EventHandler IsDebugModeChanged;
		public event EventHandler IsBuildModeChanged;
		public event EventHandler IsBuildBegan;
		public event EventHandler IsBuildDone;
		
		public event EventHandler IsDownloadDone;
		public event EventHandler IsDownloadingModeChanged;
		public event EventHandler IsUploadingModeChanged;
		

		/// <summary>
		/// Stored as 1 or 0 so Interlocked.Exchange can write it; the getter reads the value the
		/// same way.
		/// </summary>
		public bool Downloading
		{
			get
			{
				long status = 0;
				Interlocked.Exchange(ref status, this._downloading);
				return status != 0 ? true : false;
			}
			private set
			{
				long status = value ? 1 : 0;
				Interlocked.Exchange(ref this._downloading, status);
			}
		}

		public bool Uploading
		{
			get
			{
				return this._uploading;
			}
			private set
			{
				this._uploading = value;
			}
		}

		public bool Building
		{
			get
			{
				long status = 0;
				Interlocked.Exchange(ref status, this._building);
				return status != 0 ? true : false;
			}
			private set
			{
				long status = value ? 1 : 0;
				Interlocked.Exchange(ref this._building, status);
			}
		}
		/// <summary>
		/// Unlike the other progress flags, this setter is public.
		/// </summary>
		public bool OnlineChanging
		{
			get
			{
				long status = 0;
				Interlocked.Exchange(ref status, this._onlineChanging);
				return status != 0 ? true : false;
			}
			set
			{
				long status = value ? 1 : 0;
				Interlocked.Exchange(ref this._onlineChanging, status);
			}
		}
		#endregion misc

		#region Download Refectiony

		/// <summary>
		/// Does nothing unless the compilation is up to date.
		/// </summary>
		public void ExecuteDownload()
		{
			if (Micro800Utility.IsCompilationUpToDate())
			{
				Micro800Utility.ExecuteDownload();
			}
		}

		private void OnBuildDone(EnvDTE.vsBuildScope Scope, EnvDTE.vsBuildAction Action)
		{
			// Post-clean fires build done event even though not building. Ignore the event.
			if (Action == EnvDTE.vsBuildAction.vsBuildActionClean)
			{
				return;
			}

			_logger.InfoFormat("OnBuildDone");

			// The manager is told first, then the flag is cleared and the build events and
			// PropertyChanged are raised.
			this.FinishBuild();
			this.Building = false;
			this.OnBuildModeChanged(new BuildChangeArgs(this.Building));
			this.HandleBuildDone(new BuildChangeArgs(false));
			this.NotifyPropertyChanged("ConnectedController.BuildDone");
		}

		private void OnBuildBegin(EnvDTE.vsBuildScope Scope, EnvDTE.vsBuildAction Action)
		{
			// Empty the task list from the previous build
			ICCWBridgeManagerServer server = CCWSingleton.Instance.GetCCWBridgeManagerServer();
			if (server != null)
			{
				IErrorTaskService taskmgr = server.GetValue(CCWBridgeManagerConstants.ErrorTaskService) as IErrorTaskService;
				if (taskmgr != null)
				{
					taskmgr.Clear();
				}
			}


			// Post-clean fires build done event even though not building. Ignore the event.
			if (Action == EnvDTE.vsBuildAction.vsBuildActionClean)
			{
				return;
			}

			this.HandleBuildBegan(new BuildChangeArgs(true));


			// Reset validation state of RecipeConfig/DatalogConfig variables before the build

			if (server != null)
			{
				DatalogObject dlgObj = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_DatalogConfig, 0xFFFF) as DatalogObject;

				if (dlgObj != null)
				{
					if (dlgObj.DLG_Manager.DatalogConfig.DLGRCP_Set != null)
					{
						foreach (TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP.DLGRCP_Set dlgRcp_set in dlgObj.DLG_Manager.DatalogConfig.DLGRCP_Set)
						{
							dlgRcp_set.ErrorMsg = string.Empty;
							dlgRcp_set.Valid = true;
						}
					}
				}

				RecipeObject rcpObj = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_RecipeConfig, 0xFFFF) as RecipeObject;

				if (rcpObj != null)
				{
					if (rcpObj.RCP_Manager.RecipeConfig.DLGRCP_Set != null)
					{
						foreach (TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP.DLGRCP_Set dlgRcp_set in rcpObj.RCP_Manager.RecipeConfig.DLGRCP_Set)
						{
							dlgRcp_set.ErrorMsg = string.Empty;
							dlgRcp_set.Valid = true;
						}
					}
				}
			}

			_logger.InfoFormat("OnBuildBegin");
			// Start is forwarded before Building is set, and the build events follow.
			this.StartBuild();
			this.Building = true;

			this.OnBuildModeChanged(new BuildChangeArgs(this.Building));
			this.NotifyPropertyChanged("ConnectedController.BuildBegin");
		}

		#endregion

		#region IS_IN_DOWNLOAD Refectoring - Debugging 'n Fiends

		/// <summary>
		/// Subscribed only during an online debug session; losing the online state then ends the
		/// session through StopDebugging.
		/// </summary>
		private void IsOnlineChanged_EventHandler(object sender, EventArgs args)
		{
			if (this.Debugging && !this.IsOnline)
			{
				// Disconnection during a debug session should inform the user. 
				// But still stop the debug session
				_logger.InfoFormat("Stopping Debug Session - connection lost");
				if (this.StopDebugging != null)
				{
					this.StopDebugging();
				}
			}
		}

		/// <summary>
		/// Stored as 1 or 0 so Interlocked.Exchange can write it.
		/// </summary>
		public bool Debugging
		{
			get
			{
				long status = 0;
				Interlocked.Exchange(ref status, this._debugging);
				return status != 0 ? true : false;
			}
			private set
			{
				long status = value ? 1 : 0;
				Interlocked.Exchange(ref this._debugging, status);
			}
		}

		private void OnDebugModeChanged(AcfDBGMODE dbgMode)
		{
			_logger.InfoFormat("Debug Session change notification - {0}", dbgMode.ToString());

			// Design mode means the debugger stopped: the online handler is removed, the manager
			// finishes debugging, and the flag and event are cleared.
			if (dbgMode == AcfDBGMODE.DBGMODE_Design)
			{
				// The Debugger can be stopped without calling us - always call the stop
				if (this.Debugging)
				{
					_logger.InfoFormat("Ending Debug Session");
					this.IsOnlineChanged -= new EventHandler(this.IsOnlineChanged_EventHandler);
					this.FinishDebug();
					this.Debugging = false;
					this.OnIsDebugModeChanged(new DebugChangeArgs(this.Debugging));
				}
			}
			else
			{
				// Any other mode starts a session once; for the Online target it is kept only if
				// the manager now reports Debug while online, otherwise it is stopped and the flag
				// cleared again.
				if (!this.Debugging)
				{
					this.Debugging = true;
					this.OnIsDebugModeChanged(new DebugChangeArgs(this.Debugging));
					this.StartDebug();

					// If it was not caused by us (i.e. programmer got into device monitor
					// later)
					if (this.IsConfigSlnTargetOnline)
					{
						if (DownloadUploadMgr.InProgressUserAction == UserAction.Debug && this.IsOnline)
						{
							_logger.InfoFormat("Starting Debug Session");
							// Removing before adding keeps exactly one subscription; removing a
							// handler that was never added has no effect.
							this.IsOnlineChanged -= new EventHandler(this.IsOnlineChanged_EventHandler);
							this.IsOnlineChanged += new EventHandler(this.IsOnlineChanged_EventHandler);
						}
						else
						{
							_logger.InfoFormat("Cancelling Debug Session");
							if (this.StopDebugging != null)
							{
								this.StopDebugging();
							}
							this.Debugging = false;
							this.OnIsDebugModeChanged(new DebugChangeArgs(this.Debugging));
						}
					}
				}
			}
		}

		protected virtual void OnIsDebugModeChanged(DebugChangeArgs e)
		{
			if (this.IsDebugModeChanged != null)
			{
				this.IsDebugModeChanged(this, e);
			}

			this.NotifyPropertyChanged("ConnnectedController.DebugModeChanged");
		}

		protected virtual void OnBuildModeChanged(BuildChangeArgs e)
		{
			if (this.IsBuildModeChanged != null)
			{
				this.IsBuildModeChanged(this, e);
			}

			this.NotifyPropertyChanged("ConnnectedController.BuildModeChanged");
		}

		protected virtual void OnDownloadingModeChanged(DownloadUploadChangeArgs e)
		{
			if (this.IsDownloadingModeChanged != null)
			{
				this.IsDownloadingModeChanged(this, e);
			}

			this.NotifyPropertyChanged("ConnnectedController.DownloadingModeChanged");
		}

		/// <summary>
		/// Unlike the other raisers here, this one does not raise PropertyChanged.
		/// </summary>
		protected virtual void OnDownloadDone(EventArgs e)
		{
			if (this.IsDownloadDone != null)
			{
				this.IsDownloadDone(this, e);
			}
		}

		protected virtual void OnUploadingModeChanged(DownloadUploadChangeArgs e)
		{
			if (this.IsUploadingModeChanged != null)
			{
				this.IsUploadingModeChanged(this, e);
			}

			this.NotifyPropertyChanged("ConnnectedController.UploadingModeChanged");
		}

		/// <summary>
		/// Build began and build done are raised without a PropertyChanged notification of their
		/// own.
		/// </summary>
		protected virtual void HandleBuildDone(BuildChangeArgs e)
		{
			if (this.IsBuildDone != null)
			{
				this.IsBuildDone(this, e);
			}
		}

		protected virtual void HandleBuildBegan(BuildChangeArgs e)
		{
			if (this.IsBuildBegan != null)
			{
				this.IsBuildBegan(this, e);
			}
		}
		#endregion
	}
}
