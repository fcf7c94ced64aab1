/*
 * Handles enumerated diagnostic items on top of the integer item. Language data supplies
 * byte-keyed names, which are kept in a sorted list for lookup and in an ordered list, each
 * exposed through a read-only view. Scaled text is first matched against the names without regard
 * to case and otherwise parsed as an integer by the base. Validation runs the base integer checks
 * and then requires a whole number from 0 to 255 that is a defined key. Conversion uses zero
 * decimal places, and scaled display text shows the name unless the value is unknown or is a
 * minimum or maximum.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Diagnostics
{
	internal class DpiDiagnosticItemEnum : DpiDiagnosticItemInt, IDpiDiagnosticItemEnum
	{
		#region Constructor

		internal DpiDiagnosticItemEnum(IDpiDiagnosticsClass owner, ushort parNumber, DiagnosticDefinitionItemData diagnosticInstanceDefinitionData) :
			base(owner, parNumber, diagnosticInstanceDefinitionData)
		{
			// nothing to do
		}

		/// <summary>
		/// Wraps the backing collections once. The ReadOnlyCollection over m_EnumList shows the
		/// contents that SetLanguageData later clears and refills.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			EnumValues = new ReadOnlySortedList<byte, string>(m_Enumerations);
			EnumList = new ReadOnlyCollection<KeyValuePair<byte, string>>(m_EnumList);
		}

		/// <summary>
		/// Both collections are cleared even when langData is not enum data, which leaves the item
		/// with no names. SortedList.Add throws ArgumentException on a duplicate key, so
		/// enumerations must have unique keys.
		/// </summary>
		internal override void SetLanguageData(DiagnosticLanguageItemData langData)
		{
			base.SetLanguageData(langData);

			DiagnosticLanguageItemEnumData data = langData as DiagnosticLanguageItemEnumData;
			m_EnumList.Clear();
			m_Enumerations.Clear();
			if (data.IsNotNull())
			{
				foreach (KeyValuePair<byte, string> pair in data.Enumerations)
				{
					m_EnumList.Add(pair);
					m_Enumerations.Add(pair.Key, pair.Value);
				}
			}
		}

		#endregion

		#region Value Operations

		/// <summary>
		/// Scans the names in key order and the first case-insensitive ordinal match wins; for
		/// names {1:"Run"}, the text "run" yields scaled value 1. Text that matches no name, such
		/// as "3", goes to the integer parse, and the enum check is left to validation.
		/// </summary>
		public override Result TryParseScaled(string scaledString, DateTime utcTimeStamp, out Datum<DpiParameterData> scaledData)
		{
			for (int idx = 0; idx < EnumValues.Count; idx++)
			{
				if (String.Compare(scaledString, EnumValues.Values[idx], StringComparison.OrdinalIgnoreCase) == 0)
				{
					scaledData = GetFullScaledData(DpiParameterData.CreateScaled(new DatumVariant((long)EnumValues.Keys[idx]), (DpiParameterDescriptor)Descriptor), MMDVType.Value, 
                        utcTimeStamp);
					return Result.GetSuccessResult();
				}
			}

			return base.TryParseScaled(scaledString, utcTimeStamp, out scaledData);
		}

		/// <summary>
		/// The base checks for type, bounds and result text run first; the enum test applies only
		/// to values that pass them.
		/// </summary>
		public override ValidateResponse<DpiParameterData> InstanceValidateInternal(DpiParameterData value)
		{
			// start out as normal
			ValidateResponse<DpiParameterData> response = base.InstanceValidateInternal(value);
			if (response.Result.IsSuccess() == false)
			{
				return response;
			}
			// and then further check to make sure the value is within the descriptor's defined enums
			DpiInteger dataTyped = (DpiInteger) value;

			// Fraction and range are tested before the byte cast because converting decimal 256 to
			// byte throws OverflowException, and 2.5 would otherwise truncate to key 2 and be
			// accepted.
			if ((dataTyped.Value != Math.Truncate(dataTyped.Value)) || (dataTyped.Value < 0M) || (dataTyped.Value > 255M) ||
			    (EnumValues.ContainsKey((byte) dataTyped.Value) == false))
			{
				return new ValidateResponse<DpiParameterData>(dataTyped,
					new Result("value is not a known enum", DescriptionHelper.InvalidValueHeader(InternalValue),
					           String.Format(CultureInfo.CurrentCulture, Resources.ValueEnumNotDefined_Message, value)));
			}

			return response;

		}

		/// <summary>
		/// internalData keeps whatever the base conversion produced, even when the enum test below
		/// then rejects the value.
		/// </summary>
		public override ValidateResponse<DpiParameterData> InstanceValidateScaled(Datum<DpiParameterData> value, out Datum<DpiParameterData> internalData)
		{
			// start out as normal
			ValidateResponse<DpiParameterData> response = base.InstanceValidateScaled(value, out internalData);
			if (response.Result.IsSuccess() == false)
			{
				return response;
			}

			// and then further check to make sure the value is within the descriptor's defined enums
			DpiInteger dataTyped = (DpiInteger) value.Value;

			if ((dataTyped.Value != Math.Truncate(dataTyped.Value)) || (dataTyped.Value < 0M) || (dataTyped.Value > 255M) ||
			    (EnumValues.ContainsKey((byte) dataTyped.Value) == false))
			{
				return new ValidateResponse<DpiParameterData>(dataTyped,
				                                              new Result("value is not a known enum",
				                                                         DescriptionHelper.InvalidValueHeader(ScaledValue),
				                                                         String.Format(CultureInfo.CurrentCulture,
				                                                                       Resources.ValueEnumNotDefined_Message, value)));
			}

			return response;
		}


		/// <summary>
		/// Scales with zero decimal places, so a whole enum number stays whole; a type mismatch
		/// throws ArgumentException.
		/// </summary>
		public override Datum<DpiParameterData> ConvertInternalToScaled(Datum<DpiParameterData> internalData, MMDVType mmdType)
		{
			if (internalData.Value.ParameterType != Descriptor.ParameterType() )
			{
				throw new ArgumentException("Cannot convert a value that is a different data type");
			}

			// enums can only scale & unscale to themselves
			DpiParameterData scaledValue = internalData.Value.ScaleValue(1, 1, 1, 0, 0);

			return GetFullScaledData(scaledValue, mmdType, internalData.UtcTimeStamp);
		}

		/// <summary>
		/// Mirrors ConvertInternalToScaled: a type mismatch throws, and an unscale failure returns
		/// the result with a null out value.
		/// </summary>
		public override Result TryConvertScaledToInternal(Datum<DpiParameterData> scaledData, MMDVType mmdType, out Datum<DpiParameterData> internalData)
		{
			if (scaledData.Value.ParameterType != Descriptor.ParameterType() )
			{
				throw new ArgumentException("Cannot convert a value that is a different data type");
			}

			DpiParameterData internalValue;
			Result result = scaledData.Value.TryUnscaleValue(1, 1, 1, 0, 0, out internalValue);

			if (result.IsSuccess() == false)
			{
				internalData = null;
				return result;
			}

			internalData = GetFullInternalData(internalValue, mmdType, scaledData.UtcTimeStamp);
			return result;
		}

		/// <summary>
		/// With names {2:"Stop"}, value 2 shows "Stop" for MMDVType.Value but "2" for Minimum or
		/// Maximum, and an undefined value such as 7 falls back to its number. The raw value is the
		/// number cast to long.
		/// </summary>
		public override Datum<DpiParameterData> GetFullScaledData(DpiParameterData scaledValue, MMDVType mmdType, DateTime utcTime)
		{
			string enumDescription ;
			DpiInteger dataTyped = (DpiInteger)scaledValue;

			if ((dataTyped.Value != Math.Truncate(dataTyped.Value)) || (dataTyped.Value < 0M) || (dataTyped.Value > 255M) ||
			    !EnumValues.TryGetValue((byte) dataTyped.Value, out enumDescription))
			{
				enumDescription = scaledValue.ToString();
			}

			return new Datum<DpiParameterData>(scaledValue,
			                                   (mmdType == MMDVType.Minimum || mmdType == MMDVType.Maximum) ? scaledValue.ToString() : enumDescription,
			                                   (long)((DpiInteger) scaledValue).Value,
			                                   utcTime);
		}
		#endregion

		/// <summary>
		/// Set in Initialize, so this is null before that call; keys are the enum numbers and
		/// values their names.
		/// </summary>
		public ReadOnlySortedList<byte, string> EnumValues { get; private set; }
		public ReadOnlyCollection<KeyValuePair<byte, string>> EnumList { get; private set; }
		/// <summary>
		/// Lookup store behind EnumValues; SetLanguageData refills it together with m_EnumList.
		/// </summary>
		private SortedList<byte, string> m_Enumerations = new SortedList<byte, string>();
		/// <summary>
		/// Keeps the pairs in the order the language data listed them, for EnumList.
		/// </summary>
		private List<KeyValuePair<byte, string>> m_EnumList = new List<KeyValuePair<byte, string>>(); 
	}
}
