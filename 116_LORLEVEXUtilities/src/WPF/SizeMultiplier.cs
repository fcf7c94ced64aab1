/*
 * Scales a bound numeric value by the factor given in the converter parameter, and divides by that
 * factor on the way back. The parameter is read with the invariant culture, so "1.5" works under
 * any UI culture. Each listed type is multiplied or divided as double and cast back to its own
 * type. Decimal is the exception: the factor is converted to decimal first.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Each ValueConversion pair keeps the source type, matching the casts made in Convert and
    /// ConvertBack.
    /// </summary>
    [ValueConversion(typeof(double), typeof(double)), ValueConversion(typeof(byte), typeof(byte)), ValueConversion(typeof(sbyte), typeof(sbyte))
        , ValueConversion(typeof(ushort), typeof(ushort)), ValueConversion(typeof(short), typeof(short))
        , ValueConversion(typeof(uint), typeof(uint)), ValueConversion(typeof(int), typeof(int))
        , ValueConversion(typeof(ulong), typeof(ulong)), ValueConversion(typeof(long), typeof(long))
        , ValueConversion(typeof(float), typeof(float)), ValueConversion(typeof(decimal), typeof(decimal))]
    public class SizeMultiplier : IValueConverter
    {
        /// <summary>
        /// The cast truncates integer results toward zero: a byte 7 with parameter 1.5 gives 10.5,
        /// which is returned as 10.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double muliplier = System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);

            if (value is double)
                return ((double)value) * muliplier;
            else if (value is byte)
                return (byte)(((byte)value) * muliplier);
            else if (value is sbyte)
                return (sbyte)(((sbyte)value) * muliplier);
            else if (value is ushort)
                return (ushort)(((ushort)value) * muliplier);
            else if (value is short)
                return (short)(((short)value) * muliplier);
            else if (value is uint)
                return (uint)(((uint)value) * muliplier);
            else if (value is int)
                return (int)(((int)value) * muliplier);
            else if(value is ulong)
                return (ulong)(((ulong)value) * muliplier);
            else if (value is long)
                return (long)(((long)value) * muliplier);
            else if (value is float)
                return (float)(((float)value) * muliplier);
            else if (value is decimal)
                return ((decimal)value) * (decimal)muliplier;

            return 1;
        }

        /// <summary>
        /// Because of the same truncation, a round trip need not restore the source value: 10
        /// divided by 1.5 is 6.67, returned as 6 rather than 7.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double muliplier = System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);

            if (value is double)
                return ((double)value) / muliplier;
            else if (value is byte)
                return (byte)(((byte)value) / muliplier);
            else if (value is sbyte)
                return (sbyte)(((sbyte)value) / muliplier);
            else if (value is ushort)
                return (ushort)(((ushort)value) / muliplier);
            else if (value is short)
                return (short)(((short)value) / muliplier);
            else if (value is uint)
                return (uint)(((uint)value) / muliplier);
            else if (value is int)
                return (int)(((int)value) / muliplier);
            else if (value is ulong)
                return (ulong)(((ulong)value) / muliplier);
            else if (value is long)
                return (long)(((long)value) / muliplier);
            else if (value is float)
                return (float)(((float)value) / muliplier);
            else if (value is decimal)
                return ((decimal)value) / (decimal)muliplier;

            return 1;
        }
    }
}
