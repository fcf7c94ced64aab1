using LORLEVEX.Utilities;
using System;
using System.Globalization;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// A class for holding the data used for DPI_REAL parameters
    /// </summary>
    public class DpiReal : DpiParameterData
    {
        /// <summary>
        /// The single float held as internal data in this class
        /// </summary>
        public float Value { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="DpiReal"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public DpiReal ( float value ) : base(DpiParameterType.Single, 4, true, false)
        {
            this.Value = value;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DpiReal"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="isInternal">if set to <c>true</c> [is internal].</param>
        public DpiReal ( float value, bool isInternal ) : base(DpiParameterType.Single, 4, isInternal, false)
        {
            this.Value = value;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DpiReal"/> class.
        /// </summary>
        /// <param name="data">The array of data.</param>
        /// <param name="startIndex">The index of the first byte to use.</param>
        /// <exception cref="System.ArgumentException">data must have enough bytes to contain a real</exception>
        public DpiReal(byte[] data, int startIndex) : this(BitConverter.ToSingle(data, startIndex)) { }

        /// <summary>
        /// Converts this instance from an internal value to a scaled value.
        /// </summary>
        /// <param name="baseScale">The base (divisor) scale.</param>
        /// <param name="multScale">The multiplicative scale.</param>
        /// <param name="divScale">The divisor scale.</param>
        /// <param name="offsetScale">The offset scale.</param>
        /// <param name="decimalPlaces">Optional: The decimal places.</param>
        /// <returns>
        /// A scaled data value.
        /// </returns>
        /// <exception cref="InvalidOperationException">If this instance is not internal.</exception>
        public override DpiParameterData ScaleValue(ushort baseScale, ushort multScale, ushort divScale, short offsetScale, byte decimalPlaces)
        {
            if (!this.IsInternal)
            {
                throw new InvalidOperationException("Cannot scale a value that is already scaled");
            }
            // scaled = (raw + offset) x (base x mult / div)
            return new DpiReal((this.Value + offsetScale) * baseScale * multScale / divScale, false);
        }

        /// <summary>
        /// Scales the value.
        /// </summary>
        /// <param name="baseScale">The base (divisor) scale.</param>
        /// <param name="multScale">The multiplicative scale.</param>
        /// <param name="divScale">The divisor scale.</param>
        /// <param name="offsetScale">The offset scale.</param>
        /// <param name="decimalPlaces">Optional: The decimal places.</param>
        /// <param name="maxDecimals">is the max number of decimal places to round to (or 0 for any number).</param>
        /// <returns>
        /// A scaled data value.
        /// </returns>
        public DpiParameterData ScaleValue ( ushort baseScale, ushort multScale, ushort divScale, short offsetScale, byte decimalPlaces, byte maxDecimals )
        {
            if (!this.IsInternal)
            {
                throw new InvalidOperationException("Cannot scale a value that is already scaled");
            }
            // scaled = (raw + offset) x (base x mult / div)
            float scaledInternal = ( this.Value + offsetScale ) * baseScale * multScale / divScale;
            // A decimalPlaces of 0 is rounded as 1 place, and a maxDecimals of 0 means "any",
            // capped at 17 digits.
            if (decimalPlaces == 0)
                decimalPlaces = 1;
            if (maxDecimals == 0)
                maxDecimals = 17;
            // The result is marked scaled (not internal), so scaling it again throws.
            return new DpiReal((float)DpiExtensions.DpiRound(scaledInternal, (ushort)decimalPlaces, (ushort)maxDecimals), false);
        }

        /// <summary>
        /// Converts this instance from a scaled value to an internal value.
        /// </summary>
        /// <param name="baseScale">The base (divisor) scale.</param>
        /// <param name="multScale">The multiplicative scale.</param>
        /// <param name="divScale">The divisor scale.</param>
        /// <param name="offsetScale">The offset scale.</param>
        /// <param name="decimalPlaces">Optional: The decimal places.</param>
        /// <param name="unscaledValue">The unscaled value.</param>
        /// <returns>
        /// Result.
        /// </returns>
        /// <exception cref="InvalidOperationException">If this instance is not scaled.</exception>
        public override Result TryUnscaleValue(ushort baseScale, ushort multScale, ushort divScale, short offsetScale, byte decimalPlaces, out DpiParameterData unscaledValue)
        {
            if (this.IsInternal)
            {
                throw new InvalidOperationException("Cannot unscale a value that is already internal");
            }
            //unscaled = (scaled / (base x mult / div)) - offset
            float unscaledInternal = this.Value * divScale / multScale / baseScale - offsetScale;
            unscaledValue = new DpiReal(unscaledInternal, true);

            return Result.GetSuccessResult();
        }

        /// <summary>
        /// Gets the bytes that need to be written to get this Dpi parameter to this value.
        /// </summary>
        /// <returns>An array containing the bytes.</returns>
        public override byte[] GetBytesToWrite()
        {
            // Writes 4 bytes in machine byte order, matching the byte-array constructor.
            return BitConverter.GetBytes(this.Value);
        }

        /// <summary>
        /// Gets an unsigned integer that represents the data in this class.
        /// Does not check type.  The purpose is to be able to display DPI values in HEX format from the UI.
        /// </summary>
        /// <returns>Returns the bits of this instance as a UInt32.</returns>
        public override uint GetUIntToWrite()
        {
            return Math2.ToUInt32PreserveBits(this.Value);
        }

        /// <summary>
        /// Gets the value of this instance as a double.
        /// </summary>
        /// <returns> Returns the value as a double. </returns>
        public override double GetValueAsDouble()
        {
            return (double)this.Value;
        }

        /// <summary>
        /// Serves as the default hash function. 
        /// </summary>
        /// <returns> A 32-bit signed integer that is the hash code for this instance. </returns>
        public override int GetHashCode()
        {
            return this.Value.GetHashCode();
        }

        /// <summary>
        /// String representation of this instance that is good for debugging
        /// </summary>
        /// <value>The string that can be used for debugging.</value>
        public override string DebuggerDisplayString
        {
            get { return this.ToString(); }
        }

        /// <summary>
        /// Gets the geometric scaler.
        /// </summary>
        /// <returns>The value cast to a ushort</returns>
        protected override ushort GetGeometricScaler()
        {
            // The cast truncates toward zero, so 0.7 becomes 0. Zero is then replaced by 1, so
            // this never returns 0.
            ushort geom = (ushort)this.Value;
            if (geom == 0)
                geom = 1;
            return geom;
        }

        /// <summary>
        /// Gets the arithmatic scaler.
        /// </summary>
        /// <returns>The value cast to a short</returns>
        protected override short GetArithmaticScaler()
        {
            return (short)this.Value;
        }

        #region IDataSource Members
        /// <summary>
        /// The type of data this source provides
        /// </summary>
        public override LORLEVEX.Utilities.DatumVariantType DataUsage
        {
            get { return LORLEVEX.Utilities.DatumVariantType.Double; }
        }
        /// <summary>
        /// Creates a DatumVariant that will hold this data.
        /// </summary>
        /// <value>The data.</value>
        public override DatumVariant TrendData
        {
            get { return new DatumVariant((double)this.Value); }
        }
        #endregion

        #region IComparable members
        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="other">An instance to compare to.</param>
        /// <returns>A number that indicates the comparison.</returns>
        protected override int Compare(DpiParameterData other)
        {
            // Numeric kinds are compared as doubles. Invalid is compared against zero. Any other
            // kind falls to the default cast, which throws if other is not a DpiReal.
            switch (other.ParameterType)
            {
                case DpiParameterType.Invalid:
                    return Value.CompareTo(0);
                case DpiParameterType.Bool_8:
                case DpiParameterType.Bool_16:
                case DpiParameterType.Bool_32:
                case DpiParameterType.Byte:
                case DpiParameterType.Int16:
                case DpiParameterType.Int32:
                    return ((double)this.Value).CompareTo(other.GetValueAsDouble());
                case DpiParameterType.Char:
                    // The char value widens to float, so the comparison is by code point.
                    return Value.CompareTo(((DpiChar)other).Value);
                case DpiParameterType.Single:
                default:
                    return this.Value.CompareTo(((DpiReal)other).Value);
            }
        }
        #endregion

        #region IFormattable, IParsable Members
        /// <summary>
        /// Returns the value of this instance as a string.
        /// </summary>
        /// <returns>What the value of this instance is.</returns>
        public override string ToString()
        {
            return this.ToString(string.Empty, CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// Returns the String representation of this object using the given Format and Culture.
        /// </summary>
        /// <param name="format">The numeric format string (can be null).</param>
        /// <param name="formatProvider">A Culture.</param>
        /// <returns>What the value of this instance is as a string.</returns>
        public override string ToString(string format, IFormatProvider formatProvider)
        {
            return this.Value.ToString(format, formatProvider);
        }
        /// <summary>
        /// Creates an instance of a DpiParameterData from this string
        /// </summary>
        /// <param name="value">The string containing the value for the parameter.</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <param name="result">Set to a zero value if parsing fails, otherwise set to the parsed parameter data instance.</param>
        /// <returns>A success result if the method was able to parse the data, otherwise a failure result</returns>
        public override Result TryCreateFromString ( string value, IFormatProvider formatProvider, out DpiParameterData result )
        {
            // The out value is set first, so callers get an internal zero when parsing fails.
            result = new DpiReal( 0, true );
            float floatValue;
            // Allow scientific notation.
            if (!float.TryParse(value, NumberStyles.Number, formatProvider, out floatValue) &&
                !float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
            {
                return new Result(
                    "DPI.BasicParameters.DpiReal.TryCreateFromString - unable to parse string as a 32-bit float", 
                    Model.DPI.Properties.Resources.UnableToParse,
                    string.Format(CultureInfo.CurrentCulture, Model.DPI.Properties.Resources.NotValidNumber, value));
            }
            // The parsed value keeps this instance's internal or scaled state.
            result = new DpiReal(floatValue, IsInternal);
            return Result.GetSuccessResult();
        }
        /// <summary>
        /// Gets the Minimum SDK value for this data type
        /// </summary>
        public override DpiParameterData GetMinimumForDataType ( )
        {
            // The minimum and maximum keep this instance's internal or scaled state, so they
            // compare like with like.
            return new DpiReal(float.MinValue, IsInternal);
        }
        /// <summary>
        /// Gets the Maximum SDK value for this data type
        /// </summary>
        public override DpiParameterData GetMaximumForDataType ( )
        {
            return new DpiReal(float.MaxValue, IsInternal);
        }
        #endregion
    }
}
