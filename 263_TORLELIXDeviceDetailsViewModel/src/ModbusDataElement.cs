using System;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using Globalization = TORLELIX.Vsx.Globalization.ConfigViewsRex;

namespace TORLELIX.DeviceDetailsViewModel
{
	/// <summary>
	/// This class is specifically used for Modbus datagrid
	/// </summary>
	public class ModbusDataElement
	{
		/// <summary>
		/// Row data for the Modbus grid. Every field is display text only.
		/// </summary>
		public String VariableName { get; set; }
		public String Address { get; set; }
		public String AddressesUsed { get; set; }
	}

}
