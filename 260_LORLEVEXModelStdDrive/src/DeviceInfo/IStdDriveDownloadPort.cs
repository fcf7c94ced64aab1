namespace LORLEVEX.Model.StdDrive.DeviceInfo
{
    using System;
    using Utilities;

    /// <summary>
    /// Defines the method for writing some of the module's data back to it.
    /// </summary>
    public interface IStdDriveDownloadPort
    {
        /// <summary>
        /// Accesses the drive info manager object for this object.
        /// </summary>
        IStdDriveDeviceInfoClass Manager { get; }

        /// <summary>
        /// Writes module data back out to the drive.
        /// </summary>
        /// <param name="token">Control token so that the write is cancelable.</param>
        /// <param name="moduleDataToDownload">The module data that is being written back
        /// out to the drive.</param>
        void Write(TaskToken token, Guid moduleDataToDownload);
    }
}
