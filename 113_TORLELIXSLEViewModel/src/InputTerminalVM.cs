/*
 * Connects an input terminal in the safety logic editor to a selectable I/O item and converts
 * between that selection and a stored terminal number. The extension class filters the shared
 * inputs list by the flag set of the connected SMF input pin and regroups the result by category.
 * InputTerminalVM rebuilds that list each time TerminalList is read. Terminal numbers fall into
 * consecutive ranges (embedded, plug-in slot 1, plug-in slot 2, Modbus), and an item's offset
 * within its range is its Number. The terminal must already be wired by a line from its own pin to
 * an SMF input pin, because several properties throw otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.SLE.Interfaces;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;

namespace TORLELIX.SLE.ViewModel
{
	/// <summary>
	/// Groups safety input selection ListBox items acording to based safety input type.
	/// </summary>
	internal static class ListCollectionViewExtensions
	{
		/// <summary>
		/// Sets the filter on the passed view itself, then copies the items it lets through into a
		/// new view grouped by CategoryName. The passed view keeps the filter afterwards, and later
		/// changes to it do not reach the returned copy.
		/// </summary>
		public static ListCollectionView RefreshListByFilter(this ListCollectionView lcv, SMFInputTerminalType type)
		{
			lcv.Filter = GetFilter(type);
			var newLcv = new ListCollectionView(lcv.Cast<TerminalItemVM>().ToList())
			{
				GroupDescriptions = { new PropertyGroupDescription("CategoryName") }
			};
			return newLcv;
		}

		/// <summary>
		/// Builds one predicate that accepts an item if the test of any set flag accepts it. For
		/// example, NC|Modbus accepts every Embedded item and every Modbus item. With no flags set
		/// the list stays empty and every item is rejected.
		/// </summary>
		private static Predicate<object> GetFilter(SMFInputTerminalType type)
		{
			List<Predicate<object>> predicates = new List<Predicate<object>>();
			if((type & SMFInputTerminalType.NC) != 0)
			{
				predicates.Add(NCFilter);
			}
			if((type & SMFInputTerminalType.NO) != 0)
			{
				predicates.Add(NOFilter);
			}
			if((type & SMFInputTerminalType.Plugin1) != 0)
			{
				predicates.Add(Plugin1Filter);
			}
			if((type & SMFInputTerminalType.Plugin2) != 0)
			{
				predicates.Add(Plugin2Filter);
			}
			if((type & SMFInputTerminalType.Modbus) != 0)
			{
				predicates.Add(ModbusFilter);
			}
			if((type & SMFInputTerminalType.SingleWireSafety) != 0)
			{
				predicates.Add(SingleWireSafetyFilter);
			}
			if((type & SMFInputTerminalType.SOFStatus) != 0)
			{
				predicates.Add(SOFStatusFilter);
			}
			if((type & SMFInputTerminalType.SMFStatus) != 0)
			{
				predicates.Add(SMFStatusFilter);
			}
			return obj =>
			{
				bool retVal = false;
				// Every test runs for each item; there is no early exit after a match.
				for(int i = 0; i < predicates.Count; i++)
				{
					retVal |= predicates[i](obj);
				}
				return retVal;
			};
		}

		private static Boolean NCFilter(object item)
		{
			TerminalItemVM terminalVM = item as TerminalItemVM;
			return null != terminalVM && terminalVM.Source == IOSource.Embedded;
		}
		private static Boolean NOFilter(object item)
		{
			TerminalItemVM terminalVM = item as TerminalItemVM;
			// Matches on pin type rather than source, so items of any source can pass.
			return null != terminalVM && terminalVM.Type == IOPinType.Multi_Functional;
		}
		private static Boolean SingleWireSafetyFilter(object item)
		{
			TerminalItemVM terminalVM = item as TerminalItemVM;
			// Narrower than NCFilter: only embedded items numbered 10 or 11 pass.
			return null != terminalVM && terminalVM.Source == IOSource.Embedded && (terminalVM.Number == 10 || terminalVM.Number == 11);
		}
		private static Boolean SOFStatusFilter(object item)
		{
			TerminalItemVM terminalVM = item as TerminalItemVM;
			return null != terminalVM && terminalVM.Source == IOSource.SOFStatus;
		}
		private static Boolean SMFStatusFilter(object item)
		{
			TerminalItemVM terminalVM = item as TerminalItemVM;
			return null != terminalVM && terminalVM.Source == IOSource.SMFStatus;
		}
		private static Boolean Plugin1Filter(object item)
		{
			TerminalItemVM terminalVM = item as TerminalItemVM;
			return null != terminalVM && terminalVM.Source == IOSource.Plugin_1;
		}
		private static Boolean Plugin2Filter(object item)
		{
			TerminalItemVM terminalVM = item as TerminalItemVM;
			return null != terminalVM && terminalVM.Source == IOSource.Plugin_2;
		}
		private static Boolean ModbusFilter(object item)
		{
			TerminalItemVM terminalVM = item as TerminalItemVM;
			return null != terminalVM && terminalVM.Source == IOSource.Modbus;
		}
	}

	/// <summary>
	/// View-Model of terminal.
	/// </summary>
	public class InputTerminalVM : TerminalVMBase
	{
		private static readonly byte EmbeddedStartNumber = 1;
		private static readonly byte MultipleFunctionalStartNumber = 13;
		/// <summary>
		/// Falls back to 19 when no device metadata is active; otherwise it uses slot 0's input
		/// start index. PlugIn2StartNumber does the same with slot 1 and 35.
		/// </summary>
		private static byte PlugIn1StartNumber
		{
			get
			{
				return null == GSRActiveDeviceMetaData ? (byte)19 : (byte)GSRActiveDeviceMetaData.Slots[0].InputStartIndex;
			}
		}
		private static byte PlugIn2StartNumber
		{
			get
			{
				return null == GSRActiveDeviceMetaData ? (byte)35 : (byte)GSRActiveDeviceMetaData.Slots[1].InputStartIndex;
			}
		}
		/// <summary>
		/// Modbus terminals run from 43 to 58 inclusive, which is 16 numbers.
		/// </summary>
		private static readonly byte ModbusStartNumber = 43;
		private static readonly byte ModbusEndNumber = 58;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected static GSRLogger Logger
		{
			get
			{
				// The logger is created on first use and reused after that.
				if(null == logger_)
				{
					logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
				}
				return logger_;
			}
		}
		static GSRLogger logger_;
		public InputTerminalVM(VMBase parent)
			: base(parent)
		{
			if(null != IOVM && null != IOVM.SerialPortComDriverAttr)
			{
				// Removing the handler before adding it keeps it from being attached twice to the
				// same attribute.
				IOVM.SerialPortComDriverAttr.ValueChanged -= SerialPortComDriverAttr_ValueChanged;
				IOVM.SerialPortComDriverAttr.ValueChanged += SerialPortComDriverAttr_ValueChanged;
			}
			// The terminal owns an output pin. Connection lookups below match a line's VMOutputID
			// against this pin's VMID.
			PinVM = new OutputPinVM(this);
		}

		protected override void Cleanup()
		{
			// The IsDisposed guard stops a repeated cleanup from running base cleanup and the
			// unsubscription a second time.
			if(!this.IsDisposed)
			{
				base.Cleanup();
				if(null != IOVM && null != IOVM.SerialPortComDriverAttr)
				{
					IOVM.SerialPortComDriverAttr.ValueChanged -= SerialPortComDriverAttr_ValueChanged;
				}
			}
		}

		/// <summary>
		/// Gets or sets terminal number.
		/// </summary>
		public override byte? TerminalNumber
		{
			get
			{
				var val = SelectedItem as TerminalItemVM;
				if(null == val)
				{
					return null;
				}
				byte resNumber = 0;
				byte startNumber = 0;
				// SOFStatus, SMFStatus and any other source keep a start number of 0, so their
				// Number is returned unchanged.
				switch(val.Source)
				{
					case IOSource.Embedded:
						startNumber = EmbeddedStartNumber;
						break;
					case IOSource.Plugin_1:
						startNumber = PlugIn1StartNumber;
						break;
					case IOSource.Plugin_2:
						startNumber = PlugIn2StartNumber;
						break;
					case IOSource.Modbus:
						startNumber = ModbusStartNumber;
						break;
					default:
						break;
				}
				// Example: a Plugin_1 item with Number 3 and no device metadata gives 3 + 19 = 22.
				// An embedded item with Number 14 gives 15.
				resNumber = (byte)(val.Number + startNumber);

				return resNumber;
			}
			set
			{
				IOSource src;
				IOPinType pinType;
				byte? numberOnUI;
				// A null, zero or out-of-range number clears the selection. Through the base
				// setter, this also releases the assigned count of the previously selected item.
				var success = GetTerminalItemAttributes(value, out src, out pinType, out numberOnUI);
				if(!success || !numberOnUI.HasValue)
				{
					SelectedItem = null;
				}
				else
				{
					SelectedItem = IOVM.FindTerminalByNumber(src, pinType, numberOnUI.Value);
				}
			}
		}

		/// <summary>
		/// Inverse of the TerminalNumber getter: finds the range that holds the number, subtracts
		/// that range's start and reports the source and pin type. With the default starts, 15
		/// gives Embedded, Multi_Functional, 14; 22 gives Plugin_1, Input, 3; 59 is logged and
		/// rejected. The outputs keep their defaults whenever false is returned.
		/// </summary>
		public static bool GetTerminalItemAttributes(byte? terminalNumber, out IOSource source, out IOPinType pinType, out byte? numberOnUI)
		{
			source = IOSource.Embedded;
			pinType = IOPinType.Input;
			numberOnUI = null;

			byte startNumber = 0;
			if(null == terminalNumber || terminalNumber == 0)
			{
				return false;
			}
			// Ranges are tested in order, and each ends where the next one starts, so the plug-in
			// start indexes decide where embedded and plug-in numbers divide.
			if(terminalNumber >= EmbeddedStartNumber && terminalNumber < PlugIn1StartNumber)
			{
				startNumber = EmbeddedStartNumber;
				// Embedded numbers from 13 up are multi-functional pins; lower numbers stay plain
				// inputs.
				if(terminalNumber >= MultipleFunctionalStartNumber)
				{
					pinType = IOPinType.Multi_Functional;
				}
				source = IOSource.Embedded;
			}
			else if(terminalNumber >= PlugIn1StartNumber && terminalNumber < PlugIn2StartNumber)
			{
				startNumber = PlugIn1StartNumber;
				source = IOSource.Plugin_1;
			}
			else if(terminalNumber >= PlugIn2StartNumber && terminalNumber < ModbusStartNumber)
			{
				startNumber = PlugIn2StartNumber;
				source = IOSource.Plugin_2;
			}
			else if(terminalNumber >= ModbusStartNumber && terminalNumber <= ModbusEndNumber)
			{
				startNumber = ModbusStartNumber;
				source = IOSource.Modbus;
			}
			else
			{
				string errMsg = string.Format("The terminal number value '{0}' saved in safety configuration file is not in the valid range", terminalNumber);
				Logger.Debug(errMsg);
				return false;
			}
			numberOnUI = (byte)(terminalNumber - startNumber);
			return true;
		}

		public override EmbededTerminalType ConfiguredEmbeddedType
		{
			get
			{
				// Reading this throws unless the terminal's line ends at an SMF input pin. The
				// base SelectedItem setter reads it each time an embedded item is selected.
				ConnectLineVM cableVM = EditorVM.ConnectLineVMList.Find(c => c.VMOutputID == this.PinVM.VMID);
				if(null == cableVM || !(cableVM.VMInput is SMFInputPinVM))
				{
					string errMsg = "The input terminal is not connected to a SMF function block";
					Logger.Debug(errMsg);
					throw new Exception(errMsg);
				}

				var i_pinVM = cableVM.VMInput as SMFInputPinVM;
				return i_pinVM.EmbeddedTerminalType;
			}
		}

		#region Properties

		#region SelectedTerminalList

		public override ListCollectionView TerminalList
		{
			get
			{
				// After disposal no list is built, so bindings get null instead of an exception
				// from the connection lookups.
				if(IsDisposed)
				{
					return null;
				}

				var inputTerminalTypes = InputTerminalTypes;
				// A new grouped view is created on every read, so raising a property-changed
				// notification for TerminalList is enough to refresh the UI.
				return this.IOVM.InputsList.RefreshListByFilter(inputTerminalTypes);
			}
		}

		/// <summary>
		/// Raise TerminalList property changed event for external notification from OutpanelVM.
		/// </summary>
		public void UpdateTerminalList()
		{
			OnPropertyChanged("TerminalList");

			// The connected SMF pin may have changed, so the configured type of the selected
			// embedded item is applied again after the list refresh.
			var targetItem = SelectedItem as EmbeddedTerminalItemVM;
			if(null != targetItem)
			{
				targetItem.ConfiguredType = ConfiguredEmbeddedType;
			}
		}
		#endregion
		public SMFInputTerminalType InputTerminalTypes
		{
			get
			{
				// Throws when no line starts at this terminal's pin, or when the line's input end
				// is not an SMF input pin. TerminalList depends on this, so an unconnected
				// terminal cannot build its list.
				var cableVM = this.ConnectedLineVM;
				if(null == cableVM)
				{
					string errMsg = "The input terminal should be connected to a line";
					Logger.Debug(errMsg);
					throw new Exception(errMsg);
				}

				var i_pinVM = cableVM.VMInput as SMFInputPinVM;

				if(null == i_pinVM)
				{
					string errMsg = "The input terminal can be only connected to SMF function block";
					Logger.Debug(errMsg);
					throw new Exception(errMsg);
				}

				return i_pinVM.InputTerminalTypes;
			}
		}

		#endregion
		public override FunctionBlockVM ConnectedFBVM
		{
			get
			{
				ConnectLineVM cableVM = this.ConnectedLineVM;
				if(null == cableVM)
				{
					string errMsg = "The input terminal should be connected to a line";
					Logger.Debug(errMsg);
					throw new Exception(errMsg);
				}

				// Returns null, rather than throwing, when the parent of the input pin is not a
				// function block.
				return cableVM.VMInput.VMParent as FunctionBlockVM;
			}
		}

		public ConnectLineVM ConnectedLineVM
		{
			get
			{
				// Returns null when no line's output ID matches this terminal's pin; List.Find
				// returns the first match.
				return EditorVM.ConnectLineVMList.Find(line => line.VMOutputID == this.PinVM.VMID);
			}
		}

		protected override void OnHighLevelChanged()
		{
			var line = ConnectedLineVM;
			if(null == line)
			{
				return;
			}
			// While highlighted, the line and both pin backgrounds take the terminal's highlight
			// colour. Otherwise the line resets its own colour first, so the pins copy the
			// restored line colour.
			if(IsHighLevel)
			{
				line.LineColor = this.ViewBackgroundColor;
				line.VMInput.PinBackground = this.ViewBackgroundColor;
				line.VMOutput.PinBackground = this.ViewBackgroundColor;
			}
			else
			{
				line.SetDefaultColor();
				line.VMInput.PinBackground = line.LineColor;
				line.VMOutput.PinBackground = line.LineColor;
			}
		}

		/// <summary>
		/// Responds the change of Serial driver and update the TerminalList
		/// </summary>
		private void SerialPortComDriverAttr_ValueChanged(object sender, EventArgs e)
		{
			// The selection is kept and the list refresh is skipped only when a Modbus item is
			// selected, the serial driver is not Modbus and plug-in slot 0 holds an Ethernet
			// module. Without that module the Modbus selection is dropped. In every other case the
			// list is only refreshed.
			var driver = (SerialPortValueConstants.eDriver)IOVM.SerialPortComDriverAttr.DataType.RealValue;
			// isRTUDriver is true only for the Modbus RTU slave driver.
			bool isRTUDriver = object.Equals(driver, SerialPortValueConstants.eDriver.Modbus);
			bool isModbusEnabled = false;
			if(!isRTUDriver && SelectedItem != null && SelectedItem.Source == IOSource.Modbus)
			{
				var mod1 = GSRActivePluginConfig.GetModule(0);
				isModbusEnabled = mod1 != null && mod1.IsEthernetModule();
				if(!isModbusEnabled)
				{
					SelectedItem = null;
				}
			}
			if(!isModbusEnabled)
			{
				OnPropertyChanged("TerminalList");
			}
		}
	}
}
