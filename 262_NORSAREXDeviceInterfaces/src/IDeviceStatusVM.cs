using NORSAREX.Base;

namespace NORSAREX.Device.Interfaces
{
    /// <summary>
    /// Contains commands for the device status.
    /// </summary>
	public interface IDeviceStatusVM : ICleanable
	{
        /// <summary>
        /// Gets command for connect online.
        /// </summary>
        IAsyncNotificationCommand ConnectCmd { get;}

        /// <summary>
		/// Gets command for download to device.
		/// </summary>
        IAsyncNotificationCommand DownloadCmd { get;}

        /// <summary>
        /// Gets command for upload from device.
        /// </summary>
        IAsyncNotificationCommand UploadCmd { get; }

        /// <summary>
        /// Gets command for disconnect online.
        /// </summary>
        IAsyncNotificationCommand DisconnectCmd { get;}
	}
}
