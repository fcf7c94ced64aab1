namespace NORSAREX.Device.Interfaces
{
	/// <summary>
	/// Implemented by Light Curtain in Framework.
	/// </summary>
	public interface IDevicePreferences
    {
        /// <summary>
        /// Device ID
        /// </summary>
        int DeviceId { get; set; }

        /// <summary>
        /// Connection Path for Classic
        /// </summary>
        string LcConnectionPathRsLinxClassic { get; set; }

        /// <summary>
        /// Connection Path for LE
        /// </summary>
        string LcConnectionPathRsLe { get; set; }

        /// <summary>
        /// Currently Selected Connection Path
        /// </summary>
        string LcConnectionPath { get; set; }
    }
}
