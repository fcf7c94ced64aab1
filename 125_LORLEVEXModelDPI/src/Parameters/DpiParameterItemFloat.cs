/*
 * Handles a floating-point parameter in its internal and scaled forms. Strings are parsed using
 * the type of the current value, and results are wrapped in Datum objects whose text uses the
 * descriptor's decimal places and a floating-point decimal limit. Validation checks the value
 * type, then the minimum and maximum under ItemSyncRoot. The scaled path also converts to internal
 * units using the factors from GetScales_2. Conversions in both directions throw on a type
 * mismatch, while validation reports it as a Result.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Parameters
{
    /// <summary>
    ///   [INTERNAL DPI MODEL] Represents a concrete Float based Parameter.
    /// </summary>
    /// <remarks>
    ///   <para>Only contains data that is common to all instances of <see cref = "DpiParameterItemFloat" />. For data
    ///     specific to it's
    ///     current value, see <see cref = "DpiParameterItemCurrentDataFloat" />. For data specific to a node,
    ///     see <see
    ///       cref = "DpiParameterItemOnlineDataFloat" /> .</para>
    /// </remarks>
    [UDCClass("4.0.0.0")]
    internal class DpiParameterItemFloat : DpiParameterItem
    {
        /// <summary>
        ///   [INTERNAL DPI MODEL] Initializes a new instance of the <see cref = "DpiParameterItemFloat" /> class.
        /// </summary>
        /// <param name = "owner">The <see cref = "IDpiParametersClass" /> that owns this parameter.
        /// </param>
        /// <param name = "parNumber">The internal Logix-based number associated with this parameter.</param>
        /// <param name = "defData">The parameter definition data.</param>
        /// <param name="strings">The resource strings.</param>
        internal DpiParameterItemFloat(IDpiParametersClass owner, UInt16 parNumber, ParameterDefinitionItemData defData, StandardResourceStrings strings)
            : base(owner, parNumber, defData, strings)
        {
        }

        #region Scaling and Internal

        /// <summary>
        /// Parsing uses the current internal value as the prototype, so the string is read as that
        /// value's data type. On failure the Result header is replaced with the invalid-value
        /// header and internalData stays null.
        /// </summary>
        public override Result TryParseInternal(string internalString, DateTime utcTimeStamp, out Datum<DpiParameterData> internalData)
        {
            internalData = null;
            DpiParameterData internalValue;
            Result retVal = InternalValue.Data.Value.TryCreateFromString(internalString, out internalValue);

            if (!retVal.IsSuccess())
            {
                retVal.Header = ScaledValue.InvalidValueHeader();
                return retVal;
            }

            internalData = GetFullInternalData(internalValue, MMDVType.Value, utcTimeStamp);

            return retVal;
        }

        /// <summary>
        /// Same approach as TryParseInternal, but the current scaled value is the prototype and the
        /// scaled full-data builder is used.
        /// </summary>
        public override Result TryParseScaled(string scaledString, DateTime utcTimeStamp, out Datum<DpiParameterData> scaledData)
        {
            scaledData = null;
            DpiParameterData scaled;
            Result retVal = ScaledValue.Data.Value.TryCreateFromString(scaledString, out scaled);

            if (!retVal.IsSuccess())
            {
                retVal.Header = ScaledValue.InvalidValueHeader();
                return retVal;
            }
            
            scaledData = GetFullScaledData(scaled, MMDVType.Value, utcTimeStamp);
            
            return retVal;
        }
        #endregion

        #region Validate blocks to validate "Hard Constraints" and "Request Constraints"

        /// <summary>
        /// A type mismatch is returned as a failed response, not thrown. The limits are read under
        /// ItemSyncRoot, so max and min come from one consistent state. Max is tested first: with
        /// max 100.0 and min 0.0, the value 150.0 reports BeyondMax, and -1.0 reports BeyondMin.
        /// </summary>
        public override ValidateResponse<DpiParameterData> InstanceValidateInternal(DpiParameterData value)
        {
            if (value.ParameterType != Descriptor.ParameterType())
            {
                return new ValidateResponse<DpiParameterData>(value,
                    new Result("value's type doesn't match parameter's type", ScaledValue.InvalidValueHeader(),
                        string.Format(CultureInfo.CurrentCulture, Resources.NotInteger, value.ToString())));
            }

            lock (ItemSyncRoot)
            {
                if (value > MaximumInternalData.Data.Value)
                {
                    return new ValidateResponse<DpiParameterData>(value,
                        new Result("value is beyond max", ScaledValue.InvalidValueHeader(),
                            string.Format(CultureInfo.CurrentCulture, Resources.BeyondMax, value.ToString(), MaximumInternalData.Data.Value.ToString())));
                }
                if (value < MinimumInternalData.Data.Value)
                {
                    return new ValidateResponse<DpiParameterData>(value,
                        new Result("value is beyond min", ScaledValue.InvalidValueHeader(),
                            string.Format(CultureInfo.CurrentCulture, Resources.BeyondMin, value.ToString(), MinimumInternalData.Data.Value.ToString())));
                }
            }
            return new ValidateResponse<DpiParameterData>(value, InternalValue.WriteValueLine(value));
        }

        /// <summary>
        /// Range checks use the scaled limits, in scaled units, before any conversion. Only a value
        /// in range is converted to internal units, and a conversion failure is returned as is with
        /// internalData null.
        /// </summary>
        public override ValidateResponse<DpiParameterData> InstanceValidateScaled(Datum<DpiParameterData> scaledData, out Datum<DpiParameterData> internalData)
        {
            internalData = null;

            if (scaledData.Value.ParameterType != Descriptor.ParameterType())
            {
                return new ValidateResponse<DpiParameterData>(scaledData.Value,
                    new Result("value's type doesn't match parameter's type", ScaledValue.InvalidValueHeader(),
                        string.Format(CultureInfo.CurrentCulture, Resources.NotInteger, scaledData.Value.ToString())));
            }

            lock (ItemSyncRoot)
            {
                if (scaledData.Value > MaximumScaledData.Data.Value)
                {
                    return new ValidateResponse<DpiParameterData>(scaledData.Value,
                        new Result("value is beyond max", ScaledValue.InvalidValueHeader(),
                            string.Format(CultureInfo.CurrentCulture, Resources.BeyondMax, scaledData.Value.ToString(), MaximumScaledData.Data.Value.ToString())));
                }
                if (scaledData.Value < MinimumScaledData.Data.Value)
                {
                    return new ValidateResponse<DpiParameterData>(scaledData.Value,
                        new Result("value is beyond min", ScaledValue.InvalidValueHeader(),
                            string.Format(CultureInfo.CurrentCulture, Resources.BeyondMin, scaledData.Value.ToString(), MinimumScaledData.Data.Value.ToString())));
                }
            }

            // The conversion runs after the lock is released; only the limit comparisons are under
            // ItemSyncRoot.
            Result res = TryConvertScaledToInternal(scaledData, MMDVType.Value, out internalData);
            if (!res.IsSuccess())
            {
                return new ValidateResponse<DpiParameterData>(scaledData.Value, res);
            }
            return new ValidateResponse<DpiParameterData>(scaledData.Value, ScaledValue.WriteValueLine(scaledData));
        }


        #endregion

        #region Scaling
        
        /// <summary>
        /// The internal value must be a DpiReal. It is scaled with the four factors from
        /// GetScales_2, the descriptor's decimal places and the floating-point decimal limit, then
        /// wrapped with the original timestamp.
        /// </summary>
        public override Datum<DpiParameterData> ConvertInternalToScaled(Datum<DpiParameterData> internalData, MMDVType valType)
        {
            if (internalData.Value.ParameterType != Descriptor.ParameterType())
            {
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }

            UInt16 m;
            UInt16 d;
            UInt16 b;
            Int16 c;
            GetScales_2(out m, out d, out b, out c);
            DpiParameterData scaled = ((DpiReal)internalData.Value).ScaleValue(m,d,b,c, Descriptor.GetDecimalPlaces(), GetFPMaxDecimals());

            return GetFullScaledData(scaled, valType, internalData.UtcTimeStamp);
        }

        /// <summary>
        /// The reverse conversion uses the same four factors and decimal places but no
        /// floating-point decimal limit; a failed unscale leaves internalData null.
        /// </summary>
        public override Result TryConvertScaledToInternal(Datum<DpiParameterData> scaledData, MMDVType valType, out Datum<DpiParameterData> internalData)
        {
            if (scaledData.Value.ParameterType != Descriptor.ParameterType())
            {
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }

            UInt16 m;
            UInt16 d;
            UInt16 b;
            Int16 c;
            GetScales_2(out m, out d, out b, out c);
            DpiParameterData internalValue;

            Result retVal = scaledData.Value.TryUnscaleValue(m, d, b, c, Descriptor.GetDecimalPlaces(), out internalValue);

            if (!retVal.IsSuccess())
            {
                internalData = null;
                return retVal;
            }

            internalData = GetFullInternalData(internalValue, valType, scaledData.UtcTimeStamp);
            return retVal;
        }

        /// <summary>
        /// valType is ignored. Text is the DpiReal value formatted in the current culture with the
        /// descriptor's decimal places and the floating-point limit, and the numeric part comes
        /// from GetValueAsDouble.
        /// </summary>
        public override Datum<DpiParameterData> GetFullInternalData(DpiParameterData internalValue, MMDVType valType, DateTime utcTime)
        {
            return new Datum<DpiParameterData>(internalValue,
                    ((DpiReal)internalValue).Value.DpiToString(CultureInfo.CurrentCulture, Descriptor.GetDecimalPlaces(), GetFPMaxDecimals()),
                    internalValue.GetValueAsDouble(),
                    utcTime);
        }

        /// <summary>
        /// Builds the scaled data with the same formatting as GetFullInternalData, so both views
        /// follow one precision rule.
        /// </summary>
        public override Datum<DpiParameterData> GetFullScaledData(DpiParameterData scaledValue, MMDVType valType, DateTime utcTime)
        {
            return new Datum<DpiParameterData>(scaledValue,
                    ((DpiReal)scaledValue).Value.DpiToString(CultureInfo.CurrentCulture, Descriptor.GetDecimalPlaces(), GetFPMaxDecimals()),
                    scaledValue.GetValueAsDouble(),
                    utcTime);
        }


        /// <summary>
        /// The extended descriptor's decimal limit applies only when the descriptor has the
        /// ExtendedDescriptor flag. Otherwise Byte.MaxValue (255) is returned, so this method adds
        /// no tighter limit.
        /// </summary>
        private Byte GetFPMaxDecimals()
        {
            if (Descriptor.HasFlag(DpiParameterDescriptor.ExtendedDescriptor))
                return ExtendedDescriptor.GetFPMaxDecimals();
            return Byte.MaxValue;
        }

        #endregion
    }
}
