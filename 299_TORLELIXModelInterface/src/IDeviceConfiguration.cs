using System;
using System.Collections.Generic;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.ModelInterface
{
    /// <summary>
    /// IDeviceConfiguration is the interface to define the
    /// data provider for configuration data related to a specific physical device.
    /// 
    /// It is a conceptual view of all configuration parameters that can be set
    /// by a GSR user through different UI or by scripting.
    /// 
    /// It serves as the source of all configuration parameters required by services,
    /// such as
    ///    - Initializing or refreshing cached data in the GSR UI
    ///    - Verifying cache consistency
    ///    - Upload and download configuration parameters
    ///    - Configuration data validation
    ///    - Transfer of configuration data to other tools (e.g. new driver for legacy platform)
    /// 
    /// </summary>
    public interface IDeviceConfiguration : ICleanable
    {
        /// <summary>
        /// Indicate whether the consistency of cached config data has been violated
        /// by any component
        /// </summary>
        bool IsWorkingConfigDirty { set; get; }

        /// <summary>
        /// The CatologID, FirmwareRevisionMajor and FirmwareRevisionMinor
        /// </summary>
        IDeviceMetaData MetaData { get; }

        /// <summary>
        /// Instance of IOnlineSession for communication with physical device.
        /// </summary>
        IOnlineSession OnlineSession { get; }

        /// <summary>
        /// Get the working configuration objects data from the GSR project.
        /// </summary>
        List<IConfigObject> DeviceConfig { get; }

        /// <summary>
        /// Get all non-safety configuration objects data from the GSR project.
        /// </summary>
        List<IConfigObject> NonSafetyConfig { get; }

        /// <summary>
        /// Get all safety configuration objects data from the GSR project.
        /// </summary>
        List<IConfigObject> SafetyConfig { get; }

        /// <summary>
        /// Get all other configuration objects data from the GSR project.
        /// </summary>
        List<IConfigObject> MiscConfig { get; }

        /// <summary>
        /// Get flag showing safety file upload is with CRC mismatch.
        /// </summary>
        bool IsCRCMismatch { get; }

        /// <summary>
        /// Non-generic enumerator, so callers see each item as object and must cast it to the type
        /// they expect.
        /// </summary>
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Looks up a configuration object by the same string form that IConfigObject.Key exposes.
        /// </summary>
        IConfigObject GetCIPObj(string key);
        /// <summary>
        /// Adds an object to this configuration; callers that change the configuration are told to
        /// raise ConfigurationChanged afterwards.
        /// </summary>
        void AddCIPObj(IConfigObject obj);

        /// <summary>
        /// Occurs when any changing is made to the CIP Objects of the device configuration
        /// </summary>
        event EventHandler<EventArgs> ConfigurationChanged;
        /// <summary>
        /// Raise the ConfigurationChanged event, this method should be called any time
        /// a property of the device configuration is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void OnConfigurationChanged(object sender, EventArgs args);

        /// <summary>
        /// Occurs when the working configuration is changed to or before dirty.
        /// </summary>
        event EventHandler<BoolEventArgs> WorkingConfigDirtyChanged;

        /// <summary>
        /// Neeed for reporting rev03
        /// </summary>
        string DeviceName { get; set; }
        /// <summary>
        /// Raised when DeviceName is assigned, so views showing the name can refresh.
        /// </summary>
        event EventHandler<EventArgs> DeviceNameChanged;

        /// <summary>
        /// Check the compatibility of the specific configuration object
        /// against the firmware.
        /// </summary>
        /// <param name="identityObj"></param>
        /// <returns></returns>
        int CheckCompatibility(IConfigObject identityObj);

        /// <summary>
        /// Update the verification information of the device configuration.
        /// This method must be called if downloading changes to the device configuration.
        /// </summary>
        void UpdateVerificationConfig();

        /// <summary>
        /// Update the associated CipObjCRC and ProjectGuild configuration objects.
        /// This should only be called if the code has already checked that there are
        /// differences between the current working config and device working config.
        /// </summary>
        void UpdateProjectCRCAndGuid();

        /// <summary>
        /// Syncs the Safety Config files to Working Config.
        /// </summary>
        /// 
        void SyncSafetyConfigFiles();

        /// <summary>
        /// Generate Build number of the configuration
        /// </summary>
        /// <returns></returns>
        ushort GenerateConfigCRC();

        /// <summary>
        /// Generate Application Code of the configuration
        /// </summary>
        /// <returns></returns>
        ushort GenerateApplicationCode();

        /// <summary>
        /// Build the downloadable configuration of the device
        /// </summary>
        void UpdateDeviceConfig();

        /// <summary>
        /// Set Verifiation ID bye the Finger print algorithm
        /// </summary>
        void SetVerificationID();

        /// <summary>
        /// Get Verifiation ID
        /// 
        /// </summary>
        ushort GetVerificaitonID();

        /// <summary>
        /// Clear the Verification ID to 0
        /// </summary>
        void ClearVerificationID();

        /// <summary>
        /// Downloads the safety configuration objects; returns false when the download does not
        /// succeed.
        /// </summary>
        bool DownloadSafetyConfig();

        /// <summary>
        /// Downloads the non-safety configuration objects; returns false when the download does not
        /// succeed.
        /// </summary>
        bool DownloadNonSafetyConfig();

        /// <summary>
        /// Run this to determine if the port settings should be downloaded.
        /// </summary>
        /// <param name="goOffline"></param>
        /// <param name="message"></param>
        void ProposePortSettingsDownload(out bool goOffline, 
            ref string message);
        /// <summary>
        /// Download the port settings to the device.
        /// </summary>
        /// <param name="ignoreChanges"></param>
        /// <returns></returns>
        bool DownloadPortSettings(bool ignoreChanges);
    }
}
