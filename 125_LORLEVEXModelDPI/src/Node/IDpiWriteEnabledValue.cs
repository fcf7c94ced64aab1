using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Node
{
	/// <summary>
	/// Reflects whether writes are enabled to this device.
	/// </summary>
	public interface IDpiWriteEnabledValue : IChangingData<DpiWriteEnable>
	{
		/// <summary>
		/// Gets the manager of DPI Peripheral Ports Objects.
		/// </summary>
		IDpiNode Manager { get; }

		/// <summary>
		/// Gets the associated peripheral port
		/// </summary>
		LORLEVEX.Model.DPI.PeripheralPorts.IDpiPeripheralPortsClass PeriphPort { get; }
	}
}
