/*
 * Wraps an 8-, 16- or 32-bit group of flags in a BitVector32 and converts it between raw bytes,
 * numbers and binary text. The parameter type picked at construction fixes the width, and every
 * conversion truncates or range-checks to that width. Scaling only flips the internal flag and
 * never changes the bits. Internal values read and write as decimal unsigned integers, while
 * scaled values show as zero-padded binary in space-separated groups of eight bits.
 * TryCreateFromString chooses the decimal or binary parser from the current instance's IsInternal
 * flag.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Utilities;
using Result = LORLEVEX.Utilities.Result;
namespace LORLEVEX.Model.DPI.BasicParameters
{
    [DebuggerDisplay("{DebuggerDisplayString,nq}")]
    public class DpiBitArray : DpiParameterData
    {
        /// <summary>
        /// Holds the flags for all three widths, with 32-bit values stored as a reinterpreted
        /// signed int, so Data is read back through a (uint) cast wherever an unsigned value is
        /// needed.
        /// </summary>
        public BitVector32 Value {
            get;
            private set;
        }

        public DpiBitArray(byte value)
            : base(DpiParameterType.Bool_8, 1, true, false)
        {
            Value = new BitVector32(value);
        }

        public DpiBitArray(ushort value)
            : base(DpiParameterType.Bool_16, 2, true, false)
        {
            Value = new BitVector32(value);
        }

        /// <summary>
        /// The (int) cast keeps the bit pattern, so 0xFFFFFFFF is stored as Data -1 and
        /// (uint)Value.Data returns 0xFFFFFFFF again.
        /// </summary>
        public DpiBitArray(uint value)
            : base(DpiParameterType.Bool_32, 4, true, false)
        {
            Value = new BitVector32((int)value);
        }

        /// <summary>
        /// Reads the value from startIndex with the width the descriptor gives, using
        /// BitConverter's machine byte order, which matches what GetBytesToWrite produces. Any
        /// parameter type other than Bool_16 or Bool_32 reads a single byte.
        /// </summary>
        internal DpiBitArray(byte[] data, int startIndex, DpiParameterDescriptor descriptor)
            : base(descriptor.ParameterType(), descriptor.GetDataSize(), true, false)
        {
            switch (descriptor.ParameterType())
            {
                case DpiParameterType.Bool_8:
                default:
                    Value = new BitVector32((Int32)data[startIndex]);
                    break;
                case DpiParameterType.Bool_16:
                    Value = new BitVector32(BitConverter.ToUInt16(data, startIndex));
                    break;
                case DpiParameterType.Bool_32:
                    Value = new BitVector32((Int32)BitConverter.ToUInt32(data, startIndex));
                    break;
            }
        }

        /// <summary>
        /// Narrows value to the width of dataType, so for Bool_8 the input 0x1FF is stored as 0xFF.
        /// Unknown types are treated like Bool_8.
        /// </summary>
        internal DpiBitArray(uint value, DpiParameterType dataType, bool isInternal)
            : base(dataType, GetDataSize(dataType), isInternal, false)
        {
            switch (dataType)
            {
                case DpiParameterType.Bool_8:
                default:
                    Value = new BitVector32((Int32)(byte)value);
                    break;
                case DpiParameterType.Bool_16:
                    Value = new BitVector32((Int32)(ushort)value);
                    break;
                case DpiParameterType.Bool_32:
                    Value = new BitVector32((Int32)value);
                    break;
            }
        }

        /// <summary>
        /// The scale arguments are ignored: the result has the same bits and differs only in being
        /// marked as not internal.
        /// </summary>
        public override DpiParameterData ScaleValue(ushort baseScale, ushort multScale, ushort divScale,
            short offsetScale, byte decimalPlaces)
        {
            if (!IsInternal)
            {
                throw new InvalidOperationException("Cannot scale a value that is already scaled");
            }
            return new DpiBitArray((uint)Value.Data, ParameterType, false);
        }

        /// <summary>
        /// This is the reverse of ScaleValue, copying the bits into an internal instance, and it
        /// always reports success.
        /// </summary>
        public override Result TryUnscaleValue(ushort baseScale, ushort multScale, ushort divScale,
            short offsetScale, byte decimalPlaces, out DpiParameterData unscaledValue)
        {
            if (IsInternal)
            {
                throw new InvalidOperationException("Cannot unscale a value that is already internal");
            }
            unscaledValue = new DpiBitArray((uint)Value.Data, ParameterType, true);
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Returns 1, 2 or 4 bytes to match the parameter type, in BitConverter's machine byte
        /// order.
        /// </summary>
        public override byte[] GetBytesToWrite()
        {
            switch (ParameterType)
            {
                case DpiParameterType.Bool_8:
                default:
                    return new[] { (byte)Value.Data };
                case DpiParameterType.Bool_16:
                    return BitConverter.GetBytes((ushort)Value.Data);
                case DpiParameterType.Bool_32:
                    return BitConverter.GetBytes((uint)Value.Data);
            }
        }

        public override uint GetUIntToWrite()
        {
            return (uint)Value.Data;
        }

        public override double GetValueAsDouble()
        {
            return IsSigned ? Value.Data : (uint)Value.Data;
        }

        public override int GetHashCode()
        {
            return Value.Data;
        }

        public override string DebuggerDisplayString => ToString();

        /// <summary>
        /// Keeps only the low 16 bits and maps 0 to 1, so the scaler is never zero; for example
        /// Bool_32 data 0x00010000 truncates to 0 and yields 1.
        /// </summary>
        protected override UInt16 GetGeometricScaler()
        {
            UInt16 signedValue = (UInt16)Value.Data;
            return (signedValue == 0) ? (UInt16)1 : signedValue;
        }

        /// <summary>
        /// Truncates to the low 16 bits as a signed value, so 0xFFFF gives -1.
        /// </summary>
        protected override Int16 GetArithmaticScaler()
        {
            return (Int16)Value.Data;
        }

        public override LORLEVEX.Utilities.DatumVariantType DataUsage => LORLEVEX.Utilities.DatumVariantType.Int_64;

        public override LORLEVEX.Utilities.DatumVariant TrendData
        {
            get
            {
                return IsSigned ? new LORLEVEX.Utilities.DatumVariant((long)Value.Data) : new LORLEVEX.Utilities.DatumVariant((long)(uint)Value.Data);
            }
        }

        /// <summary>
        /// When the other value is DpiInvalid, the raw signed Data is compared against zero; every
        /// other type is compared through its double value.
        /// </summary>
        protected override int Compare(DpiParameterData other)
        {
            if (other is DpiInvalid) return Value.Data.CompareTo(0);
            return GetValueAsDouble().CompareTo(other.GetValueAsDouble());
        }


        /// <summary>
        /// Internal values print as decimal. Scaled values print in binary, zero-padded to the full
        /// width and split into bytes; for example Bool_16 with value 5 gives "00000000 00000101".
        /// </summary>
        public override string ToString()
        {
            if (IsInternal)
            {
                if (IsSigned)
                {
                    return Value.Data.ToString(CultureInfo.CurrentCulture);
                }
                return ((uint)Value.Data).ToString(CultureInfo.CurrentCulture);
            }
            var str = Convert.ToString((long)(uint)Value.Data, 2);
            if (ParameterType == DpiParameterType.Bool_8)
            {
                return str.PadLeft(8, '0');
            }
            if (ParameterType == DpiParameterType.Bool_16)
            {
                return str.PadLeft(16, '0').Insert(8, " ");
            }
            // The spaces are inserted from the rightmost position first, so the earlier insertions
            // do not shift the later indices; 0x01020304 becomes "00000001 00000010 00000011
            // 00000100".
            return str.PadLeft(32, '0').Insert(24, " ").Insert(16, " ").Insert(8, " ");
        }

        /// <summary>
        /// format and formatProvider are ignored, so the output always matches ToString().
        /// </summary>
        public override string ToString(string format, IFormatProvider formatProvider)
        {
            return ToString();
        }

        public override Result TryCreateFromString(string value,
            IFormatProvider formatProvider, out DpiParameterData result)
        {
            return IsInternal ? TryCreateInternalFromString(value, formatProvider, out result) :
                TryCreateScaledFromString(value, formatProvider, out result);
        }

        /// <summary>
        /// Attempts to create the parameter, from a string as an internal value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <param name="result">The result.</param>
        /// <returns>If the creation succeeded</returns>
        private Result TryCreateInternalFromString(string value,
            IFormatProvider formatProvider, out DpiParameterData result)
        {
            // result gets a value even when parsing fails, because uint.TryParse leaves parsedValue at
            // 0.
            DpiBitArray bitArray = new DpiBitArray(default(byte));
            // A successful parse then goes through the same-width range check below, because the
            // constructor would otherwise silently truncate "300" on a Bool_8 parameter to 44.
            uint parsedValue;
            bool successful = uint.TryParse(value, NumberStyles.Integer,
                formatProvider, out parsedValue);
            bitArray = new DpiBitArray(parsedValue, ParameterType, true);
            result = bitArray;
            if (!successful)
            {
                return new Result("unable to parse value as a uint",
                    Properties.Resources.UnableToParse,
                    string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.NotValidNumber, value));
            }
            // Bool_32 needs no check here, because uint.TryParse already rejects anything larger
            // than 32 bits.
            if ((ParameterType == DpiParameterType.Bool_8 && parsedValue > byte.MaxValue) ||
                (ParameterType == DpiParameterType.Bool_16 && parsedValue > ushort.MaxValue))
            {
                return new Result("value is beyond the range of what the parameter supports",
                    string.Empty, string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.PastRangeNumber_Message, value));
            }
            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Tries the parse bit string.
        /// </summary>
        /// <param name="valueString">The value string.</param>
        /// <param name="code">The code.</param>
        /// <param name="value">The value.</param>
        /// <returns>the result of trying to parse the bit string.</returns>
        public static Result TryParseBitString(string valueString, TypeCode code, out ulong value)
        {
            // value is zeroed first so it has a defined value on every early-return path.
            value = 0;
            // Spaces are removed so that the grouped output of ToString can be parsed back.
            string str = valueString.Replace(" ", string.Empty);
            if (str.IndexNotOfAny(new[] { '0', '1' }, StringComparison.Ordinal) >= 0)
            {
                return new Result("string has characters other than '0' and '1'.",
                    string.Empty, string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.NotValidBinNumber, valueString));
            }
            if (str.Length > 64)
            {
                return new Result("string has more than 64 characters",
                    string.Empty, string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.NotValidBinNumber, valueString));
            }
            // Any exception raised by the conversion or the checks is turned into a failed Result
            // instead of being thrown.
            try
            {
                value = Convert.ToUInt32(str, 2);
                // The TypeCode chooses the width limit; signed and unsigned codes of the same size
                // share one limit, and UInt64 or any other code passes without a check.
                switch (code)
                {
                    case TypeCode.SByte:
                    case TypeCode.Byte:
                        if (value > 255)
                        {
                            return new Result("parameter takes a byte of data, but string has more than that.",
                                string.Empty, string.Format(CultureInfo.CurrentCulture,
                                Properties.Resources.PastRangeNumber_Message, valueString));
                        }
                        break;
                    case TypeCode.Int16:
                    case TypeCode.UInt16:
                        if (value > 65535)
                        {
                            return new Result("parameter takes a word of data, but string has more than that.",
                                string.Empty, string.Format(CultureInfo.CurrentCulture,
                                Properties.Resources.PastRangeNumber_Message, valueString));
                        }
                        break;
                    case TypeCode.Int32:
                    case TypeCode.UInt32:
                        if (value > 4294967295)
                        {
                            return new Result("parameter takes 32-bits of data, but string has more than that.",
                                string.Empty, string.Format(CultureInfo.CurrentCulture,
                                Properties.Resources.PastRangeNumber_Message, valueString));
                        }
                        break;
                    case TypeCode.UInt64:
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                return ex.GetAsResult();
            }
            return Result.GetSuccessResult();
        }

        private Result TryCreateScaledFromString(string value,
            IFormatProvider formatProvider, out DpiParameterData result)
        {
            // result is preset to a zero value of the same type and flag, so callers get a usable
            // object even when parsing fails.
            result = new DpiBitArray(0u, ParameterType, IsInternal);
            // Spaces are stripped so that "00000000 00000101" is accepted as 5.
            string str = value.Replace(" ", string.Empty);
            if (str.IndexNotOfAny(new[] { '0', '1' }, StringComparison.Ordinal) >= 0)
            {
                return new Result("string has characters other than '0' and '1'.",
                    string.Empty, string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.NotValidBinNumber, value));
            }
            // At most 32 digits keeps the value within uint, and an empty string is rejected here
            // before any conversion is attempted.
            if (str.Length > 32 || str.Length == 0)
            {
                return new Result("string must have 1-32 characters",
                    string.Empty, string.Format(CultureInfo.CurrentCulture,
                    Properties.Resources.NotValidBinNumber, value));
            }
            try
            {
                var newValue = Convert.ToUInt32(str, 2);
                // For example "1 0000 0000" is nine digits with value 256, which passes the length
                // check but fails this check for Bool_8.
                if ((ParameterType == DpiParameterType.Bool_8 && newValue > 255) ||
                    (ParameterType == DpiParameterType.Bool_16 && newValue > 65535))
                {
                    return new Result("string has too much data for parameter type",
                        string.Empty, string.Format(CultureInfo.CurrentCulture,
                        Properties.Resources.PastRangeNumber_Message, value));
                }
                result = new DpiBitArray(newValue, ParameterType, IsInternal);
            }
            catch (Exception ex)
            {
                return ex.GetAsResult();
            }
            return Result.GetSuccessResult();
        }

        public override DpiParameterData GetMinimumForDataType()
        {
            return new DpiBitArray(0u, ParameterType, IsInternal);
        }

        /// <summary>
        /// Returns all bits set for the parameter's width, or 0 for a type outside the three Bool
        /// widths.
        /// </summary>
        public override DpiParameterData GetMaximumForDataType()
        {
            uint max;
            switch (ParameterType)
            {
                case DpiParameterType.Bool_8:
                    max = byte.MaxValue;
                    break;
                case DpiParameterType.Bool_16:
                    max = ushort.MaxValue;
                    break;
                case DpiParameterType.Bool_32:
                    max = uint.MaxValue;
                    break;
                default:
                    max = 0;
                    break;
            }
            return new DpiBitArray(max, ParameterType, IsInternal);
        }
    }
}
