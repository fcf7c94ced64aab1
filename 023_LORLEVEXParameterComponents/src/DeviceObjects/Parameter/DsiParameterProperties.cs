/*
 * Presents one DSI parameter item to a parameter editing view: it exposes the item's name, limits,
 * units, attributes and writability as bindable properties, and keeps a scaled value text and an
 * internal value text in step with each other. Setting ValueText converts it to an internal value
 * and sets InternalValueText, which converts back to scaled text; each conversion compares strings
 * before assigning, so the round trip stops once both sides agree. A polling updater, idle until
 * EnableUpdates, pushes changed live scaled values into ValueText. For bit-enum cells, a lazily
 * built list of bit items mirrors the value text as a binary string in both directions, and the
 * node's write-permission event refreshes the enable flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.ParameterComponents.Properties;
using LORLEVEX.ParameterComponents.View;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
	public class DsiParameterProperties : NotifyPropertyChanged, Interfaces.IParameterProperties
	{
		public string AccessLevel
		{
			get
			{
				return string.Empty;
			}
		}
		public List<Tuple<string, bool>> Attributes
		{
			get
			{
				// A new list of attribute labels and flags is built on every read, so callers get
				// a fresh snapshot of the descriptor each time.
				var fullPar = m_parItem.Descriptor.Data.Value;
				var attributes = new List<Tuple<string, bool>>
				{
					new Tuple<string, bool>(fullPar.GetAttributeString("ReadOnly"), fullPar.ReadOnly),
					new Tuple<string, bool>(fullPar.GetAttributeString("Hidden"), fullPar.Hidden),
					new Tuple<string, bool>(fullPar.GetAttributeString("RamOnly"), fullPar.RamOnly),
					new Tuple<string, bool>(fullPar.GetAttributeString("ReadOnlyIfRunning"), fullPar.ReadOnlyIfRunning),
					new Tuple<string, bool>(fullPar.GetAttributeString("NotDatalinkIn"), fullPar.NotDatalinkIn)
				};
				return attributes;
			}
		}
		public ObservableCollection<BitItem> BitList
		{
			get
			{
				// The list is built on the first read only; MakeBitList stores it in m_bitList, so
				// later reads return the same collection and its subscribed items.
				if (m_bitList == null)
				{
					return MakeBitList();
				}
				else
				{
					return m_bitList;
				}
			}
		}
		public bool CanWrite
		{
			get
			{
				return m_canWrite;
			}
		}
		public string[] ComboItems
		{
			get
			{
				// A new array is built on each read, and it is null for items that are not enum
				// items.
				return AddComboItems();
			}
		}
		public ParameterCellType ControlType
		{
			get
			{
				return m_controlType;
			}
			set
			{
				m_controlType = value;
				RaisePropertyChanged("ControlType");
			}
		}
		public string DataType
		{
			get
			{
				return m_parItem.Descriptor.Data.Value.ParameterType.ToLocalString();
			}
		}
		public int DecimalPlacesMax
		{
			get
			{
				return 0;
			}
		}
		public string Default
		{
			get
			{
				return m_parItem.DefaultScaledData.Data.String;
			}
		}
		public Interfaces.IParameterDIB DibContent
		{
			get { return null; }
		}
		public List<Tuple<string, bool>> ExtendedAttributes
		{
			get
			{
				return new List<Tuple<string, bool>>();
			}
		}
		public bool HasExtendedAttributes
		{
			get
			{
				return false;
			}
		}
		public bool InternalValueControlEnabled
		{
			get
			{
				return m_internalValueControlEnabled;
			}
		}
		public bool InternalValueIsEditing { get; set; }
		public string InternalValueText
		{
			get
			{
				return m_internalValueText;
			}
			set
			{
				m_internalValueText = value;
				
				// While the scaled value box is being edited, the text is only stored, so the
				// other box is not rewritten under the user's typing.
				if (!ValueIsEditing)
				{
					UpdateValue(value);
					if (ControlType == ParameterCellType.BitEnum)
					{
						// This runs after UpdateValue so the bits are read from the freshly
						// converted m_valueText.
						UpdateBitsFromValue();
					}
				}
				RaisePropertyChanged("InternalValueText");
			}
		}
		public bool CanParameterTypeBeSigned
		{
			get
			{
				// Only UnsignedShort reports unsigned; every other type, including any not listed,
				// is treated as signed.
				switch (m_parItem.Descriptor.Data.Value.ParameterType)
				{
					case (DsiParameterType.SignedShort):
						return true;
					case (DsiParameterType.UnsignedShort):
						return false;
					default:
						return true;
				}
			}
		}
		public int Link
		{
			get
			{
				return m_link;
			}
			set
			{
				m_link = value;
				RaisePropertyChanged("Link");
			}
		}
		public object LinkControlContent
		{
			get
			{
				return null;
			}
		}
		public bool LinkValuesEnabled
		{
			get
			{
				return false;
			}
		}
		public string Max
		{
			get
			{
				return m_parItem.MaximumScaledData.Data.String;
			}
		}
		public string Min
		{
			get
			{
				return m_parItem.MinimumScaledData.Data.String;
			}
		}
		public string Name
		{
			get
			{
				return m_parItem.Name.Data.String;
			}
		}
		public string ReadOnlyDescription
		{
			get
			{
				return m_readOnlyDesc;
			}
		}
		public LORLEVEX.Utilities.ResultLink ReadOnlyDescriptionHelpResultlink
		{
			get
			{
				return m_readOnlyDescHelpResultLink;
			}
		}
		public int SignificantFigures
		{
			get
			{
				return 0;
			}
		}
		public string Units
		{
			get
			{
				return m_parItem.Units.Data.String;
			}
		}
		public bool ValueControlEnabled
		{
			get
			{
				return m_valueControlEnabled;
			}
		}
		public bool ValueIsEditing { get; set; }
		public string ValueText
		{
			get
			{
				return m_valueText;
			}
			set
			{
				m_valueText = value;
				// Mirrors the guard in InternalValueText: no conversion while the internal value
				// box is being edited.
				if (!InternalValueIsEditing)
				{
					UpdateInternalValue(value);
				}
				RaisePropertyChanged("ValueText");
			}
		}
		public DsiParameterProperties(IDsiParameterItem parameterItem, ParameterCellType controlType)
		{
			m_parItem = parameterItem;
			m_controlType = controlType;
			m_valueText = m_parItem?.ScaledValue.Data.String;
			m_internalValueText = m_parItem?.InternalValue.Data.String;
			m_link = 0;
			// The updater starts with an infinite interval, so nothing is polled until
			// EnableUpdates is called.
			InitializeUpdaters();

			// The limits are read once and cached as doubles for the range checks done while a
			// field is being edited.
			m_internalValueMax = Convert.ToDouble(m_parItem.MaximumInternalData.Data.Value.Value);
			m_internalValueMin = Convert.ToDouble(m_parItem.MinimumInternalData.Data.Value.Value);
			m_valueMax = Convert.ToDouble(m_parItem.MaximumScaledData.Data.Value.Value);
			m_valueMin = Convert.ToDouble(m_parItem.MinimumScaledData.Data.Value.Value);

			m_parItem.Manager.Node.CanWriteRefreshed += Node_CanWriteRefreshed;
			// Called directly once so the write flags and read-only text are set before the first
			// refresh event arrives.
			Node_CanWriteRefreshed(null, null);
		}
		public void DisableUpdates()
		{
			// An infinite interval stops polling without discarding the updater, so EnableUpdates
			// can resume it.
			m_liveParameterUpdates.UpdateInterval = Timeout.InfiniteTimeSpan;
		}
		public void EnableUpdates()
		{
			m_liveParameterUpdates.UpdateInterval = TimeSpan.FromMilliseconds(500);
		}
		public DataSize DataTypeSize
		{
			get 
			{
				// Any type other than SignedShort, including unknown ones, is reported as a 16-bit
				// unsigned size.
				switch (m_parItem.Descriptor.Data.Value.ParameterType)
				{
					case (DsiParameterType.SignedShort):
						return DataSize.SignedInt16;
					case (DsiParameterType.UnsignedShort):
						return DataSize.UnsignedInt16;
					default:
						return DataSize.UnsignedInt16;
				}
			}
		}
		public void SetToDefaults()
		{
			// Going through the property setter means the scaled text and, for bit-enum cells, the
			// bits follow the default unless the scaled box is being edited.
			this.InternalValueText = m_parItem.InternalValue.Default.String;
		}
		public Result ValidateInternalValue()
		{
			// Non-empty text is range-checked against the cached limits while editing, and
			// validated by the parameter item otherwise; empty text passes only during editing, so
			// a blank box mid-typing is not flagged but a committed blank is.
			var minMaxInternalErrorResult = new Result("The internal value is invalid",
								Resources.Validation_ParamProp_InternalValue_Header,
								string.Format(CultureInfo.CurrentCulture, Resources.Validation_ParamProp_InternalValue_Message, m_internalValueMin, m_internalValueMax));
			if (!m_internalValueText.IsNullOrEmpty())
			{
				if (InternalValueIsEditing)
				{
					return Helpers.ParameterPropertiesValidation.MinMaxValidation(m_internalValueText, m_internalValueMax, m_internalValueMin, InternalValueIsEditing, minMaxInternalErrorResult);
				}
				var val = DataExtensions.Validate(m_parItem.InternalValue, InternalValueText);
				if (val.Result.IsError())
				{
					return minMaxInternalErrorResult;
				}
				return Result.GetSuccessResult();
			}
			else if (InternalValueIsEditing)
			{
				return Result.GetSuccessResult();
			}
			return minMaxInternalErrorResult;
		}

		public Result ValidateValue()
		{
			var minMaxValueErrorResult = new Result("The value is invalid",
								Resources.Validation_ParamProp_Value_Header,
								string.Format(CultureInfo.CurrentCulture, Resources.Validation_ParamProp_Value_Message, Min, Max));
			if (!m_valueText.IsNullOrEmpty())
				{

				if (ValueIsEditing)
				{
					return Helpers.ParameterPropertiesValidation.MinMaxValidation(m_valueText, m_valueMax, m_valueMin, ValueIsEditing, minMaxValueErrorResult);
				}
				var value = DataExtensions.Validate(m_parItem.ScaledValue, ValueText);
				if (value.Result.IsError())
				{
					return minMaxValueErrorResult;
				}
				return Result.GetSuccessResult();
			}
			else if (ValueIsEditing)
			{
				return Result.GetSuccessResult();
			}
			return minMaxValueErrorResult;
		}
		public void WriteToParameterList()
		{
			// Nothing is written and nothing is reported when the internal text fails validation.
			var val = DataExtensions.Validate(m_parItem.InternalValue, InternalValueText);
			if (val.Result.IsSuccess())
			{
				Write(val.Data);
			}
		}
		private string[] AddComboItems()
		{
			if (m_parItem is IDsiParameterItemEnum item)
			{
				// Labels are copied in the enumeration order of EnumValues, so index i in the
				// array lines up with bit i in MakeBitList.
				string[] combo = new string[item.EnumValues.Count];
				int i = 0;
				foreach (var iter in item.EnumValues)
				{
					combo[i] = iter.Value;
					++i;
				}
				return combo;
			}
			return null;
		}

		private void BitsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			UpdateValueFromBits();
		}

		private void InitializeUpdaters()
		{
			m_liveParameterUpdates = SingleUpdater.Create<DsiScaledValue>(m_parItem.ScaledValue, Timeout.InfiniteTimeSpan, ParameterUpdates);
			// With OnlyChanged, ParameterUpdates is called only when the polled value differs from
			// the previous one.
			m_liveParameterUpdates.CallbackData = CallbackData.OnlyChanged;
		}
		private ObservableCollection<BitItem> MakeBitList()
		{
			m_bitList = new ObservableCollection<BitItem>();
			// The scaled value's 64-bit integer is turned into bytes and then into booleans, so
			// bits[i] is the state of bit i of the current value.
			var ba = new BitArray(m_parItem.ScaledValue.Data.Value.Int64Value.GetBytes());
			bool[] bits = ba.Cast<bool>().ToArray();
			if (m_parItem is IDsiParameterItemEnum parItemEnum)
			{
				// Bits outside the mask built from the highest set bit of the maximum scaled value
				// are marked masked and shown disabled.
				int mostSignificantBit = Math2.MostSignificantBitSet((uint)parItemEnum.MaximumScaledData.Data.Value.Int64Value);
				// The list always has 16 entries; for items that are not enum items the collection
				// stays empty.
				int numberOfBits = 16;
				BitItem[] bitItems = new BitItem[numberOfBits];
				var comboBoxItems = AddComboItems();
				for (int i = 0; i < numberOfBits; ++i)
				{
					BitItem item = null;
					bool isMasked = ((Math2.BitFill(mostSignificantBit + 1) & (1UL << i)) == 0) || (i >= numberOfBits);
					//if the comboItems is less than the number of bits
					if (i >= comboBoxItems.Length)
					{
						// Bits without an enum label get a generic label formatted with their
						// index.
						item = new BitItem(string.Format(CultureInfo.CurrentCulture, Resources.Bit, i), i, !isMasked, bits[i], isMasked);
					}
					else //if one of the combo items
					{
						item = new BitItem(comboBoxItems[i], i, !isMasked, bits[i], isMasked);
					}
					m_bitList.Add(item);
					// Subscribing here means any change to a bit item rebuilds ValueText through
					// UpdateValueFromBits.
					item.PropertyChanged += this.BitsChanged;
				}
			}
			return m_bitList;
		}

		private void Node_CanWriteRefreshed(object sender, EventArgs e)
		{
			var instanceWrite = m_parItem.InstanceCanWrite;
			var scaledWritable = m_parItem.ScaledValue.CanWrite;
			var internalWritable = m_parItem.InternalValue.CanWrite;
			var resultLink = m_parItem.Manager.CanWrite(m_parItem.ScaledValue);

			// Instance, scaled and internal writability are tracked separately, and the read-only
			// text comes from the scaled value's write result.
			m_canWrite = instanceWrite.IsSuccess();
			m_readOnlyDesc = scaledWritable?.Message;
			m_internalValueControlEnabled = internalWritable.IsSuccess();
			m_valueControlEnabled = scaledWritable.IsSuccess();
			m_readOnlyDescHelpResultLink = resultLink?.HelpResultLink;
			RaisePropertyChanged("CanWrite");
			RaisePropertyChanged("ReadOnlyDescription");
			RaisePropertyChanged("InternalValueControlEnabled");
			RaisePropertyChanged("ValueControlEnabled");
			RaisePropertyChanged("ReadOnlyDescriptionHelpResultlink");

		}
		private void ParameterUpdates(Datum<DsiScaledValue> newParameterValue, UpdateInfo ui)
		{
			// Comparing first avoids a redundant conversion and change notification when the
			// polled value matches the text already shown.
			if (newParameterValue.String != ValueText)
			{
				ValueText = newParameterValue.String;
			}
		}

		private void UpdateBitsFromValue()
		{
			// Spaces are removed and the characters reversed so temp[0] is the lowest bit; for
			// example "0000 0101" becomes "10100000", setting bits 0 and 2.
			char[] temp = m_valueText.Replace(" ", string.Empty).ToCharArray();
			Array.Reverse(temp);
			for (int i = 0; i < BitList.Count; ++i)
			{
				if (temp[i] == '1')
				{
					// A masked bit is never set, but it is still cleared when its character is not
					// '1'.
					if (!BitList[i].IsMasked)
					{
						BitList[i].Value = true;
					}
				}
				else
				{
					BitList[i].Value = false;
				}
			}
		}
		private void UpdateInternalValue(string value)
		{
			if (!value.IsNullOrEmpty())
			{
				// The text is parsed as a scaled value; if parsing fails, the internal text is
				// left unchanged.
				var scaled = DataExtensions.TryGetData(m_parItem.ScaledValue, value, DateTime.MinValue, out var scaledDatum);
				if (scaled.IsSuccess())
				{
					// The conversion result is not checked; only a non-null converted datum
					// updates the internal text.
					m_parItem.TryConvertScaledToInternal(scaledDatum, false, out var internalDatum);
					if (internalDatum.IsNotNull())
					{
						if (!InternalValueText.Equals(internalDatum.String))
						{
							InternalValueText = internalDatum.String;
						}
					}
				}
			}
		}
		private void UpdateValue(string internalValue)
		{
			if (!internalValue.IsNullOrEmpty())
			{
				// The text is parsed as an internal value and converted to scaled text; on a parse
				// failure ValueText is left as it is.
				var result = DataExtensions.TryGetData(this.m_parItem.InternalValue, internalValue, DateTime.MinValue, out var internalDatum);
				if (result.IsSuccess())
				{
					if (!ValueText.Equals(m_parItem.ConvertInternalToScaled(internalDatum, false).String))
					{
						ValueText = m_parItem.ConvertInternalToScaled(internalDatum, false).String;
					}
				}
			}
		}
		private void UpdateValueFromBits()
		{
			// Building from the highest index down, bits 0 and 2 set in a 16-entry list give
			// "0000000000000101", which the ValueText setter then converts to an internal value.
			string value = string.Empty;

			//Our bitlist is already LSB first
			//the value text needs to be LSB last
			//so we build it and invert it
			for (int i = BitList.Count - 1; i >= 0; --i)
			{
				if (BitList[i].Value)
				{
					value += "1";
				}
				else
				{
					value += "0";
				}
			}
			ValueText = value;
		}
		private async void Write(DsiInternalValue newValue)
		{
			// The caller does not await this, so WriteToParameterList returns before the write
			// completes.
			await m_parItem.InternalValue.WriteAsync(newValue);
		}

		/// <summary>
		/// Polls the scaled value; its interval is switched by EnableUpdates and DisableUpdates.
		/// </summary>
		private SingleUpdater m_liveParameterUpdates;
		private IDsiParameterItem m_parItem;
		private int m_link;
		private string m_valueText;
		private string m_internalValueText;
		private ParameterCellType m_controlType;
		private double m_internalValueMax;
		private double m_internalValueMin;
		private double m_valueMax;
		private double m_valueMin;
		/// <summary>
		/// Null until BitList is first read.
		/// </summary>
		private ObservableCollection<BitItem> m_bitList;
		private bool m_canWrite;
		private string m_readOnlyDesc;
		private bool m_internalValueControlEnabled;
		private bool m_valueControlEnabled;
		private ResultLink m_readOnlyDescHelpResultLink;
	}
}
