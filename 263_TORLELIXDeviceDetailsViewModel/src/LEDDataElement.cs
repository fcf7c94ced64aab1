/*
 * Provides one editable LED configuration row for a view whose second field depends on the first.
 * The row's type filter picks which list of selectable values applies, and changing it resets the
 * value to that list's first entry. Both fields live in a composed CIP data item passed in by the
 * caller, read and written by position 0 (type filter) and 1 (value). The filter choices and the
 * per-type value lists are built once in the static constructor and shared by every instance.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using Globalization = TORLELIX.Vsx.Globalization.ConfigViewsRex;

namespace TORLELIX.DeviceDetailsViewModel
{
	/// <summary>
	/// This class is specifically used in homepage
	/// </summary>
	public class LEDDataElement : ViewModelBase
	{
		/// <summary>
		/// Output takes the value 1 implicitly.
		/// </summary>
		public enum LEDType { Input = 0, Output };

		#region Define Names and Lists
		private static readonly string ZeroString = "0";

		/// <summary>
		/// Static field initializers run before this body, so filterList_ and dic_ already exist
		/// here even though they are declared below. Keys are the enum's byte value as decimal
		/// text, the same form TypeFilter must hold for LEDValues to find a list.
		/// </summary>
		static LEDDataElement()
		{
			dic_.Add(((byte)LEDValueConstants.eLEDType.NotUsed).ToString(), NotUseArray);
			dic_.Add(((byte)LEDValueConstants.eLEDType.Terminal).ToString(), TerminalArray);
			dic_.Add(((byte)LEDValueConstants.eLEDType.SMF).ToString(), SMFArray);
			dic_.Add(((byte)LEDValueConstants.eLEDType.SOF).ToString(), SOFArray);

			String s = String.Empty;
			s = ((byte)LEDValueConstants.eLEDType.NotUsed).ToString();
			filterList_.Add(new DisplayValue(Globalization.LEDDataTypeFilterNotUsedCaption, s));
			s = ((byte)LEDValueConstants.eLEDType.Terminal).ToString();
			filterList_.Add(new DisplayValue(Globalization.LEDDataTypeFilterTerminalCaption, s));
			s = ((byte)LEDValueConstants.eLEDType.SMF).ToString();
			filterList_.Add(new DisplayValue(Globalization.LEDDataTypeFilterSMFCaption, s));
			s = ((byte)LEDValueConstants.eLEDType.SOF).ToString();
			filterList_.Add(new DisplayValue(Globalization.LEDDataTypeFilterSOFCaption, s));
		}

		private static ObservableCollection<DisplayValue> filterList_ = new ObservableCollection<DisplayValue>();
		private static Dictionary<string, ObservableCollection<DisplayValue>> dic_ = new Dictionary<string, ObservableCollection<DisplayValue>>();
		/// <summary>
		/// Each of these builders returns a new collection per call; the static constructor calls
		/// each once, so dic_ holds a single shared instance per type.
		/// </summary>
		private static ObservableCollection<DisplayValue> NotUseArray
		{
			get
			{
				ObservableCollection<DisplayValue> temp = new ObservableCollection<DisplayValue>();
				String s;
				s = ((byte)LEDValueConstants.eLEDType.NotUsed).ToString();
				temp.Add(new DisplayValue(Globalization.LEDDataTypeFilterNotUsedCaption, s));

				return temp;
			}
		}
		private static ObservableCollection<DisplayValue> TerminalArray
		{
			get
			{
				String txt = String.Empty;
				ObservableCollection<DisplayValue> temp = new ObservableCollection<DisplayValue>();
				for (int i = 0; i < LEDValueConstants.LEDTerminalItemCount; i++)
				{
					// Indexes below 10 get a leading zero so captions read as two digits: index 3
					// gives prefix + "03", index 12 gives prefix + "12". The stored value comes
					// from the constant table at the same index.
					if (i < 10)
					{
						txt = Globalization.LEDDataTerminalPrefixCaption + ZeroString + i.ToString();
					}
					else
						txt = Globalization.LEDDataTerminalPrefixCaption + i.ToString();
					temp.Add(new DisplayValue(txt, LEDValueConstants.LEDTerminalValuesArray[i]));
				}

				return temp;
			}
		}
		private static ObservableCollection<DisplayValue> SMFArray
		{
			get
			{
				ObservableCollection<DisplayValue> temp = new ObservableCollection<DisplayValue>();
				// Captions count from 1 while stored values count from 0: the first entry shows
				// prefix + "1" and stores "0".
				for (int i = 1; i <= LEDValueConstants.LEDSMFItemCount; i++)
				{
					temp.Add(new DisplayValue(Globalization.LEDDataSMFPrefixCaption + i.ToString(), (i - 1).ToString()));
				}

				return temp;
			}
		}
		private static ObservableCollection<DisplayValue> SOFArray
		{
			get
			{
				ObservableCollection<DisplayValue> temp = new ObservableCollection<DisplayValue>();
				for (int i = 1; i <= LEDValueConstants.LEDSOFItemCount; i++)
				{
					temp.Add(new DisplayValue(Globalization.LEDDataSOFPrefixCaption + i.ToString(), (i - 1).ToString()));
				}

				return temp;
			}
		}
		#endregion

		#region Data Members
		private LEDType type_;
		private String index_ = String.Empty;

		private ICIPComposeDataType ledConfigurationItem;

		#endregion


		#region Construction and Destruction
		public LEDDataElement(IDeviceConfiguration deviceConfig, LEDType type, String index, ICIPComposeDataType item)
			: base(deviceConfig, deviceConfig.MetaData)
		{
			IsDirtyTriggerEnabled = true;

			type_ = type;

			index_ = index;

			ledConfigurationItem = item;
		}
		#endregion

		#region Public Properties

		public LEDType Type
		{
			get
			{
				// verify the instance has not been disposed
				ThrowExceptionIfDisposed();

				return type_;
			}
		}

		public String Index
		{
			get
			{
				// verify the instance has not been disposed
				ThrowExceptionIfDisposed();

				return index_;
			}
		}

		public String TypeFilter
		{
			get
			{
				// verify the instance has not been disposed
				ThrowExceptionIfDisposed();

				return ledConfigurationItem.GetValue(0);
			}
			set
			{
				// verify the instance has not been disposed
				ThrowExceptionIfDisposed();

				// Ordinal comparison, so only an exact text change rewrites the item and raises
				// notifications. After a change, Value is reset to the first entry of the new
				// type's list, or to an empty string when the new type has no list in dic_.
				if (!ledConfigurationItem.GetValue(0).Equals(value, StringComparison.Ordinal))
				{
					ledConfigurationItem.SetValue(0, value);

					OnPropertyChanged("TypeFilter");
					OnPropertyChanged("LEDValues");
					Value = (LEDValues != null) ? LEDValues[0].RealValue : String.Empty;
				}
			}
		}
		public String Value
		{
			get
			{
				// verify the instance has not been disposed
				ThrowExceptionIfDisposed();

				return ledConfigurationItem.GetValue(1);
			}
			set
			{
				// verify the instance has not been disposed
				ThrowExceptionIfDisposed();

				// A null is ignored, leaving position 1 unchanged and raising no notification.
				if (value != null)
				{
					ledConfigurationItem.SetValue(1, value);
					OnPropertyChanged("Value");
				}
			}
		}

		public ObservableCollection<DisplayValue> LEDTypeFilters
		{
			get
			{
				return filterList_;
			}
		}
		public ObservableCollection<DisplayValue> LEDValues
		{
			get
			{
				// verify the instance has not been disposed
				ThrowExceptionIfDisposed();

				// Returns the shared static list, so any edit to it would show in every row; null
				// means the current filter text is not one of the four keys.
				if (dic_.ContainsKey(TypeFilter))
				{
					return dic_[TypeFilter];
				}

				return null;
			}
		}
		#endregion

		#region Public Methods
		public override string ToString()
		{
			// For example, an Output row with index "3" gives "Output_R3".
			return String.Format("{0}_R{1}", Type, Index);
		}

		#endregion

	}

	public class DisplayValue
	{
		public DisplayValue(string displayText, string value)
		{
			DisplayText = displayText;
			RealValue = value;
		}

		public string DisplayText { get; set; }
		public string RealValue { get; set; }

		public override string ToString()
		{
			return DisplayText;
		}
	}

}
