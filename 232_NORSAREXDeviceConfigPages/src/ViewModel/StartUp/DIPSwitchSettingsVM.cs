/*
 * Presents a safety device's DIP switch bank as an editable list and writes edits back to the
 * system info file. The list is rebuilt from a stored integer whose bit i is switch i, together
 * with the switch definition chosen by the bottom Rx plugin type and the hardware type taken from
 * the catalog number. Each entry gets a must-off flag, a function text and a tooltip. The tooltip
 * and function are looked up by resource keys built from pin numbers, the hardware type and
 * keyword suffixes. Plugin-change events from the owning hardware setup view model trigger a
 * rebuild, and edits are packed back into an integer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using NORSAREX.Base;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Interfaces.CIPFullName;
using NORSAREX.Enums;
using NORSAREX.Globalization;
using NORSAREX.Plugin;

namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
	public class DIPSwitchSettingsVM : HWSetupBase
	{
		#region constants

		/// <summary>
		/// Pin constants are 1-based switch numbers; list indices are pin minus one, so Pin5 is
		/// index 4.
		/// </summary>
		private const int Pin1 = 1;

		private const int Pin5 = 5;

		private const int Pin6 = 6;

		private const int Pin7 = 7;

		private const int Pin8 = 8;

		private const int Pin9 = 9;

		private const int Pin10 = 10;

		private const int Pin11 = 11;

		private const string PinOn = "1";

		private const string PinOff = "0";

		private const string BlankingKeyword = "BL";

		private const string MutingKeyword = "M";

		/// <summary>
		/// Escaped line-break text found in resource strings; UpdataTooltip turns it into a real
		/// CRLF.
		/// </summary>
		private const string OldNewLine = "\\\\r\\\\n";

		private const string NewLine = "\r\n";

		#endregion

		#region members

		/// <summary>
		/// Cached switch rows; empty when no Rx plugin, hardware type or parsable setting is
		/// available.
		/// </summary>
		private List<DipSwitchSettingDefinition.DipInfo> dipSwitchSettingList_;

		private Dictionary<string, DipSwitchSettingDefinition> dipSwitchSettingDefinitions_;

		#endregion

		#region Constructor
		private DIPSwitchSettingsVM(int windowId)
			: base(windowId)
		{
			// Edits in this view model mark the page dirty through the base class.
			IsDirtyTriggerEnabled = true;
		}

		public DIPSwitchSettingsVM(int windowId, IHwSetupVM hwSetupVm) : this(windowId)
		{
			HwSetupVm = hwSetupVm;
			// Removing the handler before adding it keeps each handler registered once on the
			// owner.
			HwSetupVm.PluginTypeChanged -= HwSetupVm_PluginTypeChanged;
			HwSetupVm.PluginTypeChanged += HwSetupVm_PluginTypeChanged;
			HwSetupVm.TopPluginTypeChanged -= HwSetupVm_TopPluginTypeChanged;
			HwSetupVm.TopPluginTypeChanged += HwSetupVm_TopPluginTypeChanged;
			CascadingPlugin = HwSetupVm.CascadingPlugin;
		}
		
		#endregion

		#region Properties

		/// <summary>
		/// True only when the UI culture is exactly pt-BR or es-ES; any other culture, including
		/// plain "pt" or "es", gives false.
		/// </summary>
		public bool IsLongerThanEnglish
		{
			get
			{
				CultureInfo cultureinfoPortuguese = CultureInfo.GetCultureInfo("pt-BR");
				CultureInfo cultureinfoSpanish = CultureInfo.GetCultureInfo("es-ES");
				if (CultureInfo.CurrentUICulture.Equals(cultureinfoPortuguese) || CultureInfo.CurrentUICulture.Equals(cultureinfoSpanish))
				{
					return true;
				}

				return false;
			}
		}

		public List<DipSwitchSettingDefinition.DipInfo> DipSwitchList
		{
			get
			{
				// Rebuilt lazily whenever the cache is null or empty, so while no plugin is
				// present every get retries the rebuild.
				if (dipSwitchSettingList_ == null ||
				    !dipSwitchSettingList_.Any())
				{
					dipSwitchSettingList_ = UpdateDipSwtichList();
				}
				return dipSwitchSettingList_;
			}

			set
			{
				// Compared by reference, so assigning a freshly built list always raises the
				// change notification.
				if (dipSwitchSettingList_ != value)
				{
					dipSwitchSettingList_ = value;
					OnPropertyChanged("DipSwitchList");
				}
			}
		}

		private IHwSetupVM HwSetupVm { get; set; }

		private ConnectionPluginRxType? RxBottomPlugin
		{
			get
			{
				int value;
				// A value that fails to parse leaves 0, which is then looked up like any other
				// code. The modulo keeps the low four bits of a non-negative value, so 35 becomes
				// 3 before the enum lookup by its number string.
				int.TryParse(SystemInfoFile.GetValue(SystemInfoFullNames.BottomPluginType), out value);
				value %= 16;
				var rxBottomPlugin = EnumUtil<ConnectionPluginRxType>.GetEnumFromString(value.ToString(CultureInfo.InvariantCulture));
				return rxBottomPlugin;
			}
		}
		private CascadingPluginType? TopCascadingPluginType
		{
			get
			{
				var hw = HwSetupVm as HWBase;
				if (hw == null)
				{
					return null;
				}

				CascadingPluginType? pluginType = hw.CascadingPlugin;

				if (pluginType == null)
				{
					return null;
				}
				// Ordering by PairNumber does not change the Any test below, which only asks
				// whether the owner or any cascading view model carries an Io or Rx plugin.
				var secondPlugin = HwSetupVm.CascadingVMs.OfType<HWBase>().ToList().OrderBy(h => h.PairNumber);

				var list = new List<HWBase>() { hw };
				list.AddRange(secondPlugin);
				if (list.Any(vm => vm.CascadingPlugin != null && (vm.CascadingPlugin.Value.Equals(CascadingPluginType.Io) || vm.CascadingPlugin.Value.Equals(CascadingPluginType.Rx))))
				{
					// When such a plugin exists, the owner's own cascading type is returned, not
					// the one that matched.
					var so = (CascadingPluginType)hw.CascadingPlugin;
					return new CascadingPluginType?((CascadingPluginType)so);
				}

				return null;
			}
		}

		public bool IsRxPluginConnected
		{
			get
			{
				return RxBottomPlugin != null;
			}
		}

		private Dictionary<string, DipSwitchSettingDefinition> DipSwitchSettingDefinitions
		{
			get
			{
				// Loaded from the plugin layer on first use and cached for the life of this
				// instance.
				return dipSwitchSettingDefinitions_ ??
				       (dipSwitchSettingDefinitions_ = Plugins.GetDipSwitchSettingDefinitions());
			}
		}

		private List<bool> DipSwitchSettings
		{
			get
			{
				if (SystemInfoFile == null)
				{
					return null;
				}

				var settingsValue = SystemInfoFile.GetValue(SystemInfoFullNames.DipswitchSettings);

				int value;
				// A stored value that does not parse as an int yields null here, and
				// UpdateDipSwtichList then returns an empty list. The whitespace check below can
				// only see strings that already parsed.
				if (!int.TryParse(settingsValue, out value))
				{
					return null;
				}
				if (string.IsNullOrWhiteSpace(settingsValue))
				{
					return null;
				}
				if (RxBottomPlugin == null)
				{
					return null;
				}
				// First throws InvalidOperationException if no definition key matches the plugin
				// name case-insensitively. Bits are taken only for as many switches as the
				// definition lists, so higher bits are ignored.
				var dipswith = DipSwitchSettingDefinitions.First(p => p.Key.ToUpper().Equals(RxBottomPlugin.Value.ToString().ToUpper())).Value;
				var list = new List<bool>();
				for (int i = 0; i < dipswith.DipSwitchNo.Count; i++)
				{
					var bitValue = GetBitsValue(value, i);

					// Example: a stored value of 5 (binary 101) gives on, off, on, then off for
					// every remaining switch.
					list.Add(bitValue != 0);
				}
				return list;
			}
		}

		private HwType? HwStickType
		{
			get
			{
				// A blank catalog number gives null, which makes UpdateDipSwtichList return an
				// empty list.
				var catalogNumber = Helper.GetCatalogNumber(SystemInfoFile);
				if (!string.IsNullOrWhiteSpace(catalogNumber))
				{
					var stickType = LcUtilities.GetStickType(catalogNumber);
					var type = EnumUtil<HwType>.GetEnumFromString(stickType);
					return type;
				}

				return null;
			}
		}

		public string DIPSwitchImage
		{
			get
			{
				if (RxBottomPlugin == null)
				{
					return string.Empty;
				}

				// Example: a definition with MaxPinCount 11 selects
				// DIPSwitch_11_Pins_Plug-in__small.jpg.
				var value = DipSwitchSettingDefinitions.First(p => p.Key.ToUpper().Equals(RxBottomPlugin.Value.ToString().ToUpper())).Value;
				if (value != null)
				{
					return GetDipSwitchImage(value.MaxPinCount);
				}

				return string.Empty;
			}
		}
		/// <summary>
		/// Mirrors the owner's cascading plugin type; refreshed in the constructor and on every
		/// plugin change event.
		/// </summary>
		private CascadingPluginType? CascadingPlugin { get; set; }

		
		#endregion

		#region Methods

		/// <summary>
		/// The order matters: the current rows are written to the file first, so the rebuild reads
		/// back the new value before the owner is told the settings changed.
		/// </summary>
		internal void UpdateDipSwitchSettings()
		{
			UpdateDipSwitchSettings(SystemInfoFile);
			DipSwitchList = UpdateDipSwtichList();
			HwSetupVm.OnDipSwitchSettingChanged();
		}

		/// <summary>
		/// The rows are rebuilt from the current SystemInfoFile first, then packed and written into
		/// the given file, so both files end up holding the same bit pattern.
		/// </summary>
		protected override void UpdateSystemInfo(ICIPFile systemInfoFile)
		{
			DipSwitchList = UpdateDipSwtichList();
			UpdateDipSwitchSettings(systemInfoFile);
			OnPropertyChanged("DIPSwitchImage");
			OnPropertyChanged("DipSwitchList");
			OnPropertyChanged("IsRxPluginConnected");
		}

		private static int GetBitsValue(int value, int bitPos)
		{
			// Example: value 6 (binary 110) with bitPos 1 shifts to 3 and masks to 1.
			return (value >> bitPos) & 1;
		}

		private void HwSetupVm_PluginTypeChanged(object sender, EventArgs e)
		{
			var hwSetupVm = sender as IHwSetupVM;
			if (hwSetupVm == null)
			{
				return;
			}

			TopBottomPluginChanged(hwSetupVm);

			
			// The bottom plugin selects the definition and its pin count, so the image binding is
			// refreshed here but not on top plugin changes.
			OnPropertyChanged("DIPSwitchImage");
		}

		private void TopBottomPluginChanged(IHwSetupVM hwSetupVm)
		{
			DipSwitchList = UpdateDipSwtichList();
			// Runs on both bottom and top plugin changes, because the pin 11 rule in
			// UpdateDipSwtichList depends on the top cascading plugin.
			CascadingPlugin = hwSetupVm.CascadingPlugin;
		}

		private void HwSetupVm_TopPluginTypeChanged(object sender, EventArgs e)
		{
			var hwSetupVm = sender as IHwSetupVM;
			if (hwSetupVm == null)
			{
				return;
			}

			TopBottomPluginChanged(hwSetupVm);
			
		}

		private List<DipSwitchSettingDefinition.DipInfo> UpdateDipSwtichList()
		{
			var returnValue = new List<DipSwitchSettingDefinition.DipInfo>();
			// Each of these properties reads the system info file again on every access, including
			// inside the loop below.
			if (RxBottomPlugin == null || HwStickType == null || DipSwitchSettings == null)
			{
				return returnValue;
			}
			var dipswith = DipSwitchSettingDefinitions.First(p => p.Key.ToUpper().Equals(RxBottomPlugin.Value.ToString().ToUpper())).Value;
			if (dipswith == null)
			{
				return returnValue;
			}
			for (int i = 0; i < dipswith.DipSwitchNo.Count; i++)
			{
				// The must-off flag is computed first because the function and tooltip texts both
				// depend on it.
				var mustOff = GetMustOffValue(dipswith, i, HwStickType.Value);
				var value = new DipSwitchSettingDefinition.DipInfo()
				{
					DipSwitchNo = dipswith.DipSwitchNo[i].DipSwitchNo,
					DipSwitchSetting = DipSwitchSettings[i],
					MustOff = mustOff,
					Function = UpdateFunction(i, DipSwitchSettings, mustOff, HwStickType.Value, RxBottomPlugin.Value),
					Tooltip = UpdataTooltip(i, mustOff, DipSwitchSettings, HwStickType.Value, RxBottomPlugin.Value)
				};

				if (HwStickType.Value.Equals(HwType.Flexi))
				{
					// On Flexi with a Muting plugin, pin 11 is forced must-off when pins 8 and 11
					// are both on and no top Io plugin exists. returnValue[7] is pin 8's row,
					// which was already added when index 10 is reached.
					if (RxBottomPlugin.Value.Equals(ConnectionPluginRxType.Muting) && (Pin11 == i + 1) && returnValue[7].DipSwitchSetting && value.DipSwitchSetting)
					{
						if (TopCascadingPluginType == null || !TopCascadingPluginType.Value.Equals(CascadingPluginType.Io))
						{
							value.MustOff = true;
							value.Tooltip = ConfigHWSetupRes.NoIOPluginTooltip;
						}
					}
				}
				returnValue.Add(value);
			}
			return returnValue;
		}
		
		private bool GetMustOffValue(DipSwitchSettingDefinition dipSwtich, int index, HwType hwType)
		{
			var values = hwType == HwType.SIMPLEX
				? dipSwtich.SimplexNoFunction
				: dipSwtich.FlexiNoFunction;
			if (hwType == HwType.SIMPLEX)
			{
				// The no-function lists hold 1-based pin numbers, hence index + 1.
				return values.Contains(index + 1);
			}
			// && binds tighter than ||, so on non-Simplex hardware switching on pin 1 makes every
			// later pin must-off.
			return values.Contains(index + 1) || index > 0 && DipSwitchSettings[0];
		}

		private string UpdataTooltip(int index, bool mustOff, IReadOnlyList<bool> dipSwitchSettings, HwType hwType, ConnectionPluginRxType connectionPluginRxType)
		{
			string value;

			// Pins 5 to 7 take blanking texts with a Blanking plugin, and pins 5 and 6 take start
			// mode texts otherwise. Must-off pins fall back to the plain pin-and-hardware key.
			if (Pin5 == index + 1 || Pin6 == index + 1 || Pin7 == index + 1)
			{
				if (!mustOff && connectionPluginRxType.Equals(ConnectionPluginRxType.Blanking))
				{
					value = BlankingPluginTooltips(index, dipSwitchSettings, hwType);
				}

				else if ((Pin5 == index + 1 || Pin6 == index + 1) && !mustOff && !connectionPluginRxType.Equals(ConnectionPluginRxType.Blanking))
				{
					value = StartmodeTooltip(dipSwitchSettings, hwType);
				}
				else
				{
					value = GetStringFormat(index + 1, hwType);
				}
			}
			else if (Pin8 == index + 1 || Pin9 == index + 1 || Pin10 == index + 1 || (Pin11 == index + 1 && connectionPluginRxType.Equals(ConnectionPluginRxType.Muting)))
			{
				value = MutingPluginTooltips(index, dipSwitchSettings, hwType);
			}
			else
			{
				value = GetStringFormat(index + 1, hwType);
			}

			// A must-off pin shows a fixed text and ignores the key computed above.
			var tooltip = mustOff ? ConfigHWSetupRes.DIPSwitchSettingsMustOFFTooltip : ConfigHWSetupRes.DIPSwitchSettingsTooltip.GetValueRemark(value);
			return tooltip.Replace(OldNewLine, NewLine);
		}

		private string BlankingPluginTooltips(int index, IReadOnlyList<bool> dipSwitchSettings, HwType hwType)
		{
			string value;
			if (Pin6 == index + 1 || Pin7 == index + 1)
			{
				// Pins 6 and 7 share one key suffixed with their states. Example: pin 6 on and pin
				// 7 off gives "10", so the key is 6, 7, hardware name, BL, 10 concatenated.
				string blankingKeywords = (dipSwitchSettings[5] ? "1" : "0") + (dipSwitchSettings[6] ? "1" : "0");
				value = GetStringFormat(Pin6, Pin7, hwType, BlankingKeyword, blankingKeywords);
			}
			else
			{
				value = GetStringFormat(Pin5, hwType, BlankingKeyword);
			}
			return value;
		}

		private string MutingPluginTooltips(int index, IReadOnlyList<bool> dipSwitchSettings, HwType hwType)
		{
			string value;
			// Pin 8 switches pins 9 to 11 between muting and blanking meanings, so its state picks
			// both the keyword and the branch below.
			string functionKeyword = dipSwitchSettings[7] ? MutingKeyword : BlankingKeyword;
			if (Pin8 == index + 1)
			{
				value = GetStringFormat(Pin8, hwType, functionKeyword);
			}
			else
			{
				value = dipSwitchSettings[7] ? MutingActivedTooltip(index, dipSwitchSettings, hwType, functionKeyword) : BlankingActivedTooltip(index, dipSwitchSettings, hwType, functionKeyword);
			}
			return value;
		}

		private string StartmodeTooltip(IReadOnlyList<bool> dipSwitchSettings, HwType hwType)
		{
			// The two-digit code is pin 5's state followed by pin 6's state. Example: pin 5 on and
			// pin 6 off gives "10".
			string startMode = (dipSwitchSettings[4] ? "1" : "0") + (dipSwitchSettings[5] ? "1" : "0");
			return GetStringFormat(Pin5, Pin6, hwType, startMode);
		}

		private string BlankingActivedTooltip(int index, IReadOnlyList<bool> dipSwitchSettings, HwType hwType, string functionKeyword)
		{
			if (Pin9 == index + 1)
			{
				return GetStringFormat(Pin9, hwType, functionKeyword);
			}
			// Index 9 is pin 10 and index Pin10 (10) is pin 11, so pins 10 and 11 share one key
			// with their two states.
			string activeKeyword = (dipSwitchSettings[9] ? "1" : "0") + (dipSwitchSettings[Pin10] ? "1" : "0");
			return GetStringFormat(Pin10, Pin11, hwType, functionKeyword, activeKeyword);
		}

		private string MutingActivedTooltip(int index, IReadOnlyList<bool> dipSwitchSettings, HwType hwType, string functionKeyword)
		{
			// The three digits are the states of pins 9, 10 and 11 (indices 8, 9, 10), so all
			// three pins show the same combined tooltip.
			string activeKeyword = (dipSwitchSettings[Pin8] ? "1" : "0") + (dipSwitchSettings[9] ? "1" : "0") + (dipSwitchSettings[Pin10] ? "1" : "0");
			if (Pin9 == index + 1 || Pin10 == index + 1 || Pin11 == index + 1)
			{
				return GetStringFormat(Pin9, Pin10, Pin11, hwType, functionKeyword, activeKeyword);
			}
			return GetStringFormat(Pin11, hwType, functionKeyword);
		}

		private string UpdateFunction(int index, IReadOnlyList<bool> dipSwitchSettings, bool mustOff, HwType hwType, ConnectionPluginRxType connectionPluginRxType)
		{
			string value;
			if (connectionPluginRxType.Equals(ConnectionPluginRxType.Blanking))
			{
				if (Pin5 == index + 1 || Pin6 == index + 1 || Pin7 == index + 1)
				{
					// With a Blanking plugin only pins 5 to 7 get the BL suffix; other pins use
					// the plain key.
					value = GetStringFormat(index + 1, hwType, BlankingKeyword);
				}
				else
				{
					value = GetStringFormat(index + 1, hwType);
				}
			}
			else if (connectionPluginRxType.Equals(ConnectionPluginRxType.Muting) && index + 1 > 7)
			{
				// With a Muting plugin, pins 8 and above get M or BL depending on pin 8.
				string mutingKeyword = dipSwitchSettings[7] ? MutingKeyword : BlankingKeyword;
				value = GetStringFormat(index + 1, hwType, mutingKeyword);
			}
			else
			{
				value = GetStringFormat(index + 1, hwType);
			}

			if (!mustOff)
			{
				return ConfigHWSetupRes.DIPSwitchSettingsFunction.GetValueRemark(value);
			}

			return ConfigHWSetupRes.DIPSwitchSettingsMustOffFunction;
		}

		private void UpdateDipSwitchSettings(IConfigObject systemInfoFile)
		{
			uint value = 0;
			// Each on switch sets bit i and off switches leave it clear. Example: on, off, on
			// packs to 1 | 4 = 5, stored as "5".
			for (int i = 0; i < DipSwitchList.Count; i++)
			{
				if (DipSwitchList[i].DipSwitchSetting)
				{
					value = (uint)(1 << i | value);
				}
				else
				{
					value = (uint)((0 << i) | value);
				}
			}

			// The value is still computed from DipSwitchList when no file is given, so the list
			// may be rebuilt lazily even then.
			if (systemInfoFile == null)
			{
				return;
			}

			systemInfoFile.SetValue(SystemInfoFullNames.DipswitchSettings, value.ToString());
			OnPropertyChanged("DipSwitchSettingList");
		}

		private string GetDipSwitchImage(int amountOfPins)
		{
			return string.Format("/NORSAREX.DeviceConfigPages;component/Resource/DIPSwitch_{0}_Pins_Plug-in__small.jpg", amountOfPins);
		}

		/// <summary>
		/// Concatenates values with no separator, and enums append their names. Example: (6, 7,
		/// HwType.Flexi, "BL", "10") gives "67FlexiBL10".
		/// </summary>
		private string GetStringFormat(params IComparable[] values)
		{
			var builder = new StringBuilder();
			foreach (var value in values)
			{
				builder.Append(value);
			}
			return builder.ToString();
		}
		#endregion
	}
}
