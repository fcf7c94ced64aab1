using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
	/// <summary>
	/// A Parameter that represents an BITENUM
	/// </summary>
	internal class DpiParameterItemBit : DpiParameterItem, IDpiParameterItemBit
	{
		/// <summary>
		/// Keyed by bit number for lookup, while m_EnumList below keeps the order in which the
		/// language data listed the bits.
		/// </summary>
		private SortedList<byte, String> m_Enumerations = new SortedList<byte, string>();
		private List<KeyValuePair<byte, String>> m_EnumList = new List<KeyValuePair<byte, String>>();

		/// <summary>
		/// Initializes a new instance of the <see cref="DpiParameterItemBit"/> class.
		/// </summary>
		/// <param name="owner">The owner of this parameter.</param>
		/// <param name="parNumber">The par number of this parameter.</param>
		/// <param name="defData">The definition data for this parameter.</param>
		/// <param name="strings">The strings for this parameter.</param>
		internal DpiParameterItemBit(IDpiParametersClass owner, UInt16 parNumber, ParameterDefinitionItemData defData, StandardResourceStrings strings) :
				 base(owner, parNumber, defData, strings)
		{
			// The read-only wrappers are created once over the private collections, so
			// SetLanguageData refills them in place and callers holding EnumValues or EnumList see
			// the new names.
			EnumValues = new ReadOnlySortedList<byte, string>(m_Enumerations);

			EnumList = new ReadOnlyCollection<KeyValuePair<byte, string>>(m_EnumList);

			// Only bit definition data carries a mask; any other definition type leaves
			// BitEnumMask at zero.
			var BitDef = defData as ParameterDefinitionItemBitData;
			if (BitDef.IsNotNull())
				BitEnumMask = BitDef.BitEnumMask;
		}

		/// <summary>
		/// Sets the language data for this parameter.
		/// </summary>
		/// <param name="langData">The language data.</param>
		internal override void SetLanguageData(ParameterLanguageItemData langData)
		{
			base.SetLanguageData(langData);

			var BitLang = langData as ParameterLanguageItemEnumData;

			// Both collections are cleared before refilling so switching language never leaves
			// names from the previous one; when the language data is not enum data they stay
			// empty.
			m_EnumList.Clear();
			m_Enumerations.Clear();

			if (BitLang.IsNotNull())
			{
				foreach (KeyValuePair<byte, String> Enumeration in BitLang.Enumerations)
				{
					m_EnumList.Add(Enumeration);
					// SortedList.Add throws on a duplicate bit number, so the language data must
					// name each bit at most once; m_EnumList has already received that entry by
					// then.
					m_Enumerations.Add(Enumeration.Key, Enumeration.Value);
				}
			}
		}

		/// <summary>
		/// Tries to create a parameter from a string that was retrieved from a drive.
		/// </summary>
		/// <param name="internalString">The string.</param>
		/// <param name="utcTimeStamp">The time stamp for when this data was retrieved (in UTC)</param>
		/// <param name="internalData">The data.</param>
		/// <returns>The result</returns>
		public override Result TryParseInternal(String internalString, DateTime utcTimeStamp, out Datum<DpiParameterData> internalData)
		{
			internalData = null;

			DpiParameterData RealData;
			// The current internal value is used only as a template that knows how to parse text
			// for this parameter's type.
			Result Res = InternalValue.Data.Value.TryCreateFromString(internalString, out RealData);

			if (!Res.IsSuccess())
			{
				// The header names the scaled value even when internal text failed to parse,
				// matching the other validation messages.
				Res.Header = DescriptionHelper.InvalidValueHeader(ScaledValue);
				return Res;
			}

			// Parsed internal text is always wrapped as MMDVType.Value, not as a minimum, maximum
			// or default.
			internalData = GetFullInternalData(RealData, MMDVType.Value, utcTimeStamp);
			return Res;
		}

		/// <summary>
		/// Tries to create a parameter from a string that was retrieved from a drive.
		/// </summary>
		/// <param name="scaledString">The string.</param>
		/// <param name="utcTimeStamp">The time stamp for when this data was retrieved (in UTC)</param>
		/// <param name="scaledData">The data.</param>
		/// <returns>The result</returns>
		public override Result TryParseScaled(String scaledString, DateTime utcTimeStamp, out Datum<DpiParameterData> scaledData)
		{
			scaledData = null;

			DpiParameterData RealData;
			Result Res = ScaledValue.Data.Value.TryCreateFromString(scaledString, out RealData);

			if (!Res.IsSuccess())
			{
				Res.Header = DescriptionHelper.InvalidValueHeader(ScaledValue);
				return Res;
			}

			scaledData = GetFullScaledData(RealData, MMDVType.Value, utcTimeStamp);
			return Res;
		}
		/// <summary>
		/// Determines if the value is valid given an instance's states.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The validate response</returns>
		public override ValidateResponse<DpiParameterData> InstanceValidateInternal(DpiParameterData value)
		{
			//This parameter type didn't match!
			if (value.ParameterType != Descriptor.ParameterType())
			{
				return new ValidateResponse<DpiParameterData>(value, new Result(
					"value type doesn't match parameter's type",
					DescriptionHelper.InvalidValueHeader(ScaledValue),
					String.Format(CultureInfo.CurrentCulture, Resources.NotInteger, value.ToString())
					));
			}

			//It's out of min/max bounds
			lock (ItemSyncRoot)
			{
				// Minimum and maximum are read under ItemSyncRoot so both bounds come from the
				// same state.
				if (value > MaximumInternalData.Data.Value)
					return new ValidateResponse<DpiParameterData>(value, new Result(
						"value is past max",
						DescriptionHelper.InvalidValueHeader(ScaledValue),
						String.Format(CultureInfo.CurrentCulture, Resources.BeyondMax, value.ToString(), MaximumInternalData.Data.Value.ToString())
						));

				if (value < MinimumInternalData.Data.Value)
					return new ValidateResponse<DpiParameterData>(value, new Result(
						"value is past min",
						DescriptionHelper.InvalidValueHeader(ScaledValue),
						String.Format(CultureInfo.CurrentCulture, Resources.BeyondMin, value.ToString(), MinimumInternalData.Data.Value.ToString())
						));
			}

			//Need to check to make sure that they didn't try to flip bits that are readonly
			var WriteValue = ((DpiBitArray)value).GetUIntToWrite();
			// A bit outside AvailableBits is cleared by the AND, so any difference from WriteValue
			// means the value sets a bit that may not be written; the check comes after the
			// min/max test so range errors are reported first.
			var WriteValueBeforeFilter = (WriteValue & (uint)AvailableBits.Data);

			if (WriteValue != WriteValueBeforeFilter)
			{
				return new ValidateResponse<DpiParameterData>(value, new Result(
					"trying to write bits that are masked out as not-writable",
					DescriptionHelper.InvalidValueHeader(ScaledValue),
					String.Format(CultureInfo.CurrentCulture, Resources.BitStringHasBadActiveBit_Message,
						new DpiBitArray(BitConverter.GetBytes(WriteValue), 0, Descriptor).ToString())
					));
			}
			// All checks passed; the response carries the line that would be written for this
			// value.
			return new ValidateResponse<DpiParameterData>(value, InternalValue.WriteValueLine(value));
		}

		/// <summary>
		/// Determines if a string is a valid scaled value.
		/// </summary>
		/// <param name="scaledData">The scaled value.</param>
		/// <param name="internalData">The full data associated with that internal . This data will be null if the response is invalid.</param>
		/// <returns>
		/// The validate response
		/// </returns>
		public override ValidateResponse<DpiParameterData> InstanceValidateScaled(Datum<DpiParameterData> scaledData, out Datum<DpiParameterData> internalData)
		{
			internalData = null;

			//This parameter type didn't match!
			if (scaledData.Value.ParameterType != Descriptor.ParameterType())
			{
				return new ValidateResponse<DpiParameterData>(scaledData.Value, new Result(
					"value is not same type as parameter's type",
					DescriptionHelper.InvalidValueHeader(ScaledValue),
					String.Format(CultureInfo.CurrentCulture, Resources.NotInteger, scaledData.Value.ToString())
					));
			}

			//It's out of min/max bounds
			lock (ItemSyncRoot)
			{
				if (scaledData.Value > MaximumScaledData.Data.Value)
					return new ValidateResponse<DpiParameterData>(scaledData.Value, new Result(
						"value is beyond max",
						DescriptionHelper.InvalidValueHeader(ScaledValue),
						String.Format(CultureInfo.CurrentCulture, Resources.BeyondMax, scaledData.Value.ToString(), MaximumScaledData.Data.Value.ToString())
						));

				if (scaledData.Value < MinimumScaledData.Data.Value)
					return new ValidateResponse<DpiParameterData>(scaledData.Value, new Result(
						"value is beyond min",
						DescriptionHelper.InvalidValueHeader(ScaledValue),
						String.Format(CultureInfo.CurrentCulture, Resources.BeyondMin, scaledData.Value.ToString(), MinimumScaledData.Data.Value.ToString())
						));
			}

			// Same writable-bit test as the internal path; scaled and internal bit patterns are
			// identical for this type.
			var WriteValue = ((DpiBitArray)scaledData.Value).GetUIntToWrite();
			var WriteValueBeforeFilter = (WriteValue & (uint)AvailableBits.Data);

			if (WriteValue != WriteValueBeforeFilter)
			{
				return new ValidateResponse<DpiParameterData>(scaledData.Value, new Result(
					"trying to write bits that are masked out as not-writable",
					DescriptionHelper.InvalidValueHeader(ScaledValue),
					String.Format(CultureInfo.CurrentCulture, Resources.BitStringHasBadActiveBit_Message,
						new DpiBitArray(BitConverter.GetBytes(WriteValue), 0, Descriptor).ToString())
					));
			}

			//Attempt to get an internal value.
			var InternalResult = TryConvertScaledToInternal(scaledData, MMDVType.Value, out internalData);

			if (!InternalResult.IsSuccess())
			{
				return new ValidateResponse<DpiParameterData>(scaledData.Value, InternalResult);
			}

			return new ValidateResponse<DpiParameterData>(scaledData.Value, ScaledValue.WriteValueLine(scaledData));
		}

		/// <summary>
		/// Converts the internal value to the scaled value.
		/// </summary>
		/// <param name="internalData">The internal data.</param>
		/// <param name="valType">The type of value that should be converted.</param>
		/// <returns>The value scaled</returns>
		/// <exception cref="ArgumentException">Cannot convert a value that is a different data type</exception>
		public override Datum<DpiParameterData> ConvertInternalToScaled(Datum<DpiParameterData> internalData, MMDVType valType)
		{
			if (internalData.Value.ParameterType != Descriptor.ParameterType())
				throw new ArgumentException("Cannot convert a value that is a different data type");

			// Scale factors of 1 and offsets of 0 keep the bit pattern unchanged; scaling only
			// produces a new data instance.
			var ConvArray = internalData.Value.ScaleValue(1, 1, 1, 0, 0);

			return GetFullScaledData(ConvArray, valType, internalData.UtcTimeStamp);
		}

		/// <summary>
		/// Converts the scaled value to the internal value.
		/// </summary>
		/// <param name="scaledData">The value you wish to convert.</param>
		/// <param name="valType">The type of value that should be converted.</param>
		/// <param name="internalData">The full data associated with that internal.</param>
		/// <returns>A result value indicating success or failure.</returns>
		/// <exception cref="ArgumentException">Cannot convert a value that is a different data type</exception>
		public override Result TryConvertScaledToInternal(Datum<DpiParameterData> scaledData, MMDVType valType, out Datum<DpiParameterData> internalData)
		{
			if (scaledData.Value.ParameterType != Descriptor.ParameterType())
				throw new ArgumentException("Cannot convert a value that is a different data type");

			// The scaled bit pattern is copied directly into internal data, so this conversion
			// always reports success once the types match.
			var ConvArray = DpiParameterData.Create(scaledData.Value.GetUIntToWrite(), Descriptor);

			internalData = GetFullInternalData(ConvArray, valType, scaledData.UtcTimeStamp);

			return Result.GetSuccessResult();
		}

		/// <summary>
		/// Creates the full internal data given the internal value.
		/// </summary>
		/// <param name="internalValue">The internal value.</param>
		/// <param name="valType">The type of value that should be converted.</param>
		/// <param name="utcTime">The UTC time at which the parameter was updated.</param>
		/// <returns>The full data</returns>
		public override Datum<DpiParameterData> GetFullInternalData(DpiParameterData internalValue, MMDVType valType, DateTime utcTime)
		{
			// The datum keeps the value, its text and its bits as a 64-bit vector for bit-wise
			// display.
			return new Datum<DpiParameterData>(internalValue, internalValue.ToString(), new BitVector64((ulong)internalValue.GetUIntToWrite()), utcTime);
		}

		/// <summary>
		/// Creates the full internal data given the scaled value.
		/// </summary>
		/// <param name="scaledValue">The scaled value.</param>
		/// <param name="valType">The type of value that should be converted.</param>
		/// <param name="utcTime">The UTC time at which the parameter was updated.</param>
		/// <returns>
		/// The full data
		/// </returns>
		public override Datum<DpiParameterData> GetFullScaledData(DpiParameterData scaledValue, MMDVType valType, DateTime utcTime)
		{
			return new Datum<DpiParameterData>(scaledValue, scaledValue.ToString(), new BitVector64((ulong)scaledValue.GetUIntToWrite()), utcTime);
		}

		/// <summary>
		/// Gets the bit enum mask for a bit.
		/// </summary>
		/// <value>The bit enum mask.</value>
		public UInt32 BitEnumMask { get; private set; }

		private BitVector32? m_availableBits;
		/// <summary>
		/// Gets the available bits for this mask.
		/// </summary>
		/// <value>Available bits.</value>
		public BitVector32 AvailableBits
		{
			get
			{
				// Computed once on first read and cached; later changes to BitEnumMask or to the
				// maximum are not reflected.
				if (m_availableBits == null)
				{
					// With UsesBitEnumMask the writable bits are those set in both BitEnumMask and
					// the maximum value; for example a mask of 0x0F and a maximum of 0x3C leave
					// 0x0C. Without the flag every bit set in the maximum counts as writable.
					if (Descriptor.HasFlag(DpiParameterDescriptor.UsesBitEnumMask))
						m_availableBits = new BitVector32((Int32)(BitEnumMask & (UInt32)MaximumInternalData.OfflineActiveData.TrendValue.Int_64));
					else
						m_availableBits = new BitVector32((Int32)((UInt32)MaximumInternalData.OfflineActiveData.TrendValue.Int_64));
				}

				return m_availableBits.Value;
			}
		}

		/// <summary>
		/// Gets the enum values of this bit enum.
		/// </summary>
		/// <value>The enum values.</value>
		public ReadOnlySortedList<byte, String> EnumValues { get; private set; }

		/// <summary>
		/// Gets the enum set order for this bit enum.
		/// </summary>
		/// <value>The enum set order.</value>
		public ReadOnlyCollection<KeyValuePair<byte, String>> EnumList { get; private set; }
	}
}
