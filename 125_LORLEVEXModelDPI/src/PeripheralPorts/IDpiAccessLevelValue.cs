namespace LORLEVEX.Model.DPI.PeripheralPorts
{
	using LORLEVEX.Model.Core;
	using LORLEVEX.Model.DPI.Parameters;

	/// <summary>
	/// Represents a property that allows to getting and setting device's access level index.
	/// </summary>
	public interface IDpiAccessLevelValue : IWritableData<byte>, ITrendData
	{
		/// <summary>
		/// Gets the item for which this value belongs.
		/// </summary>
		IDpiPeripheralPortItem Owner { get; }

		/// <summary>
		/// Gets the manager of DPI Peripheral Ports.
		/// </summary>
		IDpiPeripheralPortsClass Manager { get; }

		/// <summary>
		/// Gets the parameter that is used for retrieving the access level
		/// </summary>
		IDpiParameterItem AccessLevelParameter { get; }
	}
}
