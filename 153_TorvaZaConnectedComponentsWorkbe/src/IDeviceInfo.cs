using System;
using System.Collections.Generic;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Interface for the device information service.
    /// This service will act as an accessor to all information from a controler
    /// such as the Identity, the device system status, etc.
    /// </summary>
    public interface IDeviceInfo : IDisposable
    {
        /// <summary>
        /// Notifies when a CIP object data has changed
        /// </summary>
        event EventHandler<CIPObjectChangedEventArgs> CIPObjectDataChanged;

        /// <summary>
        /// Event that gets triggered when configuration stars to get refreshed.
        /// </summary>
        event EventHandler ConfigurationRefreshing;

        /// <summary>
        /// Event that gets triggered when the cip objects finish getting uploaded.
        /// </summary>
        event EventHandler CIPObjectsRefreshed;

        /// <summary>
        /// Gets triggered when device info service finishes refreshing device configuration
        /// </summary>
        event EventHandler ConfigurationRefreshed;

        /// <summary>
        /// Fires when there is an unplugging/plugging UPM happens or non UPM when there is IO transfer error, 
        /// and we need go to offine to indicate user to reconfigure the hardware
        /// </summary>
        event EventHandler UPConfigurationRefreshed;

        /// <summary>
        /// Event that gets triggered when device info service finishes uninitialization
        /// </summary>
        event EventHandler UnInitialized;

        /// <summary>
        /// Gets triggered when controller auto-discover a new plugged EII or UPM module
        /// </summary>
        event EventHandler ModuleAutoDiscovered;

        /// <summary>
        /// Gets the object to use for sync-roots
        /// </summary>
        object SyncRoot
        {
            // Lock on this object when reading WorkingConfiguration or any other shared
            // configuration state, so the reads stay in step with the service.
            get;
        }

        /// <summary>
        /// Gets the connected Micro800 controller
        /// </summary>
        IMicro800Controller Controller
        {
            get;
        }

        /// <summary>
        /// Initializes device information service
        /// </summary>
        /// <param name="productID">The product ID of the device</param>
        /// <param name="userName">The user name</param>
        /// <param name="path">The path of the project to operate with</param>
        void Initialize(CIPProductID productID,
            string userName, string path);

        /// <summary>
        /// Unininitializes device information service
        /// </summary>
        void Uninitialize();

        /// <summary>
        /// User defined name for the project's configuration data on the selected controller.
        /// </summary>
        string UserDefinedConfigName
        {
            // Unlike most members, this property is writable, so the user can rename the
            // configuration stored on the controller.
            get;
            set;
        }

        #region CIP Configuration Objects

        /// <summary>
        /// Find all cip config objects of a specific type
        /// </summary>
        List<ICIPConfigObject> FindObjects(Guid classID);

        /// <summary>
        /// Find all cip config objects that satisfy a certain criterion.
        /// </summary>
        /// <param name="predicate">A function that tests whether the object is of interest.</param>
        /// <remarks>
        /// IMPORTANT!!! By protecting access to the config objects, items must be retrieved as a copy
        /// and its properties may NOT be changed. Any changes on properties must be reflected by
        /// using one of the remaining interface functions.
        /// </remarks>
        /// <returns>The found object, returns null if not found</returns>
        T FindObject<T>(Func<ICIPConfigObject, bool> predicate) where T:class, ICIPConfigObject;

        /// <summary>
        /// Find a specific cip object
        /// </summary>
        /// <typeparam name="T">The cip object</typeparam>
        /// <param name="classID">The class id of the object</param>
        /// <returns>The found object, returns null if not found</returns>
        T FindObject<T>(Guid classID) where T:class,ICIPConfigObject;
        /// <summary>
        /// Looks up one object by class GUID and instance number; this is the same kind of key that
        /// UploadCipObject uses.
        /// </summary>
        ICIPConfigObject FindObject(Guid classID, ushort instance);
        /// <summary>
        /// Same lookup as the GUID overload, but keyed by the numeric CIP class code instead.
        /// </summary>
        ICIPConfigObject FindObject(ushort classCode, ushort instance);

        /// <summary>
        /// Sets the cip object in the working configuration. The implementation must assume that
        /// the object is non-existant and will create it.
        /// </summary>
        /// <param name="cfgObject">The object to set.</param>
        void SetObject(ICIPConfigObject cfgObject);

        /// <summary>
        /// Removes a specific object from the active configuration set.
        /// </summary>
        /// <param name="cfgObject">The object to remove.</param>
        void RemoveObject(ICIPConfigObject cfgObject);

        /// <summary>
        /// Notifies that a config object is being edited.
        /// </summary>
        void EditedConfiguationChanged(ICIPConfigObject cfgObject);

        #endregion

        /// <summary>
        /// Gets whether the configuration is dirty
        /// </summary>
        bool IsWorkingConfigDirty
        {
            // IsWorkingConfigDirtyChanged is raised when this flag changes.
            get;
        }

        /// <summary>
        /// Triggers when the working configuration is dirt
        /// </summary>
        event EventHandler IsWorkingConfigDirtyChanged;


        /// <summary>
        /// Gets a working list of configuration objects.
        /// </summary>
        List<ICIPConfigObject> WorkingConfiguration
        {
            // The returned list is the working set; edits must go through SetObject or
            // RemoveObject so that the dirty flag and the change events stay in step.
            get;
        }

        /// <summary>
        /// Writes current cfg objects to SCF file.
        /// </summary>
        /// <param name="filename">The file to write configuration to.</param>
        void Write(string filename);

        /// <summary>
        /// Writes current cfg objects to the default SCF file. Throws an error if the file
        /// does not exist or if the subsystem has not been initialized.
        /// </summary>
        void Write();

        /// <summary>
        /// Reads current cfg objects from an SCF file and caches it.
        /// </summary>
        /// <param name="filename">The file to read configuration from.</param>
        void Read(string filename);

        /// <summary>
        /// Reads current cfg objects from the default SCF file and caches it.
        /// </summary>
        void Read();

        /// <summary>
        /// Uploads the project configuration from the controller.
        /// </summary>
        /// <param name="discoverModules">Whether we should discover modules</param>
        /// <returns>true if successful, false otherwise</returns>
        bool UploadConfiguration(bool discoverModules);

        /// <summary>
        /// Downloads the project configuration to the physical device.
        /// </summary>
        /// <returns>true if successful, false otherwise</returns>
        bool DownloadConfiguration();

        /// <summary>
        /// Clears the major error on hardware
        /// </summary>
        bool ClearMajorError();

        /// <summary>
        /// Uploads the system status from the device
        /// </summary>
        /// <returns>true if successful, false otherwise</returns>
        bool UpdateSystemStatus();

        /// <summary>
        /// Uploads the device information from the device
        /// </summary>
        /// <returns>true if successful, false otherwise</returns>
        bool UpdateIdentityObject();

        /// <summary>
        /// Sets the major error halt value on the device
        /// </summary>
        /// <returns>true if successful, false otherwise</returns>
        bool SetMajorErrorHalt(byte majorErrorHalt);

        /// <summary>
        /// Takes the file name of the persisted configuration and runs after a project import.
        /// </summary>
        void AfterImport(string persistFilename);

        /// <summary>
        /// Opens a manual file, named by the given file name.
        /// </summary>
        void OpenManualFile(string manualFileName);

        /// <summary>
        /// Identify whether the connection is supported by current controller
        /// </summary>
        /// <param name="info">Ethernet or Serial</param>
        /// <returns> true if support, False otherwise</returns>
        bool IsCurrentLinkType(CIPTypeInfo info);

        /// <summary>
        /// goOffline reports whether the caller has to go offline, and message is read and may be
        /// rewritten, so pass a string the call is allowed to replace.
        /// </summary>
        bool ProposeCommsDownload(out bool goOffline, ref string message);

        /// <summary>
        /// Pop up a dialog for downloading communication configuration.
        /// 
        /// If the comms change requires a power cycle then the result
        /// of downloading the EIP configuration will result in pending
        /// the configuration download after a power cycle. Some changes
        /// don't require this power cycle.
        /// </summary>
        bool DownloadCommsConfiguration();

        /// <summary>
        /// Collects the error texts from the last download attempt so they can be reported.
        /// </summary>
        List<string> DownloadErrors
        {
            get;
        }

        /// <summary>
        /// Update UI for Getting ip address and mac address 
        /// </summary>
        void UpdateCommsData();

        /// <summary>
        /// Gets the current state of the device info service
        /// </summary>
        DeviceInfoState CurrentDeviceInfoState
        {
            get;
        }

        /// <summary>
        /// Gets whether the devince info is ready to get data
        /// </summary>
        bool IsDevInfoStateDataReady
        {
            get;
        }


        /// <summary>
        /// This differs from CurrentDeviceInfoState: it only says whether Initialize has finished
        /// and Uninitialize has not yet run.
        /// </summary>
        bool Initialized
        {
            get;
        }
    }
}
