namespace LORLEVEX.Model.StdDrive.DeviceInfo
{
    using System;
    using Core;
    using Utilities;

    /// <summary>
    /// The port that manages reading from the product.
    /// </summary>
    public interface IStdDriveUploadPort : ILongReadable
    {
        /// <summary>
        /// The drive info manager for this upload.
        /// </summary>
        IStdDriveDeviceInfoClass Manager { get; }

        /// <summary>
        /// Read module data from the drive.
        /// </summary>
        /// <param name="token">Control token used to cancel the read.</param>
        /// <param name="moduleDataToUpload">Identifies the module data (Guid is the ModuleDataClass.Id).</param>
        /// <param name="recordTypes">Types of records needed from the drive.</param>
        void Read(TaskToken token, Guid moduleDataToUpload, RecordTypes recordTypes);
    }
}
