using System;
using System.Collections.Generic;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ModelInterface.ScannerTask;
using TORLELIX.Utility;
using OnlineOfflineAction = TORLELIX.ModelInterface.Comms.OnlineOfflineAction;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// Connection to one physical device. GoOnline is made of the step methods SelectOnlinePath,
    /// ConnectToDevice, CheckIdentity and Authenticate.
    /// </summary>
    public interface IOnlineSession
    {
        #region Properties and Reference Data

        /// <summary>
        /// Text that identifies the connected device.
        /// </summary>
        string IdentityString{get;}

        #endregion

        #region Methods and Behaviors

        /// <summary>
        /// GoOnline will select an RSLinx network path, identity the device and establish
        /// connection with the device.
        /// </summary>
        /// <returns></returns>
        bool GoOnline();

        /// <summary>
        /// Selects the network path; IsOnlinePathValid reports whether this succeeded.
        /// </summary>
        bool SelectOnlinePath();

        /// <summary>
        /// Connects over the selected path; needs SelectOnlinePath to have succeeded first.
        /// </summary>
        bool ConnectToDevice();

        /// <summary>
        /// Checks that the connected device matches the expected identity before any transfer.
        /// </summary>
        bool CheckIdentity();

        /// <summary>
        /// Authenticates the connection; on success IsConnAuthenticated becomes true.
        /// </summary>
        bool Authenticate();

        /// <summary>
        /// GoOffline will tear down the connection with the device.
        /// </summary>
        /// <returns></returns>
        void GoOffline();

        /// <summary>
        /// Download a previously specified configuration to the device
        /// </summary>
        /// <returns></returns>
        bool Download();

        /// <summary>
        /// Upload a configuration from the device 
        /// </summary>
        /// <returns></returns>
        bool Upload();

        /// <summary>
        /// Verify the configuration in the device
        /// </summary>
        /// <returns></returns>
        bool Verify();

        /// <summary>
        /// Upload working configuration of the device, after this operation success,
        /// view will update automatically.
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        bool UploadConfiguration(IEnumerable<IConfigObject> config);

        /// <summary>
        /// Download working configuration to the device.
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        bool DownloadConfiguration(IEnumerable<IConfigObject> config);

        /// <summary>
        /// Download an configuration object to the device
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool DownloadCIPObject(IConfigObject obj);

        /// <summary>
        /// Upload an configuration object from the device
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool UploadCIPObject(IConfigObject obj);

        /// <summary>
        /// Upload an configuration object from the device
        /// </summary>
        /// <param name="objKey"></param>
        /// <returns></returns>
        IConfigObject UploadRevertedCIPObject(string objKey);

        /// <summary>
        /// Uploads the object with the given key and returns it as a new instance.
        /// </summary>
        IConfigObject UploadCIPObject(string objKey);

        /// <summary>
        /// Refresh an configuration object from the device.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool UploadCIPObject(ref IConfigObject obj, string objKey);

        /// <summary>
        /// Execute an xml-described action
        /// </summary>
        /// <param name="action"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        int ExecuteAction(OnlineActions action, IConfigObject obj);

        /// <summary>
        /// This is the entry point to implement serivice invoke
        /// </summary>
        /// <param name="serviceCode"></param>
        /// <param name="obj"></param>
        /// <param name="data"></param>
        /// <param name="attributeId"></param>
        /// <returns></returns>
        int ExecuteOperation(int serviceCode, 
            IConfigObject obj, byte[] data,
                            ushort attributeId = 0xFFFF);

        /// <summary>
        /// IsOnline, IsOnlinePathValid and IsConnected each report a separate stage of going
        /// online.
        /// </summary>
        bool IsOnline { get; }
        bool IsOnlinePathValid { get; }
        bool IsConnected { get; }
        bool IsDeviceEmpty { get; }
        bool IsPasswordSupportted { get; }

        /// <summary>
        /// True only after Authenticate has succeeded on the current connection.
        /// </summary>
        bool IsConnAuthenticated { get; }

        /// <summary>
        /// The online or offline action currently in progress.
        /// </summary>
        OnlineOfflineAction CurrentOnlineOfflineAction { get; }

        //used by OnlineSesionManager
        EventHandler<OnlineOfflineActionTriggeredEventArgs> OnlineOfflineActionTriggered { get; set; }
        /// <summary>
        /// These handlers are properties, not events, so assigning one replaces any handler already
        /// set.
        /// </summary>
        EventHandler<OnlineChangeEventArgs> IsOnlineChanged { get; set; }

        /// <summary>
        /// Handler to call when the connection is closed from the device side.
        /// </summary>
        void OnConnectonClosed(object sender, EventArgs args);
        //properties for the monitoring of device state

        EventHandler<StateChangedEventArgs> DeviceStateChanged { get; set; }
        /// <summary>
        /// Starts periodic polling; the result is reported through DeviceStateChanged.
        /// </summary>
        void MonitorDeviceState();

        EventHandler<DiagnosticDataChangedEventArgs> DiagnosticDataChanged { get; set; }
        /// <summary>
        /// Starts periodic polling; the result is reported through DiagnosticDataChanged.
        /// </summary>
        void MonitorDiagnosticData();

        /// <summary>
        /// The device may be in empty, gsrswitch or installed states, this method will change it into the specified mode(Program or Run).
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        bool ChangeDeviceMode(SystemStatusValueConsts.DeviceModes mode);
        /// <summary>
        /// True when the device is currently in the given mode.
        /// </summary>
        bool IsDeviceInMode(SystemStatusValueConsts.DeviceModes epectedMode);

        /// <summary>
        /// The ScanManager that manages the periodical send/retrieve transactions of the online device.
        /// </summary>
        IScanManager ScanMgr { get; }
        /// <summary>
        /// The three members below describe what the running state machine is doing.
        /// </summary>
        bool IsStateMgrInProgress { get; } //in middle of any StateMachine
        UserAction CurStateMgrUserAction { get; } //the userAction of current StateMachine
        string OnlinePath { get; } //the OnlinePath of current Session 
        UserAction CurUserAction { get; } //the last user action issued
        /// <summary>
        /// Password methods return false and put the reason in errorMsg. Change, clear and verify
        /// need the current password.
        /// </summary>
        bool SetPassword(string newPassword, out string errorMsg);
        bool ChangePassword(string latestPassword, string newPassword, out string errorMsg);
        bool ClearPassword(string latestPassword, out string errorMsg);
        bool VerifyPassword(string latestPassword, out string errorMsg);
        bool HasPasswordProtection { get; set; }
        /// <summary>
        /// Raised when password protection is turned on or off.
        /// </summary>
        event EventHandler<BoolEventArgs> PasswordChanged;

        //added for accessing USB value
        bool IsUserQuotaExceeded { get; }

        /// <summary>
        /// Port through which the device is currently connected; None when no port is known.
        /// </summary>
        PortType GetCurrentPortType();

        /// <summary>
        /// To see if the current port is Ethernet to determine the UI representation.
        /// </summary>
        bool IsCurrentEthernetPort { get; }        

        /// <summary>
        /// goOffline tells the caller whether it must disconnect after the new port settings take
        /// effect.
        /// </summary>
        bool DownloadPortSettings(bool ignoreChanges, out bool goOffline);
        #endregion
    }
}
