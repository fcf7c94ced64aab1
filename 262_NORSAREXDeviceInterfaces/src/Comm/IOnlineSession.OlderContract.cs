using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Interfaces.Comm
{
	/// <summary>
	/// The interface for online session with light curtain device.
	/// </summary>
	/// <remarks>For upload, download and update operation</remarks>
	public interface IOnlineSession
    {
        /// <summary>
        /// Returns the HwInfo Repsonse received from device.
        /// </summary>
        byte[] HwInfoRxd { get; }

        /// <summary>
        /// Notifies and returns the HwInfo Repsonse received from device.
        /// </summary>
        event System.EventHandler<System.EventArgs> HwInfoResponseReceived;

        /// <summary>
		/// Gets firmware revsion.
		/// </summary>
		/// <returns>firmware revision.</returns>
        IActionExecutor GetFWVersion();

        /// <summary>
		/// Gets device compatibility.
		/// </summary>
        IActionExecutor GetCompatibility(ushort productCode);

		/// <summary>
		/// Refreshes the compatibility for the currently opened OnlineSession, in case its already open.
		/// </summary>
		void RefreshCompatibilityTypes();

		/// <summary>
		/// FWRevision of the device
		/// </summary>
		byte[] FWRevision { get; }

		/// <summary>
		/// Sets the HWInfo received from the device.
		/// </summary>
		void SetHWInfo(byte[] hwInfo);
		
		/// <summary>
		/// Gets StickInfo
		/// </summary>
		byte[] StickInfoReceived { get; }

        /// <summary>
        /// Handles the StickInfo received from the device.
        /// </summary>
        event System.EventHandler<System.EventArgs> StickInfoResponseReceived;

 		/// <summary>
		/// Gets SystemInfo
		/// </summary>
		byte[] SystemInfoReceived { get; }

        /// <summary>
        /// Event for the service command response
        /// </summary>
        event System.EventHandler<ServiceResponseArgs> ServiceResponseReceived;

        /// <summary>
        /// Handler for the Response callback, to notify the UI classes.
        /// </summary>
        void HandleResponse(byte[] data);

        /// <summary>
        /// Downloads all config objects and the firmware.
        /// </summary>
        bool DownloadAllAndFW();

        /// <summary>
        /// Uploads all config objects and the firmware.
        /// </summary>
        bool UploadAllAndFW();

	}
}
