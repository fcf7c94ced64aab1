/*
 * Holds a DSI parameter value after scaling, as a double plus the number of decimal places to
 * display. DsiInternalValue.ScaleValue creates it with the divisor, from which the decimal places
 * are derived. TryUnscaleValue runs the scaling backwards to a DsiInternalValue.
 * TryCreateFromString parses text into a new value that keeps this instance's data type and
 * decimal places.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Diagnostics;
using System.Globalization;
 using LORLEVEX.Model.DSI.Properties;


namespace LORLEVEX.Model.DSI.Parameters
{
    [Serializable]
    public class DsiScaledValue : BaseMultiTypeValue<DsiScaledValue>
	{
        private double m_value = 0;
        /// <summary>
        /// Digits after the point used by ToString, and the rounding precision used when parsing.
        /// </summary>
        private ushort m_decimalPlaces = 0;

        public double Value { [DebuggerStepThrough] get { return m_value; } }
        public long Int64Value { [DebuggerStepThrough] get { return (long)m_value; } }
        public bool FloatingPointValue { [DebuggerStepThrough] get { return m_decimalPlaces > 0; } }

        /// <summary>
        /// Leaves m_decimalPlaces at 0; TryCreateFromString sets it afterwards through an object
        /// initializer.
        /// </summary>
        private DsiScaledValue(double value, DsiParameterType dataType)
            : base((uint)dataType)
        {
            m_value = value;
        }

        public DsiScaledValue(double value, DsiParameterType dataType, ushort divScale)
            : base((uint)dataType)
        {
            // Decimal places come from the base-10 log of the divisor, truncated: 100 gives 2, 1
            // gives 0 and 50 gives 1.
            m_decimalPlaces = (ushort)Math.Log10(divScale);
            m_value = value;
        }

        public Result TryUnscaleValue(ushort baseScale, ushort multScale, ushort divScale, short offsetScale, out DsiInternalValue unscaledValue)
        {
            unscaledValue = null;
            // Undoes the division first and rounds to a whole number, so 12.34 with divisor 100
            // becomes 1234. The range test before the int cast keeps an oversized double from
            // being converted.
            double setIntermediate = Math.Round(m_value * divScale);
            if (setIntermediate < int.MinValue || setIntermediate > int.MaxValue)
            {
                unscaledValue = new DsiInternalValue(0, DataType);
                return new Result(
                    "initial unscaling has value out of int-data type range",
                    string.Empty,
                    string.Format(CultureInfo.CurrentCulture, Resources.OutOfRange_Message2, m_value));
            }
            int intermediateValue = (int)setIntermediate;
            // Integer division truncates toward zero, and then the offset is subtracted. For
            // example, 1234 with base 2, multiplier 1 and offset 10 gives 617 - 10 = 607.
            intermediateValue = intermediateValue / (baseScale * multScale);
            intermediateValue = intermediateValue - offsetScale;
            // The out value is assigned before the range check, so callers receive the
            // out-of-range number together with the failure result. At the earlier int-range
            // failure, they receive 0 instead.
            unscaledValue = new DsiInternalValue(intermediateValue, DataType);
            if (DataType == DsiParameterType.SignedShort)
            {
                if (intermediateValue < short.MinValue || intermediateValue > short.MaxValue)
                {
                    return new Result(
                        "unscaling has value out of data type range",
                        string.Empty,
                        string.Format(CultureInfo.CurrentCulture, Resources.OutOfRange_Message2, m_value));
                }
            }
            else
            {
                if (intermediateValue < ushort.MinValue || intermediateValue > ushort.MaxValue)
                {
                    return new Result(
                        "unscaling has value out of data type range",
                        string.Empty,
                        string.Format(CultureInfo.CurrentCulture, Resources.OutOfRange_Message2, m_value));
                }
            }
            return Result.GetSuccessResult();
        }

        public DsiParameterType DataType { [DebuggerStepThrough] get { return (DsiParameterType)CurrentBaseType; } }

        protected override bool Equal(DsiScaledValue other)
        {
            return m_value.Equals(other.m_value);
        }

        protected override int Compare(DsiScaledValue other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public override string ToString(string format, IFormatProvider formatProvider)
        {
            return m_value.ToString(format, formatProvider);
        }

        public override int GetHashCode()
        {
            return m_value.GetHashCode();
        }

        public override string ToString()
        {
            // Formats with the stored decimal places, so a value built with divisor 100 shows 3.5
            // as 3.50.
            return m_value.ToString("f" + m_decimalPlaces.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture);
        }

        public override Result TryCreateFromString(string value, out DsiScaledValue result)
        {
            return TryCreateFromString(value, null, out result);
        }

        public override Result TryCreateFromString(string value, IFormatProvider formatProvider, out DsiScaledValue result)
        {
            result = null;
            decimal tempValue;
            if (!decimal.TryParse(value, NumberStyles.Number, formatProvider, out tempValue))
            {
                return CommonStrings.NotANumberError(value);
            }
            // Rounds the input to the same precision as this value, so "1.236" with two places is
            // stored as 1.24.
            tempValue = Math.Round(tempValue, m_decimalPlaces);
            result = new DsiScaledValue((double)tempValue, DataType)
            {
                m_decimalPlaces = m_decimalPlaces
            };
            return Result.GetSuccessResult();
        }
    }
}
