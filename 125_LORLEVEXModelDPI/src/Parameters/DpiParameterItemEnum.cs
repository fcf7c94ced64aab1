/*
 * Extends the integer parameter item to an enumerated parameter whose byte keys map to display
 * names loaded from language data. Parsing scaled text first looks for a name, matched
 * case-insensitively, and falls back to the integer parse if none matches. Both validation paths
 * run the integer checks first, then require the value to be a whole number from 0 to 255 that is
 * a defined key. Conversions fix the decimal places at zero. The scaled Datum shows the enum name
 * when one exists, except for minimum and maximum values, which keep the numeric text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    internal class DpiParameterItemEnum : DpiParameterItemInt, IDpiParameterItemEnum
    {
        /// <summary>
        /// m_Enumerations is the keyed lookup, sorted by byte. m_EnumList keeps the pairs in the
        /// order the language data supplied them.
        /// </summary>
        private readonly SortedList<Byte, String> m_Enumerations = new SortedList<Byte, string>();
        private readonly List<KeyValuePair<byte, string>> m_EnumList = new List<KeyValuePair<byte, string>>();


        /// <inheritdoc />
        internal DpiParameterItemEnum(IDpiParametersClass owner, UInt16 parNumber, ParameterDefinitionItemData defData, StandardResourceStrings strings) : base(owner, parNumber, defData, strings)
        {
            // The read-only views are created once over these same collections, which is why
            // SetLanguageData refills the collections instead of replacing them.
            EnumValues = new ReadOnlySortedList<byte, string>(m_Enumerations);
            EnumList = new ReadOnlyCollection<KeyValuePair<byte, string>>(m_EnumList);
        }

        /// <inheritdoc />
        internal override void SetLanguageData(ParameterLanguageItemData langData)
        {
            base.SetLanguageData(langData);
            ParameterLanguageItemEnumData enumData = langData as ParameterLanguageItemEnumData;
            // Both collections are cleared first. If the language data is not enum data, they stay
            // empty and every value fails the enum check. A duplicate key makes SortedList.Add
            // throw.
            m_EnumList.Clear();
            m_Enumerations.Clear();
            if (enumData.IsNotNull())
            {
                foreach (var enumPair in enumData.Enumerations)
                {
                    m_EnumList.Add(enumPair);
                    m_Enumerations.Add(enumPair.Key, enumPair.Value);
                }
            }
        }

        /// <summary>
        /// Names are compared in key order and the first match wins. For example, with key 2 named
        /// "Run", the input "RUN" yields value 2 with the display text "Run".
        /// </summary>
        public override Result TryParseScaled(String scaledString, DateTime utcTimeStamp, out Datum<DpiParameterData> scaledData)
        {
            // for enum parameters, do a string search first before defaulting to an integer parse
            for (Int32 index = 0; index < EnumValues.Count; index++)
            {
                if (String.Compare(scaledString, EnumValues.Values[index], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    Datum<DpiParameterData> value = GetFullScaledData(DpiParameterData.Create((UInt32)EnumValues.Keys[index], Descriptor), MMDVType.Value, utcTimeStamp);
                    // The Datum built from the key is passed through ConvertInternalToScaled, so
                    // its value is re-scaled with zero decimal places before it is returned.
                    scaledData = ConvertInternalToScaled(value, MMDVType.Value);
                    return Result.GetSuccessResult();
                }
            }
            return base.TryParseScaled(scaledString, utcTimeStamp, out scaledData);
        }


        /// <inheritdoc/>
        public override ValidateResponse<DpiParameterData> InstanceValidateInternal(DpiParameterData value)
        {
            var result = base.InstanceValidateInternal(value);
            if (!result.Result.IsSuccess())
            {
                return result;
            }
            // The tests short-circuit, so the range tests run before the (Byte) cast. A value such
            // as 300 never reaches the cast, and 3.5 fails as not whole.
            DpiInteger val = (DpiInteger)value;
            // check the val to verify it is a legal enum
            if (val.Value != Math.Truncate(val.Value) || val.Value < 0 || val.Value > Byte.MaxValue || !EnumValues.ContainsKey((Byte)val.Value))
            {
                return new ValidateResponse<DpiParameterData>(value,
                    new Result("value is not among the legal enumerations.", DescriptionHelper.InvalidValueHeader(ScaledValue), String.Format(CultureInfo.CurrentCulture, Resources.ValueEnumNotDefined_Message, value)));
            }
            return result;
        }


        /// <inheritdoc/>
        public override ValidateResponse<DpiParameterData> InstanceValidateScaled(Datum<DpiParameterData> scaledData, out Datum<DpiParameterData> internalData)
        {
            // The base call has already converted and set internalData. That converted value is
            // still returned in the out parameter even when the enum check below rejects the
            // value.
            var result = base.InstanceValidateScaled(scaledData, out internalData);
            if (!result.Result.IsSuccess())
            {
                return result;
            }
            DpiInteger val = (DpiInteger)scaledData.Value;
            // check the val to verify it is a legal enum
            if (val.Value != Math.Truncate(val.Value) || val.Value < 0 || val.Value > Byte.MaxValue || !EnumValues.ContainsKey((Byte)val.Value))
            {
                return new ValidateResponse<DpiParameterData>(scaledData.Value,
                    new Result("value is not among the legal enumerations.", DescriptionHelper.InvalidValueHeader(ScaledValue), String.Format(CultureInfo.CurrentCulture, Resources.ValueEnumNotDefined_Message, scaledData.Value)));
            }
            return result;
        }


        /// <inheritdoc />
        public override Datum<DpiParameterData> ConvertInternalToScaled(Datum<DpiParameterData> internalData, MMDVType valType)
        {
            if (internalData.Value.ParameterType != Descriptor.ParameterType())
            {
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }
            // Zero decimal places, rather than the descriptor's setting, keeps scaled enum values
            // whole, in line with the whole-number check.
            DpiParameterData scaledValue = internalData.Value.ScaleValue(1, 1, 1, 0, 0);
            return GetFullScaledData(scaledValue, valType, internalData.UtcTimeStamp);
        }

        /// <inheritdoc />
        public override Result TryConvertScaledToInternal(Datum<DpiParameterData> scaledData, MMDVType valType, out Datum<DpiParameterData> internalData)
        {
            if (scaledData.Value.ParameterType != Descriptor.ParameterType())
            {
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }
            DpiParameterData unscaledVal;
            Result result = scaledData.Value.TryUnscaleValue(1, 1, 1, 0, 0, out unscaledVal);

            if (!result.IsSuccess())
            {
                internalData = null;
                return result;
            }
            internalData = GetFullInternalData(unscaledVal, valType, scaledData.UtcTimeStamp);
            return result;
        }

        /// <inheritdoc/>
        public override Datum<DpiParameterData> GetFullScaledData(DpiParameterData scaledValue, MMDVType valType, DateTime utcTime)
        {
            DpiInteger val = (DpiInteger)scaledValue;
            String enumString;
            // Falls back to the numeric text when the value is not whole, is outside 0 to 255, or
            // has no defined name.
            if (val.Value != Math.Truncate(val.Value) || val.Value < 0 || val.Value > Byte.MaxValue ||
               !EnumValues.TryGetValue((Byte)val.Value, out enumString))
            {
                enumString = scaledValue.ToString();
            }
            //too many constructor overloads makes it difficult to choose the correct.
            Datum<DpiParameterData> baseVal = base.GetFullScaledData(scaledValue, valType, utcTime);
            // Limit values show as numbers. A maximum of 5 displays as "5" even if key 5 has a
            // name.
            return new Datum<DpiParameterData>(scaledValue, valType == MMDVType.Minimum || valType == MMDVType.Maximum ? scaledValue.ToString() : enumString, baseVal.TrendValue, utcTime);
        }

        /// <summary>
        /// Read-only view of the enum names, keyed and sorted by byte value.
        /// </summary>
        public ReadOnlySortedList<Byte, String> EnumValues { get; private set; }

        /// <summary>
        /// Read-only view of the same pairs in the order the language data supplied them.
        /// </summary>
        public ReadOnlyCollection<KeyValuePair<Byte, String>> EnumList { get; private set; }
    }
}
