using System;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Enumerates the various states that a controller can be left in once the user decides to go online.
    /// This states will dictate what actions the device information needs to do
    /// to establish a connection with the physical device either from the online event
    /// or from the clicking menu items while being online.
    /// </summary>
    public enum UserAction
    {
        /// <summary>
        /// Idle state, will not get device information
        /// </summary>
        Idle = 0,
        /// <summary>
        /// Download state, Get Identity and disable some services during download.
        /// Download state user choose no to keep getting online will transfer to idle state
        /// </summary>
        Download = 1,
        /// <summary>
        /// Upload state, Get Identity and disable some services during the uploading
        /// </summary>
        Upload = 2,
        /// <summary>
        /// Build(Verify) state, Get Identity and disable some services during the build
        /// </summary>
        Build = 3,
        /// <summary>
        /// Debug state, For the file download feature in future. It will get identity and disable services
        /// </summary>
        Debug = 4,
        /// <summary>
        /// Change Mode state, get identity and disable services
        /// </summary>
        OnlineChange = 5
    }

    /// <summary>
    /// Describes a Micro800 controller that is reachable over a communication path.
    /// </summary>
    public interface IMicro800ConnectedController
    {
        /// <summary>
        /// Gets the selected communication path
        /// </summary>
        string SelectedPath
        {
            // The path is read-only here, so it is fixed when the connection is set up and cannot
            // be changed through this interface.
            get;
        }

        /// <summary>
        /// Gets or sets whether the connection to the controller was lost
        /// </summary>
        bool IsConnectionLost
        {
            // This flag has a public setter, so code outside the implementation can mark the
            // connection as lost or restored.
            get;
            set;
        }

        /// <summary>
        /// Gets the current state of the controller
        /// </summary>
        IControllerStateChange ControllerState
        {
            // The value combines the controller mode, the switch position, the fault flags and the
            // current UserAction into one snapshot.
            get;
        }

        /// <summary>
        /// Gets whether the controller is online
        /// </summary>
        bool IsOnline
        {
            // IsOnlineChanged is raised when this value changes, so subscribers should read the
            // property again rather than cache it.
            get;
        }

        /// <summary>
        /// Triggers when the online state changes
        /// </summary>
        event EventHandler IsOnlineChanged;

        /// <summary>
        /// Goes online with the controller for the given user action
        /// </summary>
        /// <param name="goOnlineInAction">The user action that leads to going online</param>
        void GoOnline(UserAction goOnlineInAction);

        /// <summary>
        /// Goes offline from the controller
        /// </summary>
        void GoOffline();

        /// <summary>
        /// Starts a download to the controller
        /// </summary>
        void Download();

        /// <summary>
        /// Finishes a download to the controller
        /// </summary>
        void FinishDownload();

        /// <summary>
        /// Starts an upload from the controller
        /// </summary>
        void Upload();

        /// <summary>
        /// Finishes an upload from the controller
        /// </summary>
        /// <param name="terminateUpload">Whether the upload is terminated</param>
        /// <param name="discoverModules">Whether we should discover modules</param>
        void FinishUpload(bool terminateUpload, bool discoverModules);

        /// <summary>
        /// Starts a debug session
        /// </summary>
        void StartDebug();

        /// <summary>
        /// Finishes a debug session
        /// </summary>
        void FinishDebug();

        /// <summary>
        /// Starts a build
        /// </summary>
        void StartBuild();

        /// <summary>
        /// Finishes a build
        /// </summary>
        void FinishBuild();

        /// <summary>
        /// Starts an online change
        /// </summary>
        void StartOnlineChange();

        /// <summary>
        /// Finishes an online change
        /// </summary>
        void FinishOnlineChange();

        /// <summary>
        /// Gets the scan manager
        /// </summary>
        IScanManager ScanManager
        {
            // The scan manager keeps repeating transactions running while online; Stop on it
            // throws away its resources, so restarting means calling Start again.
            get;
        }

        /// <summary>
        /// Puts the controller in program mode
        /// </summary>
        /// <returns>true if successful, false otherwise</returns>
        bool ProgramMode();

        /// <summary>
        /// Puts the controller in run mode
        /// </summary>
        /// <returns>true if successful, false otherwise</returns>
        bool RunMode();

        /// <summary>
        /// Gets whether the controller is connected
        /// </summary>
        bool Connected
        {
            // This property and IsConnected() both report whether the controller is connected; the
            // contract does not say whether one is cached and the other queried.
            get;
        }

        /// <summary>
        /// Identifies if the controller is connected
        /// </summary>
        /// <returns>true if connected, false otherwise</returns>
        bool IsConnected();

        /// <summary>
        /// Uploads the system status from the controller
        /// </summary>
        /// <returns>true if successful, false otherwise</returns>
        bool UploadSystemStatus();

        /// <summary>
        /// Gets the general status of the controller
        /// </summary>
        /// <param name="timedOut">Set when the request timed out</param>
        /// <returns>The general status</returns>
        ushort GetGeneralStatus(ref bool timedOut);

        /// <summary>
        /// Downloads a cip object to the controller
        /// </summary>
        /// <param name="obj">The object to download</param>
        /// <returns>true if successful, false otherwise</returns>
        bool DownloadCipObject(object obj);

        /// <summary>
        /// Uploads a cip object instance from the controller
        /// </summary>
        /// <param name="classID">The class id of the object</param>
        /// <param name="instanceID">The instance id of the object</param>
        /// <param name="updateDeviceInfo">Whether the device information is updated</param>
        /// <returns>The uploaded object</returns>
        object UploadCipObject(Guid classID, ushort instanceID, bool updateDeviceInfo);

        /// <summary>
        /// Uploads a cip object from the controller
        /// </summary>
        /// <param name="classID">The class id of the object</param>
        /// <param name="updateDeviceInfo">Whether the device information is updated</param>
        /// <returns>The uploaded object</returns>
        object UploadCipObject(Guid classID, bool updateDeviceInfo);

        /// <summary>
        /// Gets whether the project is dirty
        /// </summary>
        bool IsProjectDirty
        {
            get;
        }

        /// <summary>
        /// Gets whether the compilation is up to date
        /// </summary>
        bool IsCompilationUpToDate
        {
            get;
        }

        /// <summary>
        /// Gets the current controller mode
        /// </summary>
        /// <returns>The current controller mode</returns>
        ControllerMode GetCurrentControllerMode();

        /// <summary>
        /// Identifies if there are uncommitted changes
        /// </summary>
        /// <returns>true if there are uncommitted changes, false otherwise</returns>
        bool HasUncommittedChanges();
    }
}
