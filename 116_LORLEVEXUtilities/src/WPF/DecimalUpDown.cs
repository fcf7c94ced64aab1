/*
 * Provides a whole-number decimal spinner on top of HexDecUpDown: each coerced, parsed or bounded
 * value is truncated toward zero, and the bounds are clamped into the span from long.MinValue to
 * ulong.MaxValue. In hexadecimal mode, Minimum picks the signed width used both to print negative
 * values and to read back hex input that exceeds Maximum. GetHexValueText and TryParseText
 * therefore share the same width thresholds and need to be kept alike.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.Utilities.WPF
{
    [Obsolete, Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class DecimalUpDown : HexDecUpDown<decimal>
    {
        protected override decimal Coerce_Value(object value, bool keypress, bool validate = true)
        {
            // The base result is truncated toward zero, so 3.9 becomes 3 and -3.9 becomes -3.
            decimal? retVal = base.Coerce_Value(value, keypress, validate);
            if (retVal != null)
                retVal = Math.Truncate(retVal.Value);
            else
                return default(decimal);

            return retVal.Value;
        }

        protected override decimal CoerceMaximum(object value)
        {
            decimal? retVal = base.CoerceMaximum(value);
            if (retVal != null)
            {
                retVal = Math.Truncate(retVal.Value);
                // Caps the maximum at ulong.MaxValue, the largest number the hex path can read
                // back through UInt64.
                retVal = Math.Min(retVal.Value, ulong.MaxValue);
            }
            else return default(decimal);
            return retVal.Value;
        }

        protected override decimal CoerceMinimum(object value)
        {
            decimal? retVal = base.CoerceMinimum(value);
            if (retVal != null)
            {
                retVal = Math.Truncate(retVal.Value);
                // Floors the minimum at long.MinValue, so the widest signed cast in hex mode,
                // Int64, can hold it.
                retVal = Math.Max(retVal.Value, long.MinValue);
            }
            else return default(decimal);
            return retVal.Value;
        }

        protected override char[] GetValidChars(bool isHexadecimal)
        {
            return isHexadecimal ? "0123456789ABCDEF".ToCharArray() : "0123456789".ToCharArray();
        }

        /// <summary>
        /// For negative values, the smallest signed type whose lower bound Minimum still reaches
        /// sets the width. For example, Minimum -100 converts through SByte, while Minimum -1000
        /// converts through Int16.
        /// </summary>
        public static string GetHexValueText(decimal? value, decimal? minimum)
        {
            const Int64 int8 = -127 - 1;
            const Int64 int16 = -32767 - 1;
            const Int64 int32 = -2147483647 - 1;

            // Non-negative values ignore Minimum and print as unsigned 64-bit.
            if (value >= 0) return Math2.ToHexString((UInt64)(value ?? 0m));
            else if (minimum >= int8) return Math2.ToHexString((SByte)value.Value);
            else if (minimum >= int16) return Math2.ToHexString((Int16)value.Value);
            else if (minimum >= int32) return Math2.ToHexString((Int32)value.Value);
            else return Math2.ToHexString((Int64)value.Value);
        }

        protected override string GetValueText(decimal? value)
        {
            if (IsHexadecimal)
                return value != null ? GetHexValueText(value, Minimum) : null;
            return value != null ? value.ToString() : null;
        }

        protected override bool TryParseText(string text, out decimal? value)
        {
            value = default(decimal);
            decimal __value = default(decimal);
            if (IsHexadecimal)
            {
                UInt64 uvalue;
                if (!Math2.TryParseHex(text, out uvalue)) return false;

                // Hex text above Maximum is read as a signed pattern of the width Minimum selects.
                // With Minimum -200 the width is Int16, so FFFF reads back as -1, while Minimum at
                // or above 0 keeps it unsigned.
                if ((decimal)uvalue > Maximum)
                {
                    const long int8 = -127 - 1;
                    const long int16 = -32767 - 1;
                    const long int32 = -2147483647 - 1;

                    if (Minimum >= 0)
                    {
                        __value = (decimal)uvalue;
                    }
                    else if (Minimum >= int8) __value = (decimal)(SByte)uvalue;
                    else if (Minimum >= int16) __value = (decimal)(Int16)uvalue;
                    else if (Minimum >= int32) __value = (decimal)(Int32)uvalue;
                    else __value = (decimal)(Int64)uvalue;
                }
                else __value = (decimal)uvalue;
            }
            else if (!decimal.TryParse(text, out __value)) return false;

            // Both hex and decimal results are truncated, so typing 2.7 yields 2.
            value = Math.Truncate(__value);
            return true;
        }

        protected override decimal IncrementValue(decimal? value)
        {
            // A null value jumps to Minimum instead of stepping; no bounds are applied here.
            return value != null ? value.Value + Increment : Minimum;
        }

        protected override decimal InvertValue(decimal? value)
        {
            // Negating a null value also falls back to Minimum.
            return value != null ? -value.Value : Minimum;
        }

        protected override decimal DecrementValue(decimal? value)
        {
            return value != null ? value.Value - Increment : Minimum;
        }
    }
}
