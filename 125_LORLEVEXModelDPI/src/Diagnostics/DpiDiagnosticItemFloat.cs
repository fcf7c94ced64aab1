/*
 * Handles a real-valued diagnostic item: it parses text into parameter data, checks the value
 * against internal or scaled limits, converts between internal and scaled forms, and wraps each
 * value in a Datum. A scaled write passes through TryParseScaled, then InstanceValidateScaled,
 * which calls TryConvertScaledToInternal, which calls GetFullInternalData. The limit fields are
 * read under ItemSyncRoot. A type mismatch gives a failed response in the validation methods but
 * throws ArgumentException in the conversion methods. The DpiReal casts below depend on values
 * having the descriptor's parameter type.
 */
namespace LORLEVEX.Model.DPI.Diagnostics
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Utilities;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using static LORLEVEX.Model.StdDrive.DescriptionHelper;

    /// <summary>
    /// Real-valued item: scaling and formatting go through DpiReal, so they also take the
    /// descriptor's floating-point maximum decimals, not only its decimal places.
    /// </summary>
    internal class DpiDiagnosticItemFloat : DpiDiagnosticItem
    {
        /// <summary>
        /// Adds no state of its own; the owner, number and definition data all go to the base
        /// constructor.
        /// </summary>
        internal DpiDiagnosticItemFloat(IDpiDiagnosticsClass owner, ushort parNumber,
                                       DiagnosticDefinitionItemData diagnosticInstanceDefinitionData) :
            base(owner, parNumber, diagnosticInstanceDefinitionData)
        {
        }

        /// <summary>
        /// Uses the current internal value's TryCreateFromString as a template, so the parsed text
        /// gets that value's data type; no range check happens here, that is left to
        /// InstanceValidateInternal.
        /// </summary>
        public override Result TryParseInternal(string internalString, DateTime utcTimeStamp, out Datum<BasicParameters.DpiParameterData> internalData)
        {
            // Set before parsing so that a failed parse returns with the out value null.
            internalData = null;
            BasicParameters.DpiParameterData parsedValue;
            var result = InternalValue.Data.Value.TryCreateFromString(internalString, out parsedValue);

            if (!result.IsSuccess())
            {
                // Replaces whatever header the parser set, so every parse failure reports the same
                // invalid-value header.
                result.Header = ScaledValue.InvalidValueHeader();
                return result;
            }

            // The caller's timestamp is attached unchanged to the wrapped value.
            internalData = this.GetFullInternalData(parsedValue, BasicParameters.MMDVType.Value, utcTimeStamp);

            return result;
        }

        /// <summary>
        /// Mirrors TryParseInternal but uses the scaled value as the parsing template.
        /// </summary>
        public override Result TryParseScaled(string scaledString, DateTime utcTimeStamp, out Datum<BasicParameters.DpiParameterData> scaledData)
        {
            scaledData = null;
            BasicParameters.DpiParameterData parsedValue;
            var result = ScaledValue.Data.Value.TryCreateFromString(scaledString, out parsedValue);

            if (!result.IsSuccess())
            {
                result.Header = ScaledValue.InvalidValueHeader();
                return result;
            }

            scaledData = this.GetFullScaledData(parsedValue, BasicParameters.MMDVType.Value, utcTimeStamp);

            return result;
        }

        [SuppressMessage(category: "Microsoft.Design", checkId: "CA1062:Validate arguments of public methods",
            Justification = "tested it is not null")]
        [SuppressMessage(category: "Microsoft.Naming", checkId: "CA1716:Identifiers should not match keywords",
            MessageId = "Item", Justification = "Using item to describe the specific parameter.")]
        public override ValidateResponse<BasicParameters.DpiParameterData> InstanceValidateInternal(BasicParameters.DpiParameterData value)
        {
            // The type check comes first, so a value of the wrong type is rejected before any
            // limit is read.
            if (value.ParameterType != Descriptor.ParameterType())
            {
                return new ValidateResponse<BasicParameters.DpiParameterData>(value,
                    new Result("specified value is not a float.", ScaledValue.InvalidValueHeader(),
                        string.Format(CultureInfo.CurrentCulture, Properties.Resources.NotInteger, value.ToString())));
            }

            // Holding the lock keeps the maximum and minimum reads consistent with each other
            // while the value is compared against them.
            lock (ItemSyncRoot)
            {
                // The comparison is strict, so a value equal to the limit passes: with a maximum
                // of 100.0, 100.0 is accepted and 100.1 is rejected.
                if (value > m_InternalMaximum.Data.Value)
                {
                    return new ValidateResponse<BasicParameters.DpiParameterData>(value,
                        new Result("value is too big - past max", ScaledValue.InvalidValueHeader(),
                            (string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMax, value.ToString(), m_InternalMaximum.Data.Value.ToString()))));
                }
                if (value < m_InternalMinimum.Data.Value)
                {
                    return new ValidateResponse<BasicParameters.DpiParameterData>(value,
                        new Result("value is too small - past min", ScaledValue.InvalidValueHeader(),
                            (string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMin, value.ToString(), m_InternalMinimum.Data.Value.ToString()))));
                }
            }

            // An in-range value returns a response that carries the WriteValueLine result for that
            // value.
            return new ValidateResponse<BasicParameters.DpiParameterData>(value, InternalValue.WriteValueLine(value));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "tested it is not null")]
        [SuppressMessage("Microsoft.Naming", "CA1716:Identifiers should not match keywords", MessageId = "Item", Justification = "Using item to describe the specific parameter.")]
        public override ValidateResponse<BasicParameters.DpiParameterData> InstanceValidateScaled(Datum<BasicParameters.DpiParameterData> value, out Datum<BasicParameters.DpiParameterData> internalData)
        {
            internalData = null;

            // The type was checked here, so the TryConvertScaledToInternal call below will not
            // reach its throwing branch.
            if (value.Value.ParameterType != Descriptor.ParameterType())
            {
                return new ValidateResponse<BasicParameters.DpiParameterData>(value.Value, new Result("specified value is not a float.", ScaledValue.InvalidValueHeader(),
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.NotInteger, value.ToString())));
            }

            // These checks compare against the scaled limits, not the internal ones.
            lock (ItemSyncRoot)
            {
                if (value.Value > m_ScaledMaximum.Data.Value)
                {
                    return new ValidateResponse<BasicParameters.DpiParameterData>(value.Value,
                        new Result("value is too big - past max", ScaledValue.InvalidValueHeader(),
                            string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMax, value.ToString(), m_ScaledMaximum.Data.Value.ToString())));
                }
                if (value.Value < m_ScaledMinimum.Data.Value)
                {
                    return new ValidateResponse<BasicParameters.DpiParameterData>(value.Value,
                        new Result("value is too small - past min", ScaledValue.InvalidValueHeader(),
                            string.Format(
                                CultureInfo.CurrentCulture,
                                Properties.Resources.BeyondMin,
                                value.ToString(),
                                m_ScaledMinimum.Data.Value.ToString())));
                }
            }

            // Unscaling runs only after the scaled range checks pass, and it can still fail; on
            // failure internalData comes back null.
            var result = this.TryConvertScaledToInternal(value, BasicParameters.MMDVType.Value, out internalData);

            if (!result.IsSuccess())
            {
                return new ValidateResponse<BasicParameters.DpiParameterData>(value.Value, result);
            }

            // On success internalData holds the converted internal value for the caller alongside
            // the response.
            return new ValidateResponse<BasicParameters.DpiParameterData>(value.Value, ScaledValue.WriteValueLine(value));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "tested it is not null")]
        public override Datum<BasicParameters.DpiParameterData> ConvertInternalToScaled(Datum<BasicParameters.DpiParameterData> internalData, BasicParameters.MMDVType mmdType)
        {
            // Unlike the validation methods, a type mismatch here throws instead of returning a
            // failed Result.
            if (internalData.Value.ParameterType != Descriptor.ParameterType())
            {
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }

            ushort scaleA;
            ushort scaleB;
            ushort scaleC;
            short offsetY;

            // The three scale factors and the offset come from the item's definition through
            // GetScales and are passed on in the same order.
            this.GetScales(out scaleA, out scaleB, out scaleC, out offsetY);

            // The cast selects the floating-point scaling, which also takes the descriptor's
            // maximum decimals; the scaled result keeps the internal datum's timestamp.
            var result = ((BasicParameters.DpiReal)internalData.Value).ScaleValue(scaleA, scaleB, scaleC, offsetY, Descriptor.GetDecimalPlaces(), ExtendedDescriptor.GetFPMaxDecimals());
            return this.GetFullScaledData(result, mmdType, internalData.UtcTimeStamp);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "tested it is not null")]
        public override Result TryConvertScaledToInternal(Datum<BasicParameters.DpiParameterData> scaledData, BasicParameters.MMDVType mmdType, out Datum<BasicParameters.DpiParameterData> internalData)
        {
            if (scaledData.Value.ParameterType != Descriptor.ParameterType())
            {
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }

            ushort scaleA;
            ushort scaleB;
            ushort scaleC;
            short offsetY;

            this.GetScales(out scaleA, out scaleB, out scaleC, out offsetY);
            BasicParameters.DpiParameterData scaled;
            // Reverse conversion uses the same factors but only the decimal places, not the
            // floating-point maximum decimals.
            var result = scaledData.Value.TryUnscaleValue(scaleA, scaleB, scaleC, offsetY, Descriptor.GetDecimalPlaces(), out scaled);

            if (!result.IsSuccess())
            {
                internalData = null;
                return result;
            }

            // The converted value keeps the scaled datum's timestamp.
            internalData = this.GetFullInternalData(scaled, mmdType, scaledData.UtcTimeStamp);

            return result;
        }

        public override Datum<BasicParameters.DpiParameterData> GetFullInternalData(BasicParameters.DpiParameterData internalValue, BasicParameters.MMDVType mmdType, DateTime utcTime)
        {
            // Builds the display text with the current culture, the descriptor's decimal places
            // and its floating-point maximum decimals, and stores the numeric value as a double.
            return new Datum<BasicParameters.DpiParameterData>(internalValue, ((BasicParameters.DpiReal)internalValue).Value.DpiToString(CultureInfo.CurrentCulture, Descriptor.GetDecimalPlaces(), ExtendedDescriptor.GetFPMaxDecimals()), internalValue.GetValueAsDouble(), utcTime);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "tested it is not null")]
        public override Datum<BasicParameters.DpiParameterData> GetFullScaledData(BasicParameters.DpiParameterData scaledValue, BasicParameters.MMDVType mmdType, DateTime utcTime)
        {
            // Same wrapping as GetFullInternalData, so internal and scaled values of this item are
            // formatted alike.
            return new Datum<BasicParameters.DpiParameterData>(scaledValue, ((BasicParameters.DpiReal)scaledValue).Value.DpiToString(CultureInfo.CurrentCulture, Descriptor.GetDecimalPlaces(), ExtendedDescriptor.GetFPMaxDecimals()), scaledValue.GetValueAsDouble(), utcTime);
        }
    }
}
