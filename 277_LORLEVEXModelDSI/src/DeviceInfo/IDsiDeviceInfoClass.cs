namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using System;
    using System.Runtime.InteropServices;

    using Core;
    using Utilities;
    using DeviceLanguage;
    using StdDrive.DeviceInfo;

    /// <summary>
    /// Defines properties and methods specific to the
    /// <see cref="IDsiDeviceInfoClass"/>.
    /// </summary>
    [Guid("28b56e22-1679-4f27-807c-65a59dde6a33")]
    public interface IDsiDeviceInfoClass : IDsiModuleData, IStdDriveDeviceInfoClass
    {
        /// <summary>
        /// Loads and executes CIP messages to upload and execute new
        /// configuration memory onto the device (in parallel with
        /// the other parameter downloads).
        /// </summary>
        IDsiConfigHelper ConfigHelper { get; }

        /// <summary>
        /// Holds the current value object referencing
        /// <see cref="DeviceInfoLiveData.StatusText"/> and
        /// any other types related to status.
        /// </summary>
        IDsiStatusText StatusText { get; }

        /// <summary>
        /// Holds the current value object referencing
        /// <see cref="DeviceInfoLiveData.ResetToDefaults"/>
        /// and any related records.
        /// </summary>
        IDsiResetToDefaults ResetToDefaults { get; }

        /// <summary>
        /// Upload attempt management and management of value objects
        /// containing upload-able information.
        /// </summary>
        IDsiUploadPort UploadPort { get; }

        /// <summary>
        /// Download attempt management.
        /// </summary>
        IDsiDownloadPort DownloadPort { get; }

        /// <summary>
        /// Holds the current value object referencing
        /// <see cref="DeviceInfoLiveData.SupportBits"/>.
        /// </summary>
        IDsiSupportBits SupportBits { get; }

        /// <summary>
        /// Holds the current value object referencing
        /// <see cref="DeviceInfoLiveData.ExtendedSupportBits"/>.
        /// </summary>
        IDsiExtendedSupportBits ExtendedSupportBits { get; }

        /// <summary>
        /// The language of this device.
        /// </summary>
        IDsiDeviceLanguageClass Language { get; }

        /// <summary>
        /// The catalog data associated with this object.
        /// </summary>
        DeviceInfoCatalogData CatalogData { get; set; }

        /// <summary>
        /// The definition data, which specifically only can
        /// contain the UniqueNVS State.
        /// </summary>
        new DeviceInfoDefinitionData DefinitionData { get; set; }

        /// <summary>
        /// The NVS (D3 (upper 32))
        /// CRC of the device's parameters.
        /// </summary>
        IDsiNVSCRC NVSCRC { get; }

        /// <summary>
        /// Indicates whether or not the module is reporting supporting
        /// that the connected node supports HSDSI (via the extended
        /// supports bits).
        /// </summary>
        bool ConnectedCommSupportsHsDsi { get; }
    }
}
