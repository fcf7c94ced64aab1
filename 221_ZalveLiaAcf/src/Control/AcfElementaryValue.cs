/*
 * Holds one elementary value in a separate typed field per standard data type. The two-argument
 * constructor unboxes the supplied object into the field chosen by the data type's
 * StandardDataType, and ToString later reads the field chosen by the same switch. Each public
 * property forwards, without locking, to an overridable Core get/set pair on its field. Date and
 * Time values also have string forms with "D#" and "T#" prefixes. Real and LReal text is built
 * with the invariant culture, and ".0" is added to whole numbers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalveLia.Acf.Control
{
    public class AcfElementaryValue : AcfValue, IAcfElementaryValue
    {
        /// <summary>
        /// One backing field per standard type. The setters write only these fields; the base Value
        /// keeps the object given to the constructor.
        /// </summary>
        private bool boolValue;
        private byte byteValue;
        private DateTime dateValue;
        private int dintValue;
        private DateTime dtValue;
        private uint dWordValue;
        private short intValue;
        private long lintValue;
        private double lRealValue;
        private ulong lWordValue;
        private float realValue;
        private sbyte sintValue;
        private String stringValue;
        private TimeSpan timeValue;
        private DateTime timeOfDayValue;
        private uint uDintValue;
        private ushort uIntValue;
        private ulong uLintValue;
        private byte uSintValue;
        private ushort wordValue;
        private String wStringValue;

        /// <summary>
        /// Leaves every typed field at its default and DataType null. ToString switches on
        /// DataType.StandardDataType, so it needs a value built with the two-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public AcfElementaryValue(object value)
            : base(value)
        {
        }

        /// <summary>
        /// Apart from Bit and BitIndicator, each case is an unboxing cast, so the boxed object must
        /// be exactly that CLR type. For example, a boxed int 5 given for Byte throws
        /// InvalidCastException. dataType must not be null, because its StandardDataType is read
        /// first.
        /// </summary>
        public AcfElementaryValue(object value, IAcfDataType dataType)
            : base(value, dataType)
        {
            try
            {
                switch (dataType.StandardDataType)
                {
                    // Convert.ToBoolean is lenient: it accepts a boxed bool, a nonzero number as
                    // true, or the strings "True" and "False".
                    case AcfStandardDataType.Bit:
                    case AcfStandardDataType.BitIndicator:
                        boolValue = Convert.ToBoolean(value);
                        break;
                    case AcfStandardDataType.Byte:
                        // Byte and USInt both unbox to byte, and Word and UInt both unbox to
                        // ushort, but each writes its own field.
                        byteValue = (byte)value;
                        break;
                    case AcfStandardDataType.Word:
                        wordValue = (ushort)value;
                        break;
                    case AcfStandardDataType.DWord:
                        dWordValue = (uint)value;
                        break;
                    case AcfStandardDataType.LWord:
                        lWordValue = (ulong)value;
                        break;
                    case AcfStandardDataType.String:
                        stringValue = (string)value;
                        break;
                    case AcfStandardDataType.WString:
                        wStringValue = (string)value;
                        break;
                    case AcfStandardDataType.Date:
                        dateValue = (DateTime)value;
                        break;
                    case AcfStandardDataType.DT:
                        dtValue = (DateTime)value;
                        break;
                    case AcfStandardDataType.TimeOfDay:
                        timeOfDayValue = (DateTime)value;
                        break;
                    case AcfStandardDataType.Time:
                        timeValue = (TimeSpan)value;
                        break;
                    case AcfStandardDataType.Real:
                        realValue = (float)value;
                        break;
                    case AcfStandardDataType.LReal:
                        lRealValue = (double)value;
                        break;
                    case AcfStandardDataType.SInt:
                        sintValue = (sbyte)value;
                        break;
                    case AcfStandardDataType.Int:
                        intValue = (short)value;
                        break;
                    case AcfStandardDataType.Dint:
                        dintValue = (int)value;
                        break;
                    case AcfStandardDataType.Lint:
                        lintValue = (long)value;
                        break;
                    case AcfStandardDataType.USInt:
                        uSintValue = (byte)value;
                        break;
                    case AcfStandardDataType.UInt:
                        uIntValue = (ushort)value;
                        break;
                    case AcfStandardDataType.UDInt:
                        uDintValue = (uint)value;
                        break;
                    case AcfStandardDataType.ULInt:
                        uLintValue = (ulong)value;
                        break;

                    // Bool, IBool and the complex types also fall here; no typed field is set, and
                    // only a warning naming the type is logged.
                    case AcfStandardDataType.Unknown:
                    default:
                        AcfLog.Logger.Warn("The value for the StandardDataType " + dataType.Name + " is not supported.");
                        break;
                }
            }
            catch (InvalidCastException ex)
            {
                // The cast failure is logged and swallowed, so the object is still built, and the
                // targeted field keeps its default.
                AcfLog.Logger.Error("The supplied value cannot be casted.", ex);
            }
        }

        /// <summary>
        /// Each standard type has a virtual Core pair that derived classes can override to change
        /// storage or validation.
        /// </summary>
        protected virtual Boolean GetBoolValueCore()
        {
            return boolValue;
        }

        protected virtual void SetBoolValueCore(Boolean value)
        {
            boolValue = value;
        }

        protected virtual Byte GetByteValueCore()
        {
            return byteValue;
        }

        protected virtual void SetByteValueCore(Byte value)
        {
            byteValue = value;
        }

        protected virtual DateTime GetDateValueCore()
        {
            return dateValue;
        }

        protected virtual void SetDateValueCore(DateTime value)
        {
            dateValue = value;
        }

        /// <summary>
        /// Writes "D#" followed by the year, month and day as yyyy-MM-dd. It uses only the date
        /// part of dateValue, so any time of day is dropped.
        /// </summary>
        protected virtual String GetIEC61131DateValueCore()
        {
            return "D#" + dateValue.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// The "D#" prefix is found case-insensitively anywhere in the string, and only the text
        /// after it is parsed. Without the prefix, the whole string goes to DateTime.Parse, which
        /// uses the current culture and throws FormatException on text it cannot read.
        /// </summary>
        protected virtual void SetIEC61131DateValueCore(String value)
        {
            int prefixIndex = value.IndexOf("D#", StringComparison.InvariantCultureIgnoreCase);
            dateValue =
                DateTime.Parse(prefixIndex < 0 ? value : value.Substring(prefixIndex + 2));

            // dateValue is assigned before this check, so after the OverflowException the field
            // already holds the rejected date.
            if (dateValue > new DateTime(2038, 1, 19, 3, 14, 7))
                throw new OverflowException();
        }

        protected virtual Int32 GetDintValueCore()
        {
            return dintValue;
        }

        protected virtual void SetDintValueCore(Int32 value)
        {
            dintValue = value;
        }

        protected virtual DateTime GetDTValueCore()
        {
            return dtValue;
        }

        protected virtual void SetDTValueCore(DateTime value)
        {
            dtValue = value;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual UInt32 GetDWordValueCore()
        {
            return dWordValue;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual void SetDWordValueCore(UInt32 value)
        {
            dWordValue = value;
        }

        protected virtual Int16 GetIntValueCore()
        {
            return intValue;
        }

        protected virtual void SetIntValueCore(Int16 value)
        {
            intValue = value;
        }

        protected virtual Int64 GetLintValueCore()
        {
            return lintValue;
        }

        protected virtual void SetLintValueCore(Int64 value)
        {
            lintValue = value;
        }

        protected virtual Double GetLRealValueCore()
        {
            return lRealValue;
        }

        protected virtual void SetLRealValueCore(Double value)
        {
            lRealValue = value;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual UInt64 GetLWordValueCore()
        {
            return lWordValue;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual void SetLWordValueCore(UInt64 value)
        {
            lWordValue = value;
        }

        protected virtual Single GetRealValueCore()
        {
            return realValue;
        }

        protected virtual void SetRealValueCore(Single value)
        {
            realValue = value;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual SByte GetSintValueCore()
        {
            return sintValue;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual void SetSintValueCore(SByte value)
        {
            sintValue = value;
        }

        protected virtual String GetStringValueCore()
        {
            return stringValue;
        }

        protected virtual void SetStringValueCore(String value)
        {
            stringValue = value;
        }

        protected virtual TimeSpan GetTimeValueCore()
        {
            return timeValue;
        }

        protected virtual void SetTimeValueCore(TimeSpan value)
        {
            timeValue = value;
        }

        /// <summary>
        /// The output lists days, hours, minutes, seconds and milliseconds in that order. For
        /// example, new TimeSpan(1, 2, 3, 4, 5) gives "T#1d2h3m4s5ms".
        /// </summary>
        protected virtual String GetIEC61131TimeValueCore()
        {
            String ret = "T#";

            // A zero span is written as "T#0s" because otherwise no component would be emitted.
            if (timeValue.TotalMilliseconds == 0)
                return ret + "0s";

            // Each component is emitted only when greater than zero; a negative span is written
            // with a leading sign, followed by its magnitude.
            TimeSpan span = timeValue.Duration();
            if (timeValue < TimeSpan.Zero)
                ret = ret + "-";
            // Zero components are skipped. For example, 90 minutes gives "T#1h30m", and minus 90
            // seconds gives "T#-1m30s".
            if (span.Days > 0)
                ret = ret + span.Days + "d";
            if (span.Hours > 0)
                ret = ret + span.Hours + "h";
            if (span.Minutes > 0)
                ret = ret + span.Minutes + "m";
            if (span.Seconds > 0)
                ret = ret + span.Seconds + "s";
            if (span.Milliseconds > 0)
                ret = ret + span.Milliseconds + "ms";

            return ret;
        }

        /// <summary>
        /// The prefix must be "t#" or "time#", in any case. The components d, h, m, s and ms are
        /// each optional but must appear in that order, and trailing whitespace is allowed. For
        /// example, "T#1h30m" parses to one hour and thirty minutes, and "T#500ms" matches through
        /// the msec group after the minute group backs off.
        /// </summary>
        protected virtual void SetIEC61131TimeValueCore(String value)
        {
            Match m = Regex.Match(value, @"^(t|time)\#((?<day>\d+)[Dd])?((?<hour>\d+)[Hh])?((?<minute>\d+)[Mm])?((?<second>\d+)[Ss])?((?<msec>\d+)[Mm][Ss])?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new FormatException("The format of the time is not valid.");

            // Components absent from the text count as zero, so a bare "T#" gives a zero span.
            Int32 d = 0, h = 0, mi = 0, s = 0, ms = 0;
            String buf;

            // Result on a group that did not take part in the match returns an empty string, which
            // is how absent components are detected.
            if ((buf = m.Result("${day}")) != String.Empty)
                d = Convert.ToInt32(buf);
            if ((buf = m.Result("${hour}")) != String.Empty)
                h = Convert.ToInt32(buf);
            if ((buf = m.Result("${minute}")) != String.Empty)
                mi = Convert.ToInt32(buf);
            if ((buf = m.Result("${second}")) != String.Empty)
                s = Convert.ToInt32(buf);
            if ((buf = m.Result("${msec}")) != String.Empty)
                ms = Convert.ToInt32(buf);
            // Components may exceed their usual range. For example, 90 minutes becomes one hour
            // thirty. A digit run too large for Int32 makes Convert.ToInt32 throw
            // OverflowException.
            timeValue = new TimeSpan(d, h, mi, s, ms);

            // The limit is UInt32.MaxValue milliseconds, just under 50 days. timeValue is already
            // stored when the exception is thrown.
            if (timeValue.TotalMilliseconds > UInt32.MaxValue)
                throw new OverflowException();
        }

        protected virtual DateTime GetTimeOfDayValueCore()
        {
            return timeOfDayValue;
        }

        protected virtual void SetTimeOfDayValueCore(DateTime value)
        {
            timeOfDayValue = value;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual UInt32 GetUDintValueCore()
        {
            return uDintValue;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual void SetUDintValueCore(UInt32 value)
        {
            uDintValue = value;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual UInt16 GetUIntValueCore()
        {
            return uIntValue;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual void SetUIntValueCore(UInt16 value)
        {
            uIntValue = value;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual UInt64 GetULintValueCore()
        {
            return uLintValue;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual void SetULintValueCore(UInt64 value)
        {
            uLintValue = value;
        }

        protected virtual Byte GetUSintValueCore()
        {
            return uSintValue;
        }

        protected virtual void SetUSintValueCore(Byte value)
        {
            uSintValue = value;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual UInt16 GetWordValueCore()
        {
            return wordValue;
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        protected virtual void SetWordValueCore(UInt16 value)
        {
            wordValue = value;
        }

        protected virtual String GetWStringValueCore()
        {
            return wStringValue;
        }

        protected virtual void SetWStringValueCore(String value)
        {
            wStringValue = value;
        }

        /// <summary>
        /// Unlike the AcfDataType properties, these accessors take no lock.
        /// </summary>
        public bool BoolValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetBoolValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetBoolValueCore(value); }
        }

        public byte ByteValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetByteValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetByteValueCore(value); }
        }

        public DateTime DateValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetDateValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetDateValueCore(value); }
        }

        /// <summary>
        /// Shares dateValue with DateValue, so a value set through either property is read back by
        /// both.
        /// </summary>
        public string IEC61131DateValue
        {
            get { return GetIEC61131DateValueCore(); }
            set { SetIEC61131DateValueCore(value); }
        }

        public int DintValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetDintValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetDintValueCore(value); }
        }

        public DateTime DTValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetDTValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetDTValueCore(value); }
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        public uint DWordValue
        {
            get { return GetDWordValueCore(); }
            set { SetDWordValueCore(value); }
        }

        public short IntValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetIntValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetIntValueCore(value); }
        }

        public long LintValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetLintValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetLintValueCore(value); }
        }

        public double LRealValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetLRealValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetLRealValueCore(value); }
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        public ulong LWordValue
        {
            get { return GetLWordValueCore(); }
            set { SetLWordValueCore(value); }
        }

        public float RealValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetRealValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetRealValueCore(value); }
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        public sbyte SintValue
        {
            get { return GetSintValueCore(); }
            set { SetSintValueCore(value); }
        }

        public string StringValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetStringValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetStringValueCore(value); }
        }

        public TimeSpan TimeValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetTimeValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetTimeValueCore(value); }
        }

        /// <summary>
        /// Shares timeValue with TimeValue, and its setter accepts only non-negative text, since
        /// the pattern has no sign.
        /// </summary>
        public string IEC61131TimeValue
        {
            get { return GetIEC61131TimeValueCore(); }
            set { SetIEC61131TimeValueCore(value); }
        }

        public DateTime TimeOfDayValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetTimeOfDayValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetTimeOfDayValueCore(value); }
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        public uint UDintValue
        {
            get { return GetUDintValueCore(); }
            set { SetUDintValueCore(value); }
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        public ushort UIntValue
        {
            get { return GetUIntValueCore(); }
            set { SetUIntValueCore(value); }
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        public ulong ULintValue
        {
            get { return GetULintValueCore(); }
            set { SetULintValueCore(value); }
        }

        public byte USintValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetUSintValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetUSintValueCore(value); }
        }

        [ExcludeFromCodeCoverage, CLSCompliant(false)]
        public ushort WordValue
        {
            get { return GetWordValueCore(); }
            set { SetWordValueCore(value); }
        }

        public string WStringValue
        {
            [ExcludeFromCodeCoverage]
            get { return GetWStringValueCore(); }
            [ExcludeFromCodeCoverage]
            set { SetWStringValueCore(value); }
        }

        /// <summary>
        /// Reads the typed field chosen by DataType.StandardDataType, so a value whose constructor
        /// cast failed prints that field's default.
        /// </summary>
        public override string ToString()
        {
            string str;

            switch (DataType.StandardDataType)
            {
                case AcfStandardDataType.Bit:
                case AcfStandardDataType.BitIndicator:
                    // bool.ToString gives "True" or "False".
                    str = boolValue.ToString();
                    break;
                case AcfStandardDataType.Byte:
                    str = byteValue.ToString();
                    break;
                case AcfStandardDataType.Word:
                    str = wordValue.ToString();
                    break;
                case AcfStandardDataType.DWord:
                    str = dWordValue.ToString();
                    break;
                case AcfStandardDataType.LWord:
                    str = lWordValue.ToString();
                    break;
                case AcfStandardDataType.String:
                    // A String or WString value that was never set is null and is written as an empty string.
                    str = stringValue ?? String.Empty;
                    break;
                case AcfStandardDataType.WString:
                    str = wStringValue ?? String.Empty;
                    break;
                case AcfStandardDataType.Date:
                    // Date and Time use their prefixed forms, while DT and TimeOfDay use
                    // DateTime.ToString with the current culture.
                    str = GetIEC61131DateValueCore();
                    break;
                case AcfStandardDataType.DT:
                    str = dtValue.ToString();
                    break;
                case AcfStandardDataType.TimeOfDay:
                    str = timeOfDayValue.ToString();
                    break;
                case AcfStandardDataType.Time:
                    str = GetIEC61131TimeValueCore();
                    break;
                case AcfStandardDataType.Real:
                    // "G6" rounds to six significant digits in the invariant culture. For example,
                    // 3f gives "3", which becomes "3.0"; 1.5f stays "1.5"; and 1234567f gives
                    // "1.23457E+06", which is left unchanged.
                    int size = 6; //float Single  : E-38 E+38
                    var s = realValue.ToString("G" + size, CultureInfo.InvariantCulture);
                    // ".0" is added only when the text has no decimal point, no exponent and is
                    // finite. The infinity check is needed because "Infinity" contains neither a
                    // point nor an 'e', and would otherwise become "Infinity.0". The NaN check is
                    // needed for the same reason.
                    if (!s.Contains(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator) && !s.Contains('e') && !s.Contains('E') &&
                        !float.IsInfinity(realValue) && !float.IsNaN(realValue))
                        str = String.Format("{0}{1}{2}", realValue.ToString("G" + size, CultureInfo.InvariantCulture),
                                            CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, "0");
                    else
                        str = realValue.ToString("G" + size, CultureInfo.InvariantCulture);
                    break;
                case AcfStandardDataType.LReal:
                    // Same rule as Real, but with 14 significant digits. For example, 2.0 gives
                    // "2.0", and 0.1 stays "0.1".
                    int size1 = 14; //double Double  : E-308 E+308
                    var s1 = lRealValue.ToString("G" + size1, CultureInfo.InvariantCulture);
                    if (!s1.Contains(CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator) && !s1.Contains('e') && !s1.Contains('E') &&
                        !double.IsInfinity(lRealValue) && !double.IsNaN(lRealValue))
                        str = String.Format("{0}{1}{2}", lRealValue.ToString("G" + size1, CultureInfo.InvariantCulture),
                                            CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator, "0");
                    else
                        str = lRealValue.ToString("G" + size1, CultureInfo.InvariantCulture);
                    break;
                case AcfStandardDataType.SInt:
                    str = sintValue.ToString();
                    break;
                case AcfStandardDataType.Int:
                    str = intValue.ToString();
                    break;
                case AcfStandardDataType.Dint:
                    str = dintValue.ToString();
                    break;
                case AcfStandardDataType.Lint:
                    str = lintValue.ToString();
                    break;
                case AcfStandardDataType.USInt:
                    str = uSintValue.ToString();
                    break;
                case AcfStandardDataType.UInt:
                    str = uIntValue.ToString();
                    break;
                case AcfStandardDataType.UDInt:
                    str = uDintValue.ToString();
                    break;
                case AcfStandardDataType.ULInt:
                    str = uLintValue.ToString();
                    break;

                case AcfStandardDataType.Unknown:
                default:
                    // Falls back to AcfValue.ToString on the object given to the constructor and
                    // logs a warning naming the type.
                    str = base.ToString();
                    AcfLog.Logger.Warn("The value for the StandardDataType " + DataType.Name + " is using default ToString() implementation.");
                    break;
            }

            return str;
        }

        /// <summary>
        /// Only Real and LReal honour format and formatProvider; every other type ignores them and
        /// uses ToString().
        /// </summary>
        public override string ToString(string format, IFormatProvider formatProvider)
        {
            switch (DataType.StandardDataType)
            {
                case AcfStandardDataType.Real:
                    return realValue.ToString(format, formatProvider);
                case AcfStandardDataType.LReal:
                    return lRealValue.ToString(format, formatProvider);
                default:
                    return ToString();
            }
        }
    }
}
