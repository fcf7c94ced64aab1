/*
 * Stands for a parameter with no usable value: type Invalid, size 0 and unsigned. Every operation
 * returns a fixed result: zero for numbers, "---" for text, and a new Invalid instance for
 * scaling, parsing and bounds. This lets it go through the same calls as other parameter data.
 */
using System;
using System.Text;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.Properties;

#pragma warning disable 1591

namespace LORLEVEX.Model.DPI.BasicParameters
{
    internal class DpiInvalid : DpiParameterData
    {

        internal DpiInvalid(Boolean isInternal)
            : base(DpiParameterType.Invalid, 0, isInternal, false) { }

        public override DpiParameterData ScaleValue(UInt16 baseScale,
                                                    UInt16 multScale,
                                                    UInt16 divScale,
                                                    Int16 offsetScale,
                                                    Byte decimalPlaces)
        {
            // Scaling gives a non-internal instance and unscaling an internal one, so the result
            // has the form the call asked for even though there is no value.
            return new DpiInvalid(false);
        }

        public override Result TryUnscaleValue(UInt16 baseScale,
                                               UInt16 multScale,
                                               UInt16 divScale,
                                               Int16 offsetScale,
                                               Byte decimalPlaces,
                                               out DpiParameterData unscaledValue)
        {
            unscaledValue = new DpiInvalid(true);
            return Result.GetSuccessResult();
        }

        public override Byte[] GetBytesToWrite()
        {
            // BitConverter.GetBytes(0) takes an Int32, so four zero bytes come back despite
            // DataSize being 0.
            return BitConverter.GetBytes(0);
        }

        public override UInt32 GetUIntToWrite()
        {
            return 0;
        }

        public override Double GetValueAsDouble()
        {
            return 0.0;
        }

        public override Int32 GetHashCode()
        {
            return 0;
        }

        public override string DebuggerDisplayString
        {
            get
            {
                return "---";
            }
        }

        /// <summary>
        /// A geometric scaler of 1 and an arithmetic one of 0 leave a multiply or an add unchanged.
        /// </summary>
        protected override UInt16 GetGeometricScaler()
        {
            return 1;
        }

        protected override Int16 GetArithmaticScaler()
        {
            return 0;
        }

        public override DatumVariantType DataUsage
        {
            get
            {
                return DatumVariantType.None;
            }
        }

        public override DatumVariant TrendData
        {
            get
            {
                return default(DatumVariant);
            }
        }

        /// <summary>
        /// Returning 0 makes the base class's Equal treat an Invalid as equal to any other value.
        /// </summary>
        protected override Int32 Compare(DpiParameterData other)
        {
            return 0;
        }

        public override string ToString()
        {
            return "---";
        }

        public override string ToString(string format,
                                        IFormatProvider formatProvider)
        {
            return "---";
        }

        public override Result TryCreateFromString(string value,
                                                   IFormatProvider formatProvider,
                                                   out DpiParameterData result)
        {
            // The string is ignored and parsing always succeeds, keeping this value's internal
            // flag.
            result = new DpiInvalid(this.IsInternal);
            return Result.GetSuccessResult();
        }

        public override DpiParameterData GetMinimumForDataType()
        {
            return new DpiInvalid(this.IsInternal);
        }

        public override DpiParameterData GetMaximumForDataType()
        {
            return new DpiInvalid(this.IsInternal);
        }
    }
}
