/*
 * Models an immutable timestamped value that carries a display string, a typed trend value and, in
 * the generic subclass, the raw value itself. DatumVariant stores one of several primitive types
 * in overlapping storage. The constructor chosen decides which view is meaningful, and
 * GetTrendValue reads the view the caller names. Changing or clearing the timestamp returns a new
 * instance through the abstract Clone, which Datum<TData> implements by copying its value, string
 * and variant. Equality and hashing look only at the runtime type and Value, never at the
 * timestamp, string or trend.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;


namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A documented, typed, and timestamped value.
    /// </summary>
    public abstract class Datum : IEquatable<Datum>
    {
        /// <summary>
        /// One tick after DateTime.MinValue, marked as UTC.
        /// </summary>
        public static readonly System.DateTime EpsilonDateTime = new System.DateTime(1, DateTimeKind.Utc);

        /// <summary>
        /// Timestamp in UTC provides necessary info to correlate across all TPX type data
        /// </summary>
        public DateTime UtcTimeStamp { get; private set; }
        /// <summary>
        /// Display text for the value, and the result of ToString. It may be null if the
        /// constructor was given null.
        /// </summary>
        public String String { get; private set; }
        public DatumVariant TrendValue { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value_string"></param>
        /// <param name="trendValue"></param>
        /// <param name="utcTimeStamp"></param>
        internal Datum(string value_string, DatumVariant trendValue, DateTime utcTimeStamp)
        {
            UtcTimeStamp = utcTimeStamp;
            String = value_string;
            TrendValue = trendValue;
        }

        /// <summary>
        /// Just change the time
        /// </summary>
        /// <param name="utcTimeStamp"></param>
        /// <returns>A NEW Datum with new TimeStamp</returns>
        public Datum ChangeTime(DateTime utcTimeStamp)
        {
            // The original instance is unchanged; the subclass's Clone builds the copy with the
            // new time.
            return Clone(utcTimeStamp);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public Datum ClearTimeStamp()
        {
            // DateTime.MinValue has Kind Unspecified, so a cleared timestamp differs from
            // EpsilonDateTime by one tick and by its Kind.
            return Clone(DateTime.MinValue);
        }

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override string ToString()
        {
            return this.String;
        }

        public override bool Equals(object obj)
        {
            // A non-Datum obj becomes null here, and the Datum<TData> override answers false for
            // null.
            return this.Equals(obj as Datum);
        }

        public abstract override int GetHashCode();

        public abstract bool Equals(Datum other);

        /// <summary>
        /// create a deep copy of this object
        /// </summary>
        /// <param name="utcTimeStamp"></param>
        internal abstract Datum Clone(DateTime utcTimeStamp);

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public object GetTrendValue(DatumVariantType type)
        {
            // The caller must name the type the datum was built with. Any other variant view
            // reinterprets the same bytes; for example, a datum built from 1.0 read as Int_64
            // yields the double's bit pattern, not 1.
            switch (type)
            {
                case DatumVariantType.StringOnly:
                    // StringOnly reads the display string and never touches the variant.
                    return this.String;
                case DatumVariantType.Double:
                    return this.TrendValue.Double;
                case DatumVariantType.Int_64:
                    return this.TrendValue.Int_64;
                case DatumVariantType.UInt_64:
                    return this.TrendValue.UInt_64;
                case DatumVariantType.DateTime:
                    return this.TrendValue.DateTime;
                case DatumVariantType.TimeSpan:
                    return this.TrendValue.TimeSpan;
                case DatumVariantType.Boolean:
                    return this.TrendValue.Boolean;
                case DatumVariantType.BitVector64:
                    return this.TrendValue.BitVector64;
                case DatumVariantType.None:
                // None and any value outside the enum both throw.
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }
    }

    /// <summary>
    /// All fields share offset 0, so they overlay one block of storage and writing one overwrites
    /// the others. Only the field set by the constructor holds a meaningful value.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct DatumVariant
    {
        [FieldOffset(0)]
        double m_double;
        [FieldOffset(0)]
        Int64 m_int_64;
        [FieldOffset(0)]
        UInt64 m_uint_64;
        [FieldOffset(0)]
        DateTime m_dateTime;
        [FieldOffset(0)]
        TimeSpan m_timeSpan;
        [FieldOffset(0)]
        bool m_boolean;
        [FieldOffset(0)]
        BitVector64 m_bitVector64;


        public double Double {
			[DebuggerStepThrough]
			get { return m_double; }
		}
        public Int64 Int_64 {
			[DebuggerStepThrough]
			get { return m_int_64; }
		}
        public UInt64 UInt_64 {
			[DebuggerStepThrough]
			get { return m_uint_64; }
		}
        public DateTime DateTime {
			[DebuggerStepThrough]
			get { return m_dateTime; }
		}
        public TimeSpan TimeSpan {
			[DebuggerStepThrough]
			get { return m_timeSpan; }
		}
        public bool Boolean {
			[DebuggerStepThrough]
			get { return m_boolean; }
		}
        public BitVector64 BitVector64 {
			[DebuggerStepThrough]
			get { return m_bitVector64; }
		}

        public DatumVariant(double value)
            : this()
        {
            m_double = value;
        }
        public DatumVariant(Int64 value)
            : this()
        {
            m_int_64 = value;
        }
        public DatumVariant(UInt64 value)
            : this()
        {
            m_uint_64 = value;
        }
        public DatumVariant(DateTime value)
            : this()
        {
            m_dateTime = value;
        }
        public DatumVariant(TimeSpan value)
            : this()
        {
            m_timeSpan = value;
        }
        public DatumVariant(bool value)
            : this()
        {
            m_boolean = value;
        }
        public DatumVariant(BitVector64 value)
            : this()
        {
            m_bitVector64 = value;
        }
    }

    /// <summary>
    /// A documented, typed, and timestamped value.
    /// </summary>
    public class Datum<TData> : Datum
    {
        /// <summary>
        /// Nearly raw datum value
        /// </summary>
        public TData Value { get; private set; }

        #region Constructor(8)
        /// <summary>
        /// Construct from the most complex form (used for copy constructors)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="value_string"></param>
        /// <param name="trendValue"></param>
        /// <param name="utcTimeStamp"></param>
        public Datum(TData value, string value_string, DatumVariant trendValue, DateTime utcTimeStamp)
            : base(value_string, trendValue, utcTimeStamp)
        {
            // Used by Clone: the variant is passed through unchanged, so the trend survives a time
            // change.
            this.Value = value;
        }


        /// <summary>
        /// Generic datum (no trend)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="value_String"></param>
        /// <param name="utcTimeStamp"></param>
        public Datum(TData value, string value_String, DateTime utcTimeStamp)
            : base(value_String, new DatumVariant(), utcTimeStamp)
        {
            // A default DatumVariant is all zero bytes, so every view reads zero: 0.0, 0, false,
            // DateTime.MinValue and TimeSpan.Zero.
            this.Value = value;
        }

        /// <summary>
        /// Double
        /// </summary>
        /// <param name="value"></param>
        /// <param name="value_String"></param>
        /// <param name="value_double"></param>
        /// <param name="utcTimeStamp"></param>
        public Datum(TData value, string value_String, double value_double, DateTime utcTimeStamp)
            : base(value_String, new DatumVariant(value_double), utcTimeStamp)
        {
            this.Value = value;
        }

        /// <summary>
        /// I64
        /// </summary>
        /// <param name="value"></param>
        /// <param name="value_String"></param>
        /// <param name="value_long"></param>
        /// <param name="utcTimeStamp"></param>
        public Datum(TData value, string value_String, Int64 value_long, DateTime utcTimeStamp)
            : base(value_String, new DatumVariant(value_long), utcTimeStamp)
        {
            // An int argument binds to this overload, because int to long is a better conversion
            // than int to double, and int does not convert implicitly to UInt64.
            this.Value = value;
        }

        /// <summary>
        /// UI64
        /// </summary>
        /// <param name="value"></param>
        /// <param name="value_String"></param>
        /// <param name="value_ulong"></param>
        /// <param name="utcTimeStamp"></param>
        public Datum(TData value, string value_String, UInt64 value_ulong, DateTime utcTimeStamp)
            : base(value_String, new DatumVariant(value_ulong), utcTimeStamp)
        {
            this.Value = value;
        }

        /// <summary>
        /// DateTimE
        /// </summary>
        /// <param name="value"></param>
        /// <param name="value_String"></param>
        /// <param name="value_dateTime"></param>
        /// <param name="utcTimeStamp"></param>
        public Datum(TData value, string value_String, DateTime value_dateTime, DateTime utcTimeStamp)
            : base(value_String, new DatumVariant(value_dateTime), utcTimeStamp)
        {
            this.Value = value;
        }

        /// <summary>
        /// Timespan
        /// </summary>
        /// <param name="value"></param>
        /// <param name="value_String"></param>
        /// <param name="value_timeSpan"></param>
        /// <param name="utcTimeStamp"></param>
        public Datum(TData value, string value_String, TimeSpan value_timeSpan, DateTime utcTimeStamp)
            : base(value_String, new DatumVariant(value_timeSpan), utcTimeStamp)
        {
            this.Value = value;
        }

        /// <summary>
        /// Boolean
        /// </summary>
        /// <param name="value"></param>
        /// <param name="value_String"></param>
        /// <param name="value_bool"></param>
        /// <param name="utcTimeStamp"></param>
        public Datum(TData value, string value_String, bool value_bool, DateTime utcTimeStamp)
            : base(value_String, new DatumVariant(value_bool), utcTimeStamp)
        {
            this.Value = value;
        }

        /// <summary>
        /// Bitvector64
        /// </summary>
        /// <param name="value"></param>
        /// <param name="value_String"></param>
        /// <param name="value_bitVector"></param>
        /// <param name="utcTimeStamp"></param>
        public Datum(TData value, string value_String, BitVector64 value_bitVector, DateTime utcTimeStamp)
            : base(value_String, new DatumVariant(value_bitVector), utcTimeStamp)
        {
            this.Value = value;
        }
        #endregion Constructors


        /// <summary>
        /// Just change the time
        /// </summary>
        /// <param name="utcTimeStamp"></param>
        /// <returns>A NEW Datum with new TimeStamp</returns>
        new public Datum<TData> ChangeTime(DateTime utcTimeStamp)
        {
            // The cast holds with the Clone shown below, which always builds a Datum<TData>.
            return (Datum<TData>)Clone(utcTimeStamp);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        new public Datum<TData> ClearTimeStamp()
        {
            return (Datum<TData>)Clone(DateTime.MinValue);
        }

        public override bool Equals(Datum other)
        {
            if (other.IsNull())
            {
                // A null other is never equal.
                return false;
            }
            else if (typeof(Datum<TData>) != other.GetType())
            {
                // The exact runtime type must match, so a Datum<int> and a Datum<long> both
                // holding 5 are not equal, and neither is a subclass of Datum<TData>.
                return false;
            }
            
            // object.Equals treats two null Values as equal. Two datums with the same Value but
            // different timestamps or strings compare equal.
            return object.Equals(this.Value, ((Datum<TData>)other).Value);
        }

      
        public override int GetHashCode()
        {
            // Matches Equals: a null Value hashes to 0. For value-type TData the null test is
            // always false.
            return Value == null ? 0 : Value.GetHashCode();
        }

        /// <summary>
        /// create a deep copy of this object
        /// </summary>
        /// <param name="utcTimeStamp"></param>
        internal override Datum Clone(DateTime utcTimeStamp)
        {
            // Value, String and TrendValue are passed as they are, so a reference-type Value is
            // shared by the original and the copy.
            return new Datum<TData>(Value, String, TrendValue, utcTimeStamp);
        }
    }
}
