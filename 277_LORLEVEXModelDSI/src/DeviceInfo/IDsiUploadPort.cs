namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using System;
    using Core;
    using StdDrive.DeviceInfo;
    using Utilities;
    using System.Collections.Generic;

    /// <summary>
    /// Defines the object responsible for uploading from the DSI device.
    /// </summary>
    public interface IDsiUploadPort
        : IStdDriveUploadPort, ILongReadable
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiDeviceInfoClass Manager { get; }

        /// <summary>
        /// Reads from the device all required values for the selected
        /// <paramref name="recordType"/>.
        /// </summary>
        /// <param name="token">Comm cancel and/or progress state.</param>
        /// <param name="recordType">Which types to load.</param>
        void Read(
            TaskToken token,
            RecordTypes recordType);

        /// <summary>
        /// Upload adapters required for this upload.
        /// </summary>
        ISet<IUploadAdapter> UploadAdapters { get; }

        /// <summary>
        /// All DSI upload adapters regardless of whether or not
        /// they apply.
        /// </summary>
        IConcurrentOrderedDictionary<Guid, IUploadAdapter>
            AllUploadAdapters { get; }
    }
}
