/*
 * Handles an integer diagnostic item: it turns text into parameter data, checks it against the
 * internal or scaled limit fields held under ItemSyncRoot, and converts between internal and
 * scaled values with the factors from GetScales. In a scaled write, InstanceValidateScaled first
 * checks type and range, then calls TryConvertScaledToInternal, which hands the unscaled value to
 * GetFullInternalData. A wrong parameter type makes the validation methods return a failed
 * response, while the conversion methods throw ArgumentException. Wrapped values use the data's
 * own ToString text and TrendData rather than culture-based formatting.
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
    /// Integer item: unlike the float variant, scaling runs on the data value directly, with no
    /// cast and no floating-point maximum decimals.
    /// </summary>
    internal class DpiDiagnosticItemInt : DpiDiagnosticItem
    {
        /// <summary>
        /// Adds no state of its own; the owner, number and definition data go to the base
        /// constructor.
        /// </summary>
        internal DpiDiagnosticItemInt(IDpiDiagnosticsClass owner, ushort diagNumber,
                                       DiagnosticDefinitionItemData diagnosticInstanceDefinitionData) :
            base(owner, diagNumber, diagnosticInstanceDefinitionData)
        {
        }

        /// <summary>
        /// The current internal value serves as the parsing template, so the result has that
        /// value's data type; limits are not checked here.
        /// </summary>
        public override Result TryParseInternal(string internalString, DateTime utcTimeStamp, out Datum<BasicParameters.DpiParameterData> internalData)
        {
            // Set first so that every failure path leaves the out value null.
            internalData = null;
            BasicParameters.DpiParameterData parsedValue;
            var result = InternalValue.Data.Value.TryCreateFromString(internalString, out parsedValue);

            if (!result.IsSuccess())
            {
                // Overwrites the parser's header so every parse failure shows the same
                // invalid-value header.
                result.Header = ScaledValue.InvalidValueHeader();
                return result;
            }

            internalData = this.GetFullInternalData(parsedValue, BasicParameters.MMDVType.Value, utcTimeStamp);

            return result;
        }

        /// <summary>
        /// Same steps as TryParseInternal, but parsed against the scaled value's type.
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

        [SuppressMessage(
            category: "Microsoft.Design",
            checkId: "CA1062:Validate arguments of public methods",
            Justification = "tested it is not null")]
        [SuppressMessage(
            category: "Microsoft.Naming",
            checkId: "CA1716:Identifiers should not match keywords",
            MessageId = "Item",
            Justification = "Using item to describe the specific parameter.")]
        public override ValidateResponse<BasicParameters.DpiParameterData> InstanceValidateInternal(BasicParameters.DpiParameterData value)
        {
            // Rejects a value of another type before any limit is read or the lock is taken.
            if (value.ParameterType != Descriptor.ParameterType())
            {
                return new ValidateResponse<BasicParameters.DpiParameterData>(value,
                    new Result("value's data type doesn't match parameter's type", ScaledValue.InvalidValueHeader(),
                        string.Format(CultureInfo.CurrentCulture, Properties.Resources.NotInteger, value.ToString())));
            }

            // Locking keeps both limit reads consistent while the comparisons run.
            lock (ItemSyncRoot)
            {
                // Bounds are inclusive: with a maximum of 50, the value 50 passes and 51 fails.
                if (value > m_InternalMaximum.Data.Value)
                {
                    return new ValidateResponse<BasicParameters.DpiParameterData>(value,
                        new Result("value is beyond maximum", ScaledValue.InvalidValueHeader(),
                            (string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMax, value.ToString(), m_InternalMaximum.Data.Value.ToString()))));
                }
                if (value < m_InternalMinimum.Data.Value)
                {
                    return new ValidateResponse<BasicParameters.DpiParameterData>(value,
                        new Result("value is beyond minimum", ScaledValue.InvalidValueHeader(),
                            (string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMin, value.ToString(), m_InternalMinimum.Data.Value.ToString()))));
                }
            }

            // An in-range value gets a response carrying the WriteValueLine result.
            return new ValidateResponse<BasicParameters.DpiParameterData>(value, InternalValue.WriteValueLine(value));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "tested it is not null")]
        [SuppressMessage("Microsoft.Naming", "CA1716:Identifiers should not match keywords", MessageId = "Item", Justification = "Using item to describe the specific parameter.")]
        public override ValidateResponse<BasicParameters.DpiParameterData> InstanceValidateScaled(Datum<BasicParameters.DpiParameterData> value, out Datum<BasicParameters.DpiParameterData> internalData)
        {
            internalData = null;

            // Checking the type here keeps the TryConvertScaledToInternal call below from reaching
            // its throwing branch.
            if (value.Value.ParameterType != Descriptor.ParameterType())
            {
                return new ValidateResponse<BasicParameters.DpiParameterData>(value.Value, new Result("value's data type doesn't match parameter's type", ScaledValue.InvalidValueHeader(),
                    string.Format(CultureInfo.CurrentCulture, Properties.Resources.NotInteger, value.ToString())));
            }

            lock (ItemSyncRoot)
            {
                // Scaled input is compared against the scaled limits, not the internal ones.
                if (value.Value > m_ScaledMaximum.Data.Value)
                {
                    return new ValidateResponse<BasicParameters.DpiParameterData>(value.Value,
                        new Result("value is beyond maximum", ScaledValue.InvalidValueHeader(),
                            string.Format(CultureInfo.CurrentCulture, Properties.Resources.BeyondMax, value.ToString(), m_ScaledMaximum.Data.Value.ToString())));
                }
                if (value.Value < m_ScaledMinimum.Data.Value)
                {
                    return new ValidateResponse<BasicParameters.DpiParameterData>(value.Value,
                        new Result("value is beyond minimum", ScaledValue.InvalidValueHeader(),
                            string.Format(
                                CultureInfo.CurrentCulture,
                                Properties.Resources.BeyondMin,
                                value.ToString(),
                                m_ScaledMinimum.Data.Value.ToString())));
                }
            }

            // Unscaling runs only once the scaled value is in range; a failure is returned as-is,
            // with internalData null.
            var result = this.TryConvertScaledToInternal(value, BasicParameters.MMDVType.Value, out internalData);

            if (!result.IsSuccess())
            {
                return new ValidateResponse<BasicParameters.DpiParameterData>(value.Value, result);
            }

            // On success the caller receives both this response and the converted internal value
            // through internalData.
            return new ValidateResponse<BasicParameters.DpiParameterData>(value.Value, ScaledValue.WriteValueLine(value));
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "tested it is not null")]
        public override Datum<BasicParameters.DpiParameterData> ConvertInternalToScaled(Datum<BasicParameters.DpiParameterData> internalData, BasicParameters.MMDVType mmdType)
        {
            // A type mismatch throws here instead of returning a Result, unlike in the validation
            // methods.
            if (internalData.Value.ParameterType != Descriptor.ParameterType())
            {
                throw new ArgumentException("Cannot convert a value that is a different data type");
            }

            ushort scaleA;
            ushort scaleB;
            ushort scaleC;
            short offsetY;

            // The three factors and the offset from GetScales are passed on unchanged, in the same
            // order, to ScaleValue and TryUnscaleValue.
            GetScales(out scaleA, out scaleB, out scaleC, out offsetY);

            // Integer scaling needs only the descriptor's decimal places; the result keeps the
            // internal datum's timestamp.
            var result = internalData.Value.ScaleValue(scaleA, scaleB, scaleC, offsetY, Descriptor.GetDecimalPlaces());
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

            GetScales(out scaleA, out scaleB, out scaleC, out offsetY);

            BasicParameters.DpiParameterData scaled;
            // Reverse conversion uses the same factors and decimal places as
            // ConvertInternalToScaled.
            var result = scaledData.Value.TryUnscaleValue(scaleA, scaleB, scaleC, offsetY, Descriptor.GetDecimalPlaces(), out scaled);

            if (!result.IsSuccess())
            {
                internalData = null;
                return result;
            }

            // The internal value inherits the scaled datum's timestamp.
            internalData = this.GetFullInternalData(scaled, mmdType, scaledData.UtcTimeStamp);

            return result;
        }

        public override Datum<BasicParameters.DpiParameterData> GetFullInternalData(BasicParameters.DpiParameterData internalValue, BasicParameters.MMDVType mmdType, DateTime utcTime)
        {
            // Display text comes from the value's own ToString and the numeric part from its
            // TrendData.
            return new Datum<BasicParameters.DpiParameterData>(internalValue, internalValue.ToString(), internalValue.TrendData, utcTime);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "tested it is not null")]
        public override Datum<BasicParameters.DpiParameterData> GetFullScaledData(BasicParameters.DpiParameterData scaledValue, BasicParameters.MMDVType mmdType, DateTime utcTime)
        {
            // Wrapped the same way as internal data, so both forms of this item carry matching
            // text and trend fields.
            return new Datum<BasicParameters.DpiParameterData>(scaledValue, scaledValue.ToString(), scaledValue.TrendData, utcTime);
        }
    }
}
