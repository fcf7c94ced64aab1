/*
 * Supplies a Modbus mapping view with two fixed tables of address rows, one for outputs and one
 * for inputs, filled once in the constructor. Rows do not come from the device configuration or
 * metadata handed to the base class; captions come from localized resources and the address
 * strings are literal. The list setters replace the backing field without raising a change
 * notification, so a bound view keeps showing the old list unless it reads the property again.
 */
using System.Collections.ObjectModel;
using TORLELIX.ModelInterface;
using Globalization = TORLELIX.Vsx.Globalization.ConfigViewsRex;

namespace TORLELIX.DeviceDetailsViewModel
{
	public class ModbusMappingViewModel : ViewModelBase
	{
		private ObservableCollection<ModbusDataElement> modbusOutputDataList_;
		private ObservableCollection<ModbusDataElement> modbusInputDataList_;


		#region Construction

		/// <summary>
		/// Both tables are created here, and nothing in this class rebuilds them afterwards.
		/// </summary>
		public ModbusMappingViewModel(IDeviceConfiguration deviceConfig, IDeviceMetaData metaData)
			: base(deviceConfig, metaData)
		{
			IsDirtyTriggerEnabled = true;

			InitializeOutputData();

			InitializeInputData();
		}
		#endregion

		/// <summary>
		/// The getters call ThrowExceptionIfDisposed first, so reading either list after disposal
		/// throws instead of returning data.
		/// </summary>
		public ObservableCollection<ModbusDataElement> ModbusOutputDataList
		{
			get
			{
				// verify the instance has not been disposed
				ThrowExceptionIfDisposed();

				return modbusOutputDataList_;

			}
			set
			{
				modbusOutputDataList_ = value;
			}
		}

		public ObservableCollection<ModbusDataElement> ModbusInputDataList
		{
			get
			{
				// verify the instance has not been disposed
				ThrowExceptionIfDisposed();

				return modbusInputDataList_;

			}
			set
			{
				modbusInputDataList_ = value;
			}
		}
		/// <summary>
		/// Address is the entry's first address and AddressesUsed the inclusive span it occupies,
		/// both as six-digit zero-padded text; for example 000025-000040 covers 16 addresses and
		/// 000265-000272 covers 8. Rows are listed in ascending address order, and the spans are
		/// not checked against each other or against Address.
		/// </summary>
		private void InitializeOutputData()
		{
			modbusOutputDataList_ = new ObservableCollection<ModbusDataElement>()
			{
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000025Para, Address = "000025", AddressesUsed = "000025-000040"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000265Para, Address = "000265", AddressesUsed = "000265-000272"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000273Para, Address = "000273", AddressesUsed = "000273-000296"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000297Para, Address = "000297", AddressesUsed = "000297-000304"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000305Para, Address = "000305", AddressesUsed = "000305-000328"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000329Para, Address = "000329", AddressesUsed = "000329-000344"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000345Para, Address = "000345", AddressesUsed = "000345-000360"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000361Para, Address = "000361", AddressesUsed = "000361-000376"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000377Para, Address = "000377", AddressesUsed = "000377-000392"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000393Para, Address = "000393", AddressesUsed = "000393-000416"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000417Para, Address = "000417", AddressesUsed = "000417-000440"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000441Para, Address = "000441", AddressesUsed = "000441-000464"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000465Para, Address = "000465", AddressesUsed = "000465-000488"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000489Para, Address = "000489", AddressesUsed = "000489-000504"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000505Para, Address = "000505", AddressesUsed = "000505-000512"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000521Para, Address = "000521", AddressesUsed = "000521-000761"},
				new ModbusDataElement() { VariableName = Globalization.ModBusOutputAddress000849Para, Address = "000849", AddressesUsed = "000849-000860"}
			};

		}
		/// <summary>
		/// The input table holds a single row, whose span 000001-000016 covers 16 addresses.
		/// </summary>
		private void InitializeInputData()
		{
			modbusInputDataList_ = new ObservableCollection<ModbusDataElement>()
			{
				new ModbusDataElement() { VariableName = Globalization.ModBusInputAddress000001Para, Address = "000001", AddressesUsed = "000001-000016"},
			};

		}
	}
}
