/*
 * WPF value converter between numbers and text. Convert prints float, double and decimal values,
 * appending the current-culture separator and a 0 to whole numbers, and prints any other value
 * unchanged. ConvertBack parses text into the target type, falling back to zero, and rounds Single
 * values to seven significant digits through MathUtils. CCWMaskTextBox.ValidateValue calls it to
 * normalize Single and Double input.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ModuleProfileToolBase
{
    public class NumericValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Added Format conversion for Decimals
                string stvalue = string.Empty;
                // Only float, double and decimal get the formatting below; any other value is
                // returned as its plain string.
                if (value is float)
                {
                    float NaNTest = System.Convert.ToSingle(value);
                    // Infinities are returned as printed, with no decimal suffix.
                    if (float.IsInfinity(NaNTest))
                    {
                        return NaNTest.ToString();
                    }
                    stvalue = NaNTest.ToString();
                }
                else if (value is double)
                {
                    double NaNTest = System.Convert.ToDouble(value);
                    if (double.IsInfinity(NaNTest))
                    {
                        return NaNTest.ToString();
                    }
                    stvalue = NaNTest.ToString();
                }
                else if (value is decimal)
                {
                    stvalue = System.Convert.ToDecimal(value).ToString();
                }
                else
                {
                    return System.Convert.ToString(value);
                }

                // Whole values with no exponent get the culture's separator and a 0 appended so
                // they read as floating point. 5.0 prints as "5" and is shown as "5.0", and -5
                // becomes "-5.0".
                if (!string.IsNullOrEmpty(stvalue) && !stvalue.ToUpper().Contains("E") && stvalue.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) <= 0)
                {
                    stvalue = stvalue + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                    return stvalue;
                }
            }
            catch { }
            // Reached when a separator was already present, when the text is in exponent form, or
            // after an exception.
            return System.Convert.ToString(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Empty input is read as zero of the target type; an Object target gets int 0.
            if (string.IsNullOrEmpty(value.ToString()))
            {
                if (Type.GetTypeCode(targetType) == TypeCode.Object)
                {
                    return 0;
                }
                value = "0";
            }

            // Parsing ignores the culture parameter and uses the current culture. A failed parse
            // yields the zero that TryParse leaves in the out variable.
            TypeCode tc = Type.GetTypeCode(targetType);
            switch (tc)
            {
                case TypeCode.SByte:
                    sbyte sb = 0;
                    sbyte.TryParse(value.ToString(), out sb);
                    return sb;

                case TypeCode.Byte:
                    byte bt = 0;
                    Byte.TryParse(value.ToString(), out bt);
                    return bt;

                case TypeCode.Int16:
                    Int16 i16 = 0;
                    Int16.TryParse(value.ToString(), out i16);
                    return i16;

                case TypeCode.UInt16:
                    UInt16 u16 = 0;
                    UInt16.TryParse(value.ToString(), out u16);
                    return u16;

                case TypeCode.Int32:
                    Int32 i32 = 0;
                    Int32.TryParse(value.ToString(), out i32);
                    return i32;

                case TypeCode.UInt32:
                    UInt32 u32 = 0;
                    UInt32.TryParse(value.ToString(), out u32);
                    return u32;

                case TypeCode.Int64:
                    Int64 i64 = 0;
                    Int64.TryParse(value.ToString(), out i64);
                    return i64;

                case TypeCode.UInt64:
                    UInt64 u64 = 0;
                    UInt64.TryParse(value.ToString(), out u64);
                    return u64;

                case TypeCode.Single:
                    double tmp = 0.0;
                    // A parsed Single is rounded to 7 significant digits through MathUtils and
                    // returned as a float. A failed parse returns tmp, a double zero.
                    if (Double.TryParse(value.ToString(), out tmp))
                    {
                        return MathUtils.RoundToSingle(tmp);
                    }
                    else
                    {
                        return tmp;
                    }

                case TypeCode.Double:
                    double d = 0.0;
                    Double.TryParse(value.ToString(), out d);
                    return d;

                case TypeCode.Decimal:
                    decimal dl = 0;
                    decimal.TryParse(value.ToString(), out dl);
                    return dl;

                default:
                    // Other target types, such as string, get the input back unchanged.
                    return value;
            }
        }
    }
}
