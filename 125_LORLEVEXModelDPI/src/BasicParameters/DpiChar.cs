/*
 * Represents a one-byte character parameter, where the internal form is the numeric character code
 * and the scaled form is the character itself. Scaling only flips the internal flag. Reading,
 * writing and numeric views all use the low byte, and parsing from a string keeps values within
 * 0–255. Comparison is by character code against another DpiChar and by numeric value against
 * numeric parameter types.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Result = LORLEVEX.Utilities.Result;
namespace LORLEVEX.Model.DPI.BasicParameters
{
    [DebuggerDisplay("{DebuggerDisplayString,nq}")]
    public class DpiChar : DpiParameterData
    {
        public char Value
        {
            get;
            set;
        }

        public DpiChar(char value)
            : base(DpiParameterType.Char, 1, true, false)
        {
            Value = value;
        }

        internal DpiChar(char value, bool isInternal)
            : base(DpiParameterType.Char, 1, isInternal, false)
        {
            Value = value;
        }

        /// <summary>
        /// Takes the single byte at startIndex as the character code 0–255.
        /// </summary>
        public DpiChar(byte[] data, int startIndex)
            : base(DpiParameterType.Char, 1, true, false)
        {
            Value = (char)data[startIndex];
        }

        public override DpiParameterData ScaleValue(ushort baseScale, ushort multScale, ushort divScale,
            short offsetScale, byte decimalPlaces)
        {
            if (!IsInternal)
            {
                throw new InvalidOperationException("Cannot scale a value that is already scaled");
            }
            return new DpiChar(Value, false);
        }

        public override Result TryUnscaleValue(ushort baseScale, ushort multScale, ushort divScale,
            short offsetScale, byte decimalPlaces, out DpiParameterData unscaledValue)
        {
            if (IsInternal)
            {
                throw new InvalidOperationException("Cannot unscale a value that is already internal");
            }
            unscaledValue = new DpiChar(Value, true);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Writes only the low byte of the character, so codes above 255 would lose their high
        /// bits; TryCreateScaledFromString rejects such characters.
        /// </summary>
        public override byte[] GetBytesToWrite()
        {
            return new byte[] { (byte)Value };
        }

        public override uint GetUIntToWrite()
        {
            return (byte)Value;
        }

        public override double GetValueAsDouble()
        {
            return (byte)Value;
        }

        public override int GetHashCode()
        {
            return ((int)Value);
        }

        public override string DebuggerDisplayString => ToString();

        /// <summary>
        /// Maps a zero code to 1 so the scaler is never zero.
        /// </summary>
        protected override UInt16 GetGeometricScaler()
        {
            UInt16 signedValue = (UInt16)Value;
            return (signedValue == 0) ? (UInt16)1 : signedValue;
        }

        protected override Int16 GetArithmaticScaler()
        {
            return (Int16)Value;
        }

        public override LORLEVEX.Utilities.DatumVariantType DataUsage => LORLEVEX.Utilities.DatumVariantType.UInt_64;

        public override LORLEVEX.Utilities.DatumVariant TrendData => new LORLEVEX.Utilities.DatumVariant((ulong)Value);

        /// <summary>
        /// An Invalid other is compared as the NUL character. Bool and numeric types are compared
        /// by their double values, and any other type is cast to DpiChar, which yields null when
        /// other is not a DpiChar.
        /// </summary>
        protected override Int32 Compare(DpiParameterData other)
        {
            switch (other.ParameterType)
            {
                case DpiParameterType.Invalid:
                    return Value.CompareTo((char)0);
                case DpiParameterType.Bool_8:
                case DpiParameterType.Bool_16:
                case DpiParameterType.Bool_32:
                    return GetValueAsDouble().CompareTo(other.GetValueAsDouble());
                case DpiParameterType.Char:
                default:
                    return Value.CompareTo((other as DpiChar).Value);
                case DpiParameterType.Byte:
                case DpiParameterType.Int16:
                case DpiParameterType.Int32:
                case DpiParameterType.Single:
                    return GetValueAsDouble().CompareTo(other.GetValueAsDouble());
            }
        }

        public override string ToString()
        {
            return ToString(string.Empty, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The internal form prints the character code, so 'A' gives "65", while the scaled form
        /// prints the character itself.
        /// </summary>
        public override string ToString(string format, IFormatProvider formatProvider)
        {
            return IsInternal ? ((UInt16)Value).ToString(format, formatProvider) : Value.ToString(formatProvider);
        }

        public override Result TryCreateFromString(string value, 
            IFormatProvider formatProvider, out DpiParameterData result)
        {
            return IsInternal ? TryCreateInternalFromString(value, formatProvider, out result) :
                TryCreateScaledFromString(value, formatProvider, out result);
        }

        /// <summary>
        /// The input must be a decimal byte: "65" produces 'A', while "256" or "-1" fail to parse.
        /// </summary>
        private Result TryCreateInternalFromString(string value,
            
            IFormatProvider formatProvider, out DpiParameterData result)
        {
            // A space is the placeholder result returned when parsing fails.
            result = new DpiChar(' ', true);
            byte tempVal;
            if (!byte.TryParse(value, NumberStyles.Integer, formatProvider, out tempVal))
            {
                return new Result("unable to parse as byte",
                    Properties.Resources.UnableToParse, string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.NotInteger, value));
            }
            result = new DpiChar((char)tempVal, true);
            return Result.GetSuccessResult();
        }

        private Result TryCreateScaledFromString(string value, 
            IFormatProvider formatProvider, out DpiParameterData result)
        {
            // The placeholder is marked internal even though this path builds scaled values, so on
            // failure the flag differs from a successful result.
            result = new DpiChar(' ', true);
            if (string.IsNullOrEmpty(value))
            {
                return new Result("string is null or empty",
                    string.Empty, Properties.Resources.EmptyChar_Message);
            }
            if (value.Length > 1)
            {
                return new Result("string is more than 1 character long",
                    string.Empty, string.Format(CultureInfo.CurrentCulture,
                    LORLEVEX.Model.DPI.Properties.Resources.NotChar_Message, value));
            }
            // Characters above code 255 are rejected so that the value fits the one byte that
            // GetBytesToWrite emits.
            if (((int)value[0]) > 255)
            {
                return new Result("character can't be represented as a byte",
                    string.Empty, string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.PastRangeNumber_Message, value));
            }
            result = new DpiChar(value[0], false);
            return Result.GetSuccessResult();
        }

        public override DpiParameterData GetMinimumForDataType()
        {
            return new DpiChar((char)0, IsInternal);
        }

        /// <summary>
        /// 0xff is the largest code that fits the parameter's single byte.
        /// </summary>
        public override DpiParameterData GetMaximumForDataType()
        {
            return new DpiChar((char)0xff, IsInternal);
        }
    }
}
