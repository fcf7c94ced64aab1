/*
 * Represents a drive parameter whose value is a single character, and moves it between an internal
 * form and a scaled form. Parsing a string uses the current internal or scaled value as a factory
 * and wraps the result in a Datum. Validation checks the data type first, then the limits under
 * ItemSyncRoot, and for scaled input converts to internal last. Both conversions pass the same
 * fixed scaling arguments plus the descriptor's decimal places, so scaling and unscaling mirror
 * each other. The two GetFull methods build the Datum's text and numeric trend value differently
 * for each side.
 */
using System;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    internal class DpiParameterItemChar : DpiParameterItem
    {
        ///<inheritdoc/>
        internal DpiParameterItemChar(IDpiParametersClass owner, UInt16 parNumber, ParameterDefinitionItemData defData,
                                  StandardResourceStrings strings)
            : base(owner, parNumber, defData, strings)
        {
        }

        /// <summary>
        /// The current internal value acts as the factory, so the string is read according to that
        /// value's data type. On failure the Result gets an invalid-value header and the out value
        /// stays null.
        /// </summary>
        public override Result TryParseInternal(String internalString, DateTime utcTimeStamp, out Datum<DpiParameterData> internalData)
        {
            internalData = null;
            DpiParameterData newVal;
            Result result = InternalValue.Data.Value.TryCreateFromString(internalString, out newVal);
            if (!result.IsSuccess())
            {
                result.Header = DescriptionHelper.InvalidValueHeader(ScaledValue);
                return result;
            }
            internalData = GetFullInternalData(newVal, MMDVType.Value, utcTimeStamp);
            return result;
        }

        /// <inheritdoc /> 
        public override Result TryParseScaled(String scaledString, DateTime utcTimeStamp, out Datum<DpiParameterData> scaledData)
        {
            scaledData = null;
            DpiParameterData newVal;
            // Same pattern as TryParseInternal, but the current scaled value does the parsing and
            // the Datum is built by GetFullScaledData.
            Result result = ScaledValue.Data.Value.TryCreateFromString(scaledString, out newVal);
            if (!result.IsSuccess())
            {
                result.Header = DescriptionHelper.InvalidValueHeader(ScaledValue);
                return result;
            }
            scaledData = GetFullScaledData(newVal, MMDVType.Value, utcTimeStamp);
            return result;
        }


        /// <summary>
        /// The checks run in a fixed order: type, then maximum, then minimum. The first check that
        /// fails is returned along with the rejected value.
        /// </summary>
        public override ValidateResponse<DpiParameterData> InstanceValidateInternal(DpiParameterData value)
        {
            if (value.ParameterType != Descriptor.ParameterType())
                return new ValidateResponse<DpiParameterData>(value,
                    new Result("value type doesn't match parameter's type", DescriptionHelper.InvalidValueHeader(ScaledValue), String.Format(CultureInfo.CurrentCulture, Resources.NotInteger, value)));
            // The limits are read while holding ItemSyncRoot, the item's shared lock, so both
            // comparisons use limits read under that lock.
            lock (ItemSyncRoot)
            {
                if (value > MaximumInternalData.Data.Value)
                {
                    return new ValidateResponse<DpiParameterData>(value,
                        new Result("value is beyond max", DescriptionHelper.InvalidValueHeader(ScaledValue), String.Format(CultureInfo.CurrentCulture, Resources.BeyondMax, value, MaximumInternalData.Data.Value)));
                }
                if (value < MinimumInternalData.Data.Value)
                {
                    return new ValidateResponse<DpiParameterData>(value,
                        new Result("value is beyond min", DescriptionHelper.InvalidValueHeader(ScaledValue), String.Format(CultureInfo.CurrentCulture, Resources.BeyondMin, value, MinimumInternalData.Data.Value)));
                }
            }
            // The response carries whatever InternalValue.WriteValueLine produces for the accepted
            // value.
            return new ValidateResponse<DpiParameterData>(value, InternalValue.WriteValueLine(value));
        }

        /// <inheritdoc />
        public override ValidateResponse<DpiParameterData> InstanceValidateScaled(Datum<DpiParameterData> scaledData, out Datum<DpiParameterData> internalData)
        {
            // internalData stays null on every rejection path. It is set only when
            // TryConvertScaledToInternal succeeds.
            internalData = null;
            if (scaledData.Value.ParameterType != Descriptor.ParameterType())
                return new ValidateResponse<DpiParameterData>(scaledData.Value,
                    new Result("value's type doesn't match parameter's type", DescriptionHelper.InvalidValueHeader(ScaledValue), String.Format(CultureInfo.CurrentCulture, Resources.NotInteger, scaledData.Value)));
            lock (ItemSyncRoot)
            {
                // Range checks are done on the scaled value against the scaled limits, before any
                // conversion is attempted.
                if (scaledData.Value > MaximumScaledData.Data.Value)
                {
                    return new ValidateResponse<DpiParameterData>(scaledData.Value,
                        new Result("value is beyond max", DescriptionHelper.InvalidValueHeader(ScaledValue), String.Format(CultureInfo.CurrentCulture, Resources.BeyondMax, scaledData.Value, MaximumScaledData.Data.Value)));
                }
                if (scaledData.Value < MinimumScaledData.Data.Value)
                {
                    return new ValidateResponse<DpiParameterData>(scaledData.Value,
                        new Result("value is beyond min", DescriptionHelper.InvalidValueHeader(ScaledValue), String.Format(CultureInfo.CurrentCulture, Resources.BeyondMin, scaledData.Value, MinimumScaledData.Data.Value)));
                }
            }
            // Conversion runs only after the type check has passed, so the ArgumentException in
            // TryConvertScaledToInternal cannot be reached from here. A conversion failure is
            // returned as-is.
            Result result = TryConvertScaledToInternal(scaledData, MMDVType.Value, out internalData);
            if (!result.IsSuccess())
            {
                return new ValidateResponse<DpiParameterData>(scaledData.Value, result);
            }
            return new ValidateResponse<DpiParameterData>(scaledData.Value, ScaledValue.WriteValueLine(scaledData));
        }


        /// <inheritdoc />
        public override Datum<DpiParameterData> ConvertInternalToScaled(Datum<DpiParameterData> internalData, MMDVType valType)
        {
            if (internalData.Value.ParameterType != Descriptor.ParameterType())
            {
                // A type mismatch is treated as a caller error and throws, rather than being
                // reported in a Result.
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }
            // Uses the same fixed arguments and decimal places as TryConvertScaledToInternal, so a
            // value converted one way and back keeps its scaling.
            DpiParameterData scaledValue = internalData.Value.ScaleValue(1, 1, 1, 0, Descriptor.GetDecimalPlaces());
            return GetFullScaledData(scaledValue, valType, internalData.UtcTimeStamp);
        }

        /// <inheritdoc />
        public override Result TryConvertScaledToInternal(Datum<DpiParameterData> scaledData, MMDVType valType, out Datum<DpiParameterData> internalData)
        {
            if (scaledData.Value.ParameterType != Descriptor.ParameterType())
            {
                // Even this Try method throws on a type mismatch. Only unscaling failures come
                // back as a Result, with internalData set to null.
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }
            DpiParameterData unscaledVal;
            Result result = scaledData.Value.TryUnscaleValue(1, 1, 1, 0, Descriptor.GetDecimalPlaces(), out unscaledVal);

            if (!result.IsSuccess())
            {
                internalData = null;
                return result;
            }
            internalData = GetFullInternalData(unscaledVal, valType, scaledData.UtcTimeStamp);
            return result;
        }

        /// <inheritdoc />
        public override Datum<DpiParameterData> GetFullInternalData(DpiParameterData internalValue, MMDVType valType, DateTime utcTime)
        {
            // The internal Datum takes its text from the data's ToString and its trend value from
            // GetUIntToWrite, widened to UInt64.
            return new Datum<DpiParameterData>(internalValue, internalValue.ToString(), (UInt64)internalValue.GetUIntToWrite(), utcTime);
        }

        /// <inheritdoc />
        public override Datum<DpiParameterData> GetFullScaledData(DpiParameterData scaledValue, MMDVType valType, DateTime utcTime)
        {
            // Expects the scaled data to be a DpiChar. The text is the character itself and the
            // trend value is its UTF-16 code, so 'A' gives text "A" and trend value 65.
            Char chr = ((DpiChar)scaledValue).Value;
            return new Datum<DpiParameterData>(scaledValue, chr.ToString(CultureInfo.CurrentCulture), (UInt64)chr, utcTime);
        }
    }
}
