/*
 * Holds an integer parameter value as a decimal, in one of two forms: a raw internal whole number,
 * or a scaled value that carries a fixed number of decimal places. A private explicit-layout
 * struct overlays the decimal with its flags, scale byte and mantissa words. This lets the code
 * move the decimal point by rewriting the scale byte, or rebuild a decimal from a 64-bit
 * magnitude, scale and sign. Constructors and factories build values from descriptors, raw bytes,
 * doubles, strings or CLR integers. ScaleValue turns an internal value into a scaled one, and
 * TryUnscaleValue reverses it with a range check. Writing, internal trend output and the scaler
 * conversions read the mantissa's low 32 bits and the sign bit directly.
 */
using System;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities.Message;

#pragma warning disable 1591

namespace LORLEVEX.Model.DPI.BasicParameters
{
    public class DpiInteger : DpiParameterData
    {
        /// <summary>
        /// Overlays a System.Decimal with its parts. Flags is the first 32-bit word: its top bit is
        /// the sign and its byte at offset 2 is the scale. Hi, Lo and Mid are the words of the
        /// 96-bit mantissa. LowerLong spans Lo and Mid, so on a little-endian machine it holds the
        /// mantissa's low 64 bits. Writing any field changes the others that share its bytes.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct CustomDecimal
        {
            // there is probably a better way to do this
            // but I'm hitting the limit of precision from a double-twiddle between
            // decimal and a long
            [FieldOffset(0)]
            public Decimal DecimalValue;
            [FieldOffset(0)]
            public UInt32 Flags;
            /// <summary>
            /// Number of digits after the decimal point; writing it moves the point without
            /// changing the mantissa digits.
            /// </summary>
            [FieldOffset(2)]
            public Byte Exponent;
            [FieldOffset(4)]
            public UInt32 Hi;
            [FieldOffset(8)]
            public UInt32 Lo;
            [FieldOffset(12)]
            public UInt32 Mid;
            /// <summary>
            /// Shares bytes 8 to 15 with Lo and Mid, so setting it replaces both words while Hi is
            /// left as it was.
            /// </summary>
            [FieldOffset(8)]
            public UInt64 LowerLong;

            /// <summary>
            /// Touches only bit 31 of Flags; the mantissa and scale are left alone, so the
            /// magnitude and sign can be handled separately.
            /// </summary>
            public Boolean IsNegative
            {
                [System.Diagnostics.DebuggerStepThrough]
                get { return (Flags & 0x80000000) != 0; }
                private set
                {
                    if (!value)
                    {
                        Flags &= 0x7FFFFFFF;
                    }
                    else
                    {
                        Flags |= 0x80000000;
                    }
                }
            }

            /// <summary>
            /// A struct constructor must assign every field, so the overlapping fields are zeroed
            /// first and DecimalValue is written last; written earlier, the later zeroing would
            /// wipe parts of it.
            /// </summary>
            public CustomDecimal(Decimal value)
            {
                Flags = 0;
                Exponent = 0;
                Hi = Lo = Mid = 0;
                LowerLong = 0;
                DecimalValue = value;
            }

            /// <summary>
            /// Builds a decimal from a magnitude, a scale and a sign. Everything is cleared first
            /// (DecimalValue = 0 would erase anything set before it), then LowerLong fills the low
            /// two mantissa words with Hi left 0, and the scale and sign are set. Example: (1234,
            /// 2, true) gives -12.34.
            /// </summary>
            public CustomDecimal(UInt64 value, Byte decimalPlaces,
                                   Boolean isNegative)
            {
                Flags = 0;
                Hi = Lo = Mid = 0;
                DecimalValue = 0;

                LowerLong = value;
                Exponent = decimalPlaces;
                IsNegative = isNegative;
            }

            /// <summary>
            /// Copies the value and overwrites only the scale, so the digits stay and the point
            /// moves by a power of ten with no rounding. For example, 250 becomes 25.0 under
            /// SetScaling(1), and 25.0 (mantissa 250, scale 1) becomes 250 under SetScaling(0).
            /// </summary>
            public CustomDecimal SetScaling(Byte decimalPlaces)
            {
                return new CustomDecimal(this.DecimalValue)
                {
                    Exponent = decimalPlaces
                };
            }

            // this will end up only being used in integer parameters
            // shouldn't be a need for this in real parameters.
            internal Boolean ResetScaling(Byte decimalPlaces,
                                          out Decimal decimalValue)
            {
                // Positive when more decimal places are wanted, negative when fewer.
                var difference = decimalPlaces - Exponent;

                if (difference == 0)
                {
                    decimalValue = DecimalValue;
                    return true;
                }

                // Keeps the numeric value while changing the scale. The low 64 mantissa bits are
                // multiplied by 10^difference as a double, and the cast to UInt64 drops any
                // fraction. For example, 12.345 (12345, scale 3) to 1 place gives 1234.5, cast to
                // 1234, which is 123.4; 12.3 to 2 places gives 1230, which is 12.30.
                UInt64 newValue = (UInt64)(LowerLong *
                                            Math.Pow(10.0, difference));

                // The sign is passed on separately because the mantissa is a magnitude; both paths
                // of this method report true.
                decimalValue = new CustomDecimal(newValue, decimalPlaces,
                                                 IsNegative).DecimalValue;
                return true;
            }
        }

        /// <summary>
        /// Holds the value in either form; a scaled value keeps its decimal places in the struct's
        /// scale byte.
        /// </summary>
        private CustomDecimal m_value;

        public Decimal Value { get { return m_value.DecimalValue; } }

        /// <summary>
        /// Rescales a decimal to the descriptor's decimal places and wraps it as a non-internal
        /// value. For example, 5 with two places becomes 5.00, and 1.239 becomes 1.23 because
        /// ResetScaling truncates.
        /// </summary>
        public static DpiInteger GetScaledValue(Decimal value,
                                                DpiParameterDescriptor descriptor)
        {
            Boolean isSigned
                = descriptor.HasFlag(DpiParameterDescriptor.SignType);

            CustomDecimal temp = new CustomDecimal(value);

            Decimal scaledValue;

            temp.ResetScaling(descriptor.GetDecimalPlaces(), out scaledValue);
            var newData = new DpiInteger(scaledValue,
                                         descriptor.ParameterType(),
                                         isSigned);

            return newData;
        }

        /// <summary>
        /// Same as the Decimal overload, but starts from a raw 32-bit word.
        /// </summary>
        public static DpiInteger GetScaledValue(UInt32 value,
                                                DpiParameterDescriptor descriptor)
        {
            Boolean isSigned
                = descriptor.HasFlag(DpiParameterDescriptor.SignType);

            Decimal temp = value;

            // A signed descriptor reads the word as two's complement, so 0xFFFFFFFF becomes -1
            // rather than 4294967295.
            if (isSigned)
                temp = (Int32)value;

            CustomDecimal t2 = new CustomDecimal(temp);
            Byte places = descriptor.GetDecimalPlaces();

            Decimal scaledValue;

            t2.ResetScaling(places, out scaledValue);

            var newData = new DpiInteger(scaledValue,
                                         descriptor.ParameterType(),
                                         isSigned);

            return newData;
        }

        /// <summary>
        /// Builds an internal whole-number value from a raw word, applying the same signed
        /// reinterpretation; no decimal places are applied.
        /// </summary>
        public static DpiInteger GetInternalValue(UInt32 value,
                                                  DpiParameterDescriptor descriptor)
        {
            Boolean isSigned
                = descriptor.HasFlag(DpiParameterDescriptor.SignType);

            Int64 temp = value;

            if (isSigned)
                temp = (Int32)value;

            var newData = new DpiInteger(temp, descriptor, true);

            return newData;
        }

        /// <summary>
        /// Only Byte, Int16 and Int32 descriptors are accepted; any other type throws
        /// ArgumentException after the base has been set up.
        /// </summary>
        public DpiInteger(Int64 value,
                          DpiParameterDescriptor descriptor,
                          Boolean isInternal = true)
            : base(descriptor.ParameterType(),
                   descriptor.GetDataSize(),
                   isInternal,
                   descriptor.HasFlag(DpiParameterDescriptor.SignType))
        {
            switch (descriptor.ParameterType())
            {
                case DpiParameterType.Byte:
                case DpiParameterType.Int16:
                case DpiParameterType.Int32:
                    break;

                default:
                    throw new ArgumentException("Must have integer data type");
            }

            // Stores the magnitude and sign separately with scale 0, whatever the descriptor's
            // decimal places. For example, -7 becomes mantissa 7 with the sign bit set. Math.Abs
            // throws OverflowException for Int64.MinValue.
            m_value = new CustomDecimal((UInt64)Math.Abs(value),
                                        0 /* force this to 0 */,
                                        (value < 0));
        }

        // keeping the constructors for convenience in unit testing
        // mainly because it can allow me to check for a potential
        // string conversion problem
        public DpiInteger(Int32 value)
            : base(DpiParameterType.Int32, 4, true, true)
        {
            // An integer converts to a decimal with scale 0, so the mantissa holds the magnitude
            // and the sign bit the sign. The same holds for the constructors below, each pairing
            // its CLR type with a parameter type, size and signedness.
            m_value = new CustomDecimal(value);
        }

        public DpiInteger(Int16 value)
            : base(DpiParameterType.Int16, 2, true, true)
        {
            m_value = new CustomDecimal(value);
        }

        public DpiInteger(SByte value)
            : base(DpiParameterType.Byte, 1, true, true)
        {
            m_value = new CustomDecimal(value);
        }

        /// <summary>
        /// Byte, UInt16 and UInt32 map to the same parameter types as their signed counterparts and
        /// differ only in being unsigned.
        /// </summary>
        public DpiInteger(Byte value)
            : base(DpiParameterType.Byte, 1, true, false)
        {
            m_value = new CustomDecimal(value);
        }

        public DpiInteger(UInt16 value)
            : base(DpiParameterType.Int16, 2, true, false)
        {
            m_value = new CustomDecimal(value);
        }

        public DpiInteger(UInt32 value)
            : base(DpiParameterType.Int32, 4, true, false)
        {
            m_value = new CustomDecimal(value);
        }

        /// <summary>
        /// Builds a scaled value from a double. The cast to decimal throws OverflowException for
        /// NaN, infinities or magnitudes beyond decimal's range.
        /// </summary>
        internal DpiInteger(Double doubleValue,
                            DpiParameterDescriptor descriptor)
            : base(descriptor.ParameterType(),
                   descriptor.GetDataSize(),
                   false,
                   descriptor.HasFlag(DpiParameterDescriptor.SignType))
        {

            CustomDecimal temp = new CustomDecimal((Decimal)doubleValue);

            Decimal d;
            // Fits the number to the descriptor's places by truncation: 12.5 with 2 places becomes
            // 12.50, and 1.257 becomes 1.25.
            temp.ResetScaling(descriptor.GetDecimalPlaces(), out d);

            m_value = new CustomDecimal(d);
        }  

        /// <summary>
        /// Reads from data at startIndex with BitConverter, which uses the machine's byte order.
        /// Byte reads one byte, Int16 two, and any other type four; an array too short from
        /// startIndex makes the read throw.
        /// </summary>
        internal DpiInteger(Byte[] data,
                            Int32 startIndex,
                            DpiParameterDescriptor descriptor)
            : base(descriptor.ParameterType(),
                   descriptor.GetDataSize(),
                   true,
                   descriptor.HasFlag(DpiParameterDescriptor.SignType))
        {
            DpiParameterType paramType = descriptor.ParameterType();

            Boolean isSigned
                = descriptor.HasFlag(DpiParameterDescriptor.SignType);

            if (paramType == DpiParameterType.Byte)
            {
                if (isSigned)
                {
                    // Going through SByte turns 0xFF into -1 for a signed Byte, while the unsigned
                    // branch gives 255.
                    m_value = new CustomDecimal((SByte)data[startIndex]);
                }
                else
                {
                    m_value = new CustomDecimal(data[startIndex]);
                }
            }
            else if (paramType == DpiParameterType.Int16)
            {
                if (isSigned)
                {
                    m_value
                        = new CustomDecimal(BitConverter.ToInt16(data, startIndex));
                }
                else
                {
                    m_value
                        = new CustomDecimal(BitConverter.ToUInt16(data, startIndex));
                }
            }
            else
            {
                if (isSigned)
                {
                    m_value
                        = new CustomDecimal(BitConverter.ToInt32(data, startIndex));
                }
                else
                {
                    m_value
                        = new CustomDecimal(BitConverter.ToUInt32(data,
                                                                  startIndex));
                }
            }
        }

        // only used inside this class,
        // mainly due to the fact that CustomDecimal is a private value
        private DpiInteger(CustomDecimal value,
                           DpiParameterType dataType,
                           Boolean isInternal,
                           Boolean isSigned)
            : base(dataType, GetDataSize(dataType), isInternal, isSigned)
        {

            // The value is stored as given, keeping its scale; the data size comes from the
            // parameter type rather than a descriptor.
            m_value = value;
        }

        /// <summary>
        /// Always flagged non-internal, and the decimal's own scale is kept, so 5.00 keeps two
        /// decimal places.
        /// </summary>
        public DpiInteger(Decimal value, DpiParameterType dataType,
                          Boolean isSigned)
            : base(dataType, GetDataSize(dataType), false, isSigned)
        {
            m_value = new CustomDecimal(value);
        }
        /* END OF THE STUFF THAT CONCERNS THE PUBLIC ACCESS */

        public override DpiParameterData ScaleValue(UInt16 baseScale,
                                                    UInt16 multScale,
                                                    UInt16 divScale,
                                                    Int16 offsetScale,
                                                    Byte decimalPlaces)
        {
            // Only an internal value can be scaled. The result is round((value + offset) * base *
            // mult / div) in decimal; Math.Round sends halves to the even neighbour, and a
            // divScale of 0 throws DivideByZeroException.
            if (!IsInternal)
            {
                throw new InvalidOperationException("Cannot scale a value " +
                                                    "that is already scaled");
            }

            // the value should already be a whole number,
            // but wanted to make sure before the combination
            CustomDecimal temp = new CustomDecimal(Math.Round((Value +
                                                    (decimal)offsetScale) *
                                                    (decimal)baseScale *
                                                    (decimal)multScale /
                                                   (decimal)divScale));

            // Moves the decimal point instead of dividing. With internal 100, offset 0, base 1,
            // mult 5, div 2 and 1 place, the rounded 250 becomes 25.0, returned as a new
            // non-internal value of the same type and signedness.
            temp = temp.SetScaling(decimalPlaces);

            DpiInteger ret = new DpiInteger(temp,
                                            ParameterType, false,
                                            IsSigned);

            return ret;
        }

        /// <summary>
        /// Checks a whole value against inclusive bounds for the type and signedness; any type
        /// other than Byte and Int16 is checked against the 32-bit limits. For example, 200 is past
        /// range for a signed Byte but not for an unsigned one.
        /// </summary>
        private static Boolean IsPastRange(Decimal value,
                                           DpiParameterType dataType,
                                           Boolean isSigned)

        {
            if (dataType == DpiParameterType.Byte)
            {
                if (isSigned)
                {
                    if (value < -128 || value > 127)
                        return true;
                }
                else
                {
                    if (value < 0 || value > 255)
                        return true;
                }
            }
            else if (dataType == DpiParameterType.Int16)
            {
                if (isSigned)
                {
                    if (value < -32768 || value > 32767)
                        return true;
                }
                else
                {
                    if (value < 0 || value > 65535)
                        return true;
                }
            }
            else
            {
                if (isSigned)
                {
                    if (value < Int32.MinValue || value > Int32.MaxValue)
                        return true;
                }
                else
                {
                    if (value < 0 || value > UInt32.MaxValue)
                        return true;
                }
            }

            return false;
        }

        public override Result TryUnscaleValue(UInt16 baseScale,
                                               UInt16 multScale,
                                               UInt16 divScale,
                                               Int16 offsetScale,
                                               Byte decimalPlaces,
                                               out DpiParameterData unscaledValue)
        {
            Decimal result;

            if (IsInternal)
            {
                throw new InvalidOperationException("Cannot unscale a " +
                                                    "value that is already " +
                                                    "internal");
            }

            // SetScaling(0) drops the decimal point, so 25.0 (mantissa 250, scale 1) becomes 250.
            // With div 2, mult 5, base 1 and offset 0, the formula gives 250 * 2 / 5 / 1 - 0 =
            // 100, the value ScaleValue started from. A zero multScale or baseScale throws
            // DivideByZeroException.
            result = m_value.SetScaling(0).DecimalValue;

            // don't forget, have to add/subtract values before
            // truncating a decimal place!
            result = result *
                     (Decimal)divScale /
                     (Decimal)multScale /
                     (Decimal)baseScale -
                     (Decimal)offsetScale;

            // Truncation goes toward zero: 100.8 becomes 100 and -100.8 becomes -100.
            result = Math.Truncate(result);

            // When out of range, the out value is an internal zero and the message is formatted
            // with the current scaled Value, not the computed one.
            if (IsPastRange(result, this.ParameterType, IsSigned))
            {
                unscaledValue
                    = new DpiInteger(new CustomDecimal(0),
                                     this.ParameterType, true, this.IsSigned);

                return new Result("unscaling results in a value that is beyond what this parameter's datatype can handle",
                                  String.Empty,
                                  String.Format(CultureInfo.CurrentCulture,
                                                Properties.Resources.PastRangeNumber_Message, Value));

            }

            unscaledValue = new DpiInteger(new CustomDecimal(result),
                                           this.ParameterType,
                                           true, this.IsSigned);

            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Writes the value at the parameter's width: 1 byte for Byte, 2 for Int16 and 4 otherwise,
        /// in machine byte order. Only Lo, the low 32 mantissa bits, is used and the scale is not
        /// applied, so 25.0 stored as mantissa 250 writes 250.
        /// </summary>
        public override Byte[] GetBytesToWrite()
        {
            // value should be a custom decimal

            if (ParameterType == DpiParameterType.Byte)
            {
                // The magnitude is negated in 64 bits and then cut to the width, which gives two's
                // complement; -5 becomes 0xFB for a Byte.
                if (m_value.IsNegative)
                {
                    return new Byte[1]
                    { unchecked((Byte)(-(Int64)m_value.Lo)) };
                }

                return new Byte[1] { unchecked((Byte)m_value.Lo) };
            }
            else if (ParameterType == DpiParameterType.Int16)
            {
                if (m_value.IsNegative)
                {
                    return BitConverter.GetBytes(unchecked((Int16)(-(Int64)m_value.Lo)));
                }

                return BitConverter.GetBytes(unchecked((UInt16)m_value.Lo));
            }

            if (m_value.IsNegative)
            {
                return BitConverter.GetBytes(unchecked((Int32)(-(Int64)m_value.Lo)));
            }

            return BitConverter.GetBytes(m_value.Lo);

        }

        /// <summary>
        /// Same rule as GetBytesToWrite, but always 32 bits: -1 gives 0xFFFFFFFF, and the scale is
        /// ignored.
        /// </summary>
        public override UInt32 GetUIntToWrite()
        {
            // just to be thorough
            if (m_value.IsNegative)
                return unchecked((UInt32)(-(Int64)m_value.Lo));

            return m_value.Lo;
        }

        /// <summary>
        /// Uses the decimal with its point applied, so a value stored as 25.0 returns 25 here while
        /// GetUIntToWrite returns 250.
        /// </summary>
        public override Double GetValueAsDouble()
        {
            return (Double)Value;
        }

        /// <summary>
        /// Hashes the numeric value, so 1.0 and 1.00 hash alike, in line with Compare finding them
        /// equal.
        /// </summary>
        public override Int32 GetHashCode()
        {
            return Value.GetHashCode();
        }

        public override string DebuggerDisplayString
        {
            get
            {
                return this.ToString();
            }
        }

        /// <summary>
        /// Takes the low 16 bits of the signed mantissa for the base class's explicit UInt16
        /// conversion; 70000 gives 4464.
        /// </summary>
        protected override UInt16 GetGeometricScaler()
        {
            UInt16 ret;

            if (m_value.IsNegative)
            {
                ret = unchecked((UInt16)(-(Int64)m_value.Lo));
            }
            else
            {
                ret = unchecked((UInt16)m_value.Lo);
            }

            // A zero result becomes 1, so both 0 and 65536 give 1 and this method never returns 0.
            if (ret == 0)
            {
                if (Logger.Instance.IsInfoEnabled)
                {
                    Logger.Instance.Info("Geometric scaling information for value is 0");
                }
                ret = 1;
            }

            return ret;
        }

        /// <summary>
        /// Takes the low 16 bits of the signed mantissa as an Int16 for the explicit Int16
        /// conversion; -3 stays -3 while 40000 wraps to -25536.
        /// </summary>
        protected override Int16 GetArithmaticScaler()
        {
            if (m_value.IsNegative)
            {
                return unchecked((Int16)(-(Int64)m_value.Lo));
            }

            return unchecked((Int16)m_value.Lo);
        }

        /// <summary>
        /// Scale 0 means the value is whole and is reported as a 64-bit integer; any decimal places
        /// switch the value to double.
        /// </summary>
        public override DatumVariantType DataUsage
        {
            get
            {
                if (m_value.Exponent == 0)
                {
                    return DatumVariantType.Int_64;
                }

                return DatumVariantType.Double;
            }
        }

        public override DatumVariant TrendData
        {
            get
            {
                // could force internal, but the calling method
                // (updating trend databases) is already sneaky
                if (IsInternal)
                {
                    // Internal values go out as a signed 64-bit integer built from Lo and the sign
                    // bit; scaled values go out as a double.
                    if (m_value.IsNegative)
                    {
                        return new DatumVariant(-(Int64)m_value.Lo);
                    }

                    return new DatumVariant((Int64)m_value.Lo);

                }

                return new DatumVariant(this.GetValueAsDouble());
            }
        }

        /// <summary>
        /// Picks how to compare by the other value's type; the result's sign follows decimal or
        /// double CompareTo.
        /// </summary>
        protected override Int32 Compare(DpiParameterData other)
        {
            Int32 ret = 0;

            switch (other.ParameterType)
            {
                case DpiParameterType.Invalid:
                    // An Invalid value counts as zero, so any positive integer compares greater.
                    ret = this.Value.CompareTo(0);
                    break;

                case DpiParameterType.Bool_8:
                case DpiParameterType.Bool_16:
                case DpiParameterType.Bool_32:
                    // A bit array is compared through its double value converted to decimal.
                    ret = this.Value.CompareTo((Decimal)other.GetValueAsDouble());
                    break;

                // A char compares by its code and a real by its value, as doubles.
                case DpiParameterType.Char:
                case DpiParameterType.Single:
                    ret = ((double)this.Value).CompareTo(other.GetValueAsDouble());
                    break;

                // Any other type is a DpiInteger. Both sides are compared as decimals, including
                // their scale.
                default:
                    // Decimal comparison is by numeric value, so 1.0 and 1.00 compare equal and
                    // 1.5 is greater than 1.49.
                    ret = this.Value.CompareTo((other as DpiInteger).Value);
                    break;

            }

            return ret;
        }

        /// <summary>
        /// Prints with the current culture and the digits as stored, so 5.00 keeps its two places.
        /// </summary>
        public override string ToString()
        {
            return this.Value.ToString(CultureInfo.CurrentCulture);
        }

        public override string ToString(string format,
                                        IFormatProvider formatProvider)
        {
            return this.Value.ToString(format, formatProvider);
        }

        /// <summary>
        /// Parses into a new value of the same kind as this one: internal values accept only
        /// integers, and scaled values accept decimals and take this value's scale.
        /// </summary>
        public override Result TryCreateFromString(string value,
                                                   IFormatProvider formatProvider,
                                                   out DpiParameterData result)
        {
            if (IsInternal)
            {
                return TryCreateInternalFromString(value, formatProvider,
                                                   out result);
            }
            else
            {
                return TryCreateScaledFromString(value, formatProvider,
                                                 out result);
            }
        }

        private Result TryCreateInternalFromString(string value,
                                                   IFormatProvider formatProvider,
                                                   out DpiParameterData result)
        {
            // ensure failure to parse leads to default
            result = new DpiInteger(new CustomDecimal(0), this.ParameterType,
                                    true, this.IsSigned);

            // NumberStyles.Integer allows surrounding white space and a leading sign only, so "
            // -42 " parses while "12.0" or "1,000" fail.
            Decimal tempResult;

            // parameters are already stored internally as decimals
            if (!Decimal.TryParse(value, NumberStyles.Integer,
                                    formatProvider, out tempResult))
            {
                return new Result("could not parse value as an integer",
                                  String.Empty,
                                  String.Format(CultureInfo.CurrentCulture,
                                                Resources.NotInteger, value));
            }

            // The bound is the parameter's width; for example, "300" fails for an unsigned Byte,
            // and the zero set above is what the caller gets.
            if (IsPastRange(tempResult, this.ParameterType, this.IsSigned))
            {
                return new Result("the parsed value is beyond what this parameter's datatype can handle",
                                  String.Empty,
                                  String.Format(CultureInfo.CurrentCulture,
                                                Properties.Resources.PastRangeNumber_Message, value));

            }

            result = new DpiInteger(new CustomDecimal(tempResult),
                                    this.ParameterType, true, this.IsSigned);

            return Result.GetSuccessResult();
        }

        private Result TryCreateScaledFromString(string value,
                                                   IFormatProvider formatProvider,
                                                   out DpiParameterData result)
        {
            // ensure failure to parse leads to default
            result = new DpiInteger(new CustomDecimal(0), this.ParameterType,
                                    false, this.IsSigned);

            // The given provider is tried first, then the invariant culture. Because
            // NumberStyles.Float allows no group separators, "12.5" fails under a provider that
            // uses a comma for decimals and a dot for grouping, and is then read by the invariant
            // retry.
            Decimal tempResult;

            // there is going to be a precision problem with the decimal places,
            // for now constrain to the bit of code below
            var didParse = Decimal.TryParse(value, NumberStyles.Float,
                                            formatProvider, out tempResult);

            if (!didParse)
            {
                didParse = Decimal.TryParse(value, NumberStyles.Float,
                                            CultureInfo.InvariantCulture,
                                            out tempResult);
            }

            if (!didParse)
            {
                return new Result("could not parse the string as a decimal value",
                                  String.Empty,
                                  String.Format(CultureInfo.CurrentCulture,
                                                Resources.NotValidNumber, value));
            }

            // Forces the parsed number to this value's scale, truncating extra digits; with one
            // decimal place, "3.14" becomes 3.1 and "3" becomes 3.0.
            didParse = new CustomDecimal(tempResult).ResetScaling(
                                        m_value.Exponent, out tempResult);

            if (!didParse)
            {
                return new Result("error fixing the number of digits past the decimal point.",
                                  String.Empty,
                                  String.Format(CultureInfo.CurrentCulture,
                                                Resources.PastRangeNumber_Message, value));
            }

            // The result is a new non-internal value with the same type and signedness.
            result = new DpiInteger(new CustomDecimal(tempResult),
                                    this.ParameterType, false, this.IsSigned);

            return Result.GetSuccessResult();
        }

        // implementation for resetting values if the conversion fails
        public override DpiParameterData GetMinimumForDataType()
        {
            // Bounds match IsPastRange: unsigned types start at 0 and signed ones at their two's
            // complement minimum; any other type gives 0.
            Decimal value;

            switch (this.ParameterType)
            {
                case DpiParameterType.Byte:
                    value = this.IsSigned ? -128 : 0;
                    break;

                case DpiParameterType.Int16:
                    value = this.IsSigned ? -32768 : 0;
                    break;

                case DpiParameterType.Int32:
                    value = this.IsSigned ? Int32.MinValue : 0;
                    break;

                default:
                    value = 0;
                    break;
            }

            // Built through the Decimal constructor, so the bound comes back as a non-internal
            // value with scale 0, whatever this value's flags.
            return new DpiInteger(value, this.ParameterType, this.IsSigned);
        }

        public override DpiParameterData GetMaximumForDataType()
        {
            Decimal value;

            switch (this.ParameterType)
            {
                case DpiParameterType.Byte:
                    value = this.IsSigned ? 127 : 255;
                    break;

                case DpiParameterType.Int16:
                    value = this.IsSigned ? 32767 : 65535;
                    break;

                case DpiParameterType.Int32:
                    value = this.IsSigned ? Int32.MaxValue : UInt32.MaxValue;
                    break;

                default:
                    value = 0;
                    break;
            }

            // As with the minimum, the bound is a non-internal value with scale 0; an unsigned
            // Int16 gives 65535 and a signed Byte gives 127.
            return new DpiInteger(value, this.ParameterType, this.IsSigned);
        }
    }
}
