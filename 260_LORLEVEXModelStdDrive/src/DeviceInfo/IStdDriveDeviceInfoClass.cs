namespace LORLEVEX.Model.StdDrive.DeviceInfo
{
    using System.Drawing;
    using System.Runtime.InteropServices;
    using Core;
    using Utilities;

    /// <summary>
    /// The device information manager for this peripheral.  It manages the information
    /// about the connected peripheral and devices tied to the peripheral.
    /// </summary>
    [Guid("135CDB38-5E6C-45C2-AB99-8ED4199EC506")]
    public interface IStdDriveDeviceInfoClass : IStdDriveModuleData
    {
        /// <summary>
        /// Synchronization for all of the objects in this peripheral.
        /// </summary>
        new object SyncRoot { get; }

        /// <summary>
        /// Indicates that the configuration value changed on the drive.
        /// </summary>
        /// <param name="updater">The list of updated data values.</param>
        /// <param name="utcTimeStamp">The timestamp of the drive.</param>
        void ConfigValueChanged(UpdatedDataSet updater, System.DateTime utcTimeStamp);

        /// <summary>
        /// The image used to represent the drive.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// The family text for the drive.
        /// </summary>
        string FamilyText { get; }

        /// <summary>
        /// The drive's configuration text.
        /// </summary>
        string ConfigText { get; }

        /// <summary>
        /// When the drive is unicode, this is true, when it is an ANSI device,
        /// this is false.
        /// </summary>
        bool IsUnicode { get; }

        /// <summary>
        /// The access used to get configuration information from the drive.  This
        /// is the drive's series letter for brands that are legacy devices.
        /// </summary>
        IStdDriveSeriesNumber SeriesNumber { get; }

        /// <summary>
        /// Tests the connection to the currently active drive.  This is used by
        /// user interface so that the settings will not match the active drive.
        /// </summary>
        /// <returns>Indication of whether the connection is still active.</returns>
        Result TestConnection();

        /// <summary>
        /// The help path for the device in the hardware centric section of a
        /// drive's help hierarchy.
        /// </summary>
        string DeviceHelpPath { get; }

        /// <summary>
        /// Text for the device, typically something like "PowerFlex® 4-class AC drive".
        /// </summary>
        string DeviceDescription { get; }

        /// <summary>
        /// Accesses the drive's power cycle functionality.
        /// NOTE: a DataSetChangedEvent will not be raised when performing this
        ///       action with the updated data.
        /// </summary>
        IStdDrivePowerCycleDevice PowerCycle { get; }

        /// <summary>
        /// True if this is a temporary Device, which is not associated something similar to a Catalog number.
        /// </summary>
        bool IsTemporaryDevice { get; }

        /// <summary>
        /// The value of the drive's configuration signature.
        /// </summary>
        IStdDriveAdcConfigSignatureValue AdcConfigSignature { get; }

        /// <summary>
        /// Accessor for the method that gets data from the module.
        /// </summary>
        IStdDriveUploadPort UploadPort { get; }

        /// <summary>
        /// Accessor for the method that send's data to the module.
        /// </summary>
        IStdDriveDownloadPort DownloadPort { get; }

        /// <summary>
        /// Indicates whether the device is in boot mode and cannot be communciated to.
        /// </summary>
        bool IsInBootMode { get; }

        /// <summary>
        /// Accessor for more details about the drive, such as if the device supports Safe-Torque-Off.
        /// </summary>
        IStdDriveDeviceDetailsValue DeviceDetails { get; }
    }
}
