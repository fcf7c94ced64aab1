using NORSAREX.Base;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Interfaces.Comm
{
	/// <summary>
	/// Interface to define simulator of device.
	/// </summary>
	public interface IDeviceSimulator : ICleanable
	{

		/// <summary>
		/// upload configure objects.
		/// </summary>
		/// <param name="configObject">configure object.</param>
		/// <param name="deviceId">device id.</param>
		/// <returns>return true if it's all right, otherwise false.</returns>
		bool UploadConfigObject(IConfigObject configObject, int deviceId);
	}
}
