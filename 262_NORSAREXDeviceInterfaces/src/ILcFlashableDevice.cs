using SELDALOR.ControlFlash;

namespace NORSAREX.Device.Interfaces
{
	/// <summary>
	/// Init must run after the communication objects exist, which is why it is not done in the
	/// constructor.
	/// </summary>
	public interface ILcFlashableDevice : IFlashableDevice
	{
        /// <summary>
        /// Initializes all the parameter needed to the TransferManager.
        /// We cannot call in the Constructor because the COmmObject are not constructed
        /// </summary>
        /// <param name="deviceId">Device ID of the fw device</param>
        /// <param name="ignoreDownload">Default false. Ignore objects that are to be downloaded. Used for flash only.</param>
        /// <returns>true if successful, false otherwise </returns>
        bool Init( int deviceId, bool ignoreDownload = false );
	}
}
