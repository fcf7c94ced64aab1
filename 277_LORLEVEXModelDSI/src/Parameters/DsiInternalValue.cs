/*
 * Holds a DSI parameter's raw 16-bit word, widened into an int and tagged with its
 * DsiParameterType through the base class. The public constructor sign-extends the word only for
 * SignedShort. ScaleValue turns the stored number into a DsiScaledValue. TryCreateFromString
 * parses text and range-checks it against the type of the instance it is called on. Equality,
 * ordering and hashing use the widened int, so a SignedShort -1 and an UnsignedShort 65535 differ.
 */
using System;
using LORLEVEX.Utilities;
using System.Globalization;
using LORLEVEX.Model.Core;
using System.Diagnostics;
using LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI.Parameters
{
    [Serializable]
    public sealed class DsiInternalValue : BaseMultiTypeValue<DsiInternalValue>
    {
        private int m_value = 0;

        public int Value { [DebuggerStepThrough] get { return m_value; } }

        public DsiInternalValue(ushort data, DsiParameterType dataType)
            : base((uint)dataType)
        {
            // For SignedShort the raw word 0xFFFF becomes -1, while the four other accepted types
            // keep 65535; any other type throws.
            if (dataType == DsiParameterType.SignedShort)
            {
                m_value = (short)data;
            }
            else if (dataType == DsiParameterType.BitEnum
                || dataType == DsiParameterType.Boolean
                || dataType == DsiParameterType.UnsignedShort
                || dataType == DsiParameterType.ValueEnum)
            {
                m_value = data;
            }
            else
            {
                throw new ArgumentOutOfRangeException("dataType");
            }
        }

        /// <summary>
        /// Takes an already-decoded int without a range check. TryCreateFromString checks before
        /// calling it, and TryUnscaleValue reports an out-of-range value after building it.
        /// </summary>
        internal DsiInternalValue(int value, DsiParameterType dataType)
            : base((uint)dataType)
        {
            m_value = value;
        }

        /// <summary>
        /// Multiplies (value + offset) by base and multiplier in integer arithmetic, then divides
        /// as a double. For example, 250 with offset 0, base 1, multiplier 1 and divisor 10 gives
        /// 25.0. The divisor is passed on so the scaled value can derive its decimal places.
        /// </summary>
        public DsiScaledValue ScaleValue(ushort baseScale, ushort multScale, ushort divScale, short offsetScale)
        {
            if (DataType == DsiParameterType.SignedShort)
            {
                short shortValue = (short)m_value;
                double dispValue = (double)((shortValue + offsetScale) * baseScale * multScale) / divScale;
                return new DsiScaledValue(dispValue, DataType, divScale);
            }
            else
            {
                ushort ushortValue = (ushort)m_value;
                double dispValue = (double)((ushortValue + offsetScale) * baseScale * multScale) / divScale;
                return new DsiScaledValue(dispValue, DataType, divScale);
            }
        }

        public DsiParameterType DataType { [DebuggerStepThrough] get { return (DsiParameterType)CurrentBaseType; } }

        protected override bool Equal(DsiInternalValue other)
        {
            return m_value.Equals(other.m_value);
        }

        protected override int Compare(DsiInternalValue other)
        {
            return m_value.CompareTo(other.m_value);
        }

        public override string ToString(string format, IFormatProvider formatProvider)
        {
            // Formats through the 16-bit type, so hex formats show the register word: -1 with "X4"
            // gives FFFF rather than the eight-digit int form.
            if (DataType == DsiParameterType.SignedShort)
            {
                return ((short)m_value).ToString(format, formatProvider);
            }
            else
            {
                return ((ushort)m_value).ToString(format, formatProvider);
            }
        }

        public override int GetHashCode()
        {
            return m_value;
        }

        public override string ToString()
        {
            return m_value.ToString(CultureInfo.CurrentCulture);
        }

        public override Result TryCreateFromString(string value, out DsiInternalValue result)
        {
            return TryCreateFromString(value, null, out result);
        }

        /// <summary>
        /// Parses an integer in the given culture, or the current one when null, then checks it
        /// against this instance's 16-bit range. "70000" fails for every type, and "-1" fails
        /// unless the type is SignedShort. The result stays null on any failure.
        /// </summary>
        public override Result TryCreateFromString(string value, IFormatProvider formatProvider, out DsiInternalValue result)
        {
            result = null;
            int tempValue;
            if (!int.TryParse(value, NumberStyles.Integer, formatProvider, out tempValue))
            {
                return CommonStrings.NotANumberError(value);
            }

            if (DataType == DsiParameterType.SignedShort)
            {
                if (tempValue < short.MinValue || tempValue > short.MaxValue)
                {
                    return CommonStrings.OutOfRangeError(value, short.MinValue.ToString(CultureInfo.CurrentCulture), short.MaxValue.ToString(CultureInfo.CurrentCulture));
                }
            }
            else if (tempValue < ushort.MinValue || tempValue > ushort.MaxValue)
            {
                return CommonStrings.OutOfRangeError(value, ushort.MinValue.ToString(CultureInfo.CurrentCulture), ushort.MaxValue.ToString(CultureInfo.CurrentCulture));
            }

            result = new DsiInternalValue(tempValue, DataType);
            return Result.GetSuccessResult();
        }
    }
}
