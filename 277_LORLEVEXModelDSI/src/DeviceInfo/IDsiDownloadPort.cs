namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using System;
    using DownloadPortBase = StdDrive.DeviceInfo.IStdDriveDownloadPort;
    using Utilities;
    using System.Collections.Generic;

    /// <summary>
    /// Defines the object responsible for downloading fromthe DSI device.
    /// </summary>
    public interface IDsiDownloadPort : DownloadPortBase
    {
        /// <summary>
        /// Which object we are a value of.
        /// </summary>
        IDsiDeviceInfoClass Manager { get; }

        /// <summary>
        /// Writes configuration to/from the device that matches
        /// the fingerprint (comm port type, etc.) of the current controller
        /// connection.
        /// </summary>
        /// <param name="token">Comm cancel and/or progress state.</param>
        /// <returns>(this always returns a proper error in the
        /// task token if it fails).</returns>
        void Write(
            TaskToken token);

        /// <summary>
        /// Downloads over CIP the current in-memory configuration
        /// to the module.
        /// </summary>
        void CipDownload(
            TaskToken token);

        /// <summary>
        /// DSI download adapters required for this download.
        /// </summary>
        ISet<IDownloadAdapter> DownloadAdapters { get; }

        /// <summary>
        /// All DSI download adapters regardless of whether or not
        /// they apply.
        /// </summary>
        IConcurrentOrderedDictionary<Guid, IDownloadAdapter>
            AllDownloadAdapters { get; }
    }
}
