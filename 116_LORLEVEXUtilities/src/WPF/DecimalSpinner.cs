/*
 * Specializes the generic hex/decimal spinner for whole-number decimal values. Every coerced or
 * parsed value is truncated toward zero, and the bounds are clamped to the range spanned by long
 * and ulong. Text is shown and read either in base ten or as uppercase hexadecimal. In hexadecimal
 * mode, negative values are written and read at the narrowest signed width that holds Minimum, so
 * display and parsing depend on the same choice. Stepping snaps to multiples of Increment rather
 * than simply adding it.
 */
using System;
using System.Globalization;

namespace LORLEVEX.Utilities.WPF
{
	public class DecimalSpinner : HexDecSpinner<decimal>
	{
		#region Protected Overrides

		/// <summary>
		/// Truncates toward zero, so 3.7 becomes 3 and -3.7 becomes -3; when the base yields null
		/// the result is zero rather than an empty value.
		/// </summary>
		protected override decimal? Coerce_Value(object value, bool keypress, bool validate = true)
		{
			var result = base.Coerce_Value(value, keypress, validate);
			if (result.HasValue)
			{
				result = Math.Truncate(result.Value);
			}
			else
			{
				return decimal.Zero;
			}
			return result.Value;
		}

		protected override decimal CoerceMaximum(object value)
		{
			var result = (decimal?)base.CoerceMaximum(value);
			if (result.HasValue)
			{
				result = Math.Truncate(result.Value);
				// The upper bound cannot exceed ulong.MaxValue, the largest number the unsigned
				// hexadecimal parse in TryParseText can produce.
				result = Math.Min(result.Value, ulong.MaxValue);
			}
			else
			{
				return decimal.Zero;
			}
			return result.Value;
		}

		protected override decimal CoerceMinimum(object value)
		{
			var result = (decimal?)base.CoerceMinimum(value);
			if (result.HasValue)
			{
				result = Math.Truncate(result.Value);
				// The lower bound stops at long.MinValue, the widest signed width that
				// GetHexValueText and TryParseText handle.
				result = Math.Max(result.Value, long.MinValue);
			}
			else
			{
				return decimal.Zero;
			}
			return result.Value;
		}

		protected override char[] GetValidChars(bool isHexadecimal)
		{
			if (isHexadecimal)
			{
				// Only uppercase hex digits are listed.
				return "0123456789ABCDEF".ToCharArray();
			}
			return "0123456789".ToCharArray();
		}

		/// <summary>
		/// Nonnegative values are formatted as unsigned. Negative ones are narrowed to sbyte,
		/// short, int or long, taking the first type whose minimum is at or below the given
		/// minimum; for example, minimum -200 picks short. The value must itself fit that type, or
		/// the explicit decimal cast throws OverflowException. A null minimum fails every
		/// comparison and falls through to long.
		/// </summary>
		public static string GetHexValueText(decimal? value, decimal? minimum)
		{
			const sbyte sbyteMin = sbyte.MinValue;
			const short int16Min = short.MinValue;
			const int int32Min = int.MinValue;
			if (value >= 0)
			{
				return Math2.ToHexString((ulong)value.Value);
			}
			if (minimum >= sbyteMin)
			{
				return Math2.ToHexString((sbyte)value.Value);
			}
			if (minimum >= int16Min)
			{
				return Math2.ToHexString((Int16)value.Value);
			}
			if (minimum >= int32Min)
			{
				return Math2.ToHexString((Int32)value.Value);
			}

			return Math2.ToHexString((Int64)value.Value);
		}

		protected override string GetValueText(decimal? value)
		{
			if (IsHexadecimal)
			{
				if (value.HasValue)
				{
					string s = GetHexValueText(value, Minimum);
					if (LeadingZeroes > 0)
					{
						s = s.PadLeft((int)LeadingZeroes, '0');
					}
					return s;
				}
				return null;
			}
			if (value.HasValue)
			{
				string s;
				if (LeadingZeroes > 0)
				{
					// A custom format made of zeros pads the digits, so LeadingZeroes 3 turns 7
					// into 007.
					s = value.Value.ToString(new string('0', (int)LeadingZeroes), CultureInfo.CurrentCulture);
				}
				else
				{
					s = value.Value.ToString(CultureInfo.CurrentCulture);
				}
				// Zero and positive values gain a plus sign on request; negatives already carry
				// their minus.
				if (value >= decimal.Zero && AlwaysShowSign)
					s = "+" + s;
				return s;
			}
			return null;
		}

		protected override bool TryParseText(string text, out decimal? value)
		{
			value = decimal.Zero;
			decimal number = new decimal();
			if (IsHexadecimal)
			{
				UInt64 uNumber;
				if (!Math2.TryParseHex(text, out uNumber))
					return false;
				// An unsigned number above Maximum is read back as a negative at the width
				// GetHexValueText chose. With Minimum -128 and Maximum 127, the text FF parses to
				// 255, and the sbyte cast keeps the low byte in the default unchecked context,
				// giving -1.
				if ((decimal)uNumber > Maximum)
				{
					if (Minimum >= 0)
					{
						number = (decimal)uNumber;
					}
					else if (Minimum >= sbyte.MinValue)
					{
						number = (sbyte)uNumber;
					}
					else if (Minimum >= short.MinValue)
					{
						number = (Int16)uNumber;
					}
					else if (Minimum >= int.MinValue)
					{
						number = (Int32)uNumber;
					}
					else
					{
						number = (Int64)uNumber;
					}
				}
				else
				{
					number = (decimal)uNumber;
				}
			}
			else if (!decimal.TryParse(text, out number))
				return false;
			// Fractional base-ten input is truncated, the same way Coerce_Value treats it.
			value = Math.Truncate(number);
			return true;
		}

		/// <summary>
		/// Returns the next multiple of Increment strictly above the value. With Increment 5, 7
		/// gives 10 and 10 gives 15; -7 gives remainder -2, adjusted to 3, so the result is -5.
		/// Increment must be nonzero or the remainder throws. A null value starts at Minimum.
		/// </summary>
		protected override decimal IncrementValue(decimal? value)
		{
			if (value.HasValue)
			{
				decimal raw = ((decimal)value) + Increment;
				decimal remainder = raw % Increment;
				if (remainder < 0)
					remainder += Increment;
				return raw - remainder;
			}
			return Minimum;
		}

		protected override decimal InvertValue(decimal? value)
		{
			if (value.HasValue)
			{
				// The negated value is not checked against Minimum or Maximum here.
				return -value ?? Minimum;
			}
			return Minimum;
		}

		/// <summary>
		/// Returns the next multiple of Increment strictly below the value. With Increment 5, 7
		/// gives 5 and 10 gives 5; -7 gets its remainder adjusted to 3, giving -10.
		/// </summary>
		protected override decimal DecrementValue(decimal? value)
		{
			if (value.HasValue)
			{
				decimal remainder = ((decimal)value) % Increment;
				if (remainder < 0)
					remainder += Increment;
				if (remainder != decimal.Zero)
				{
					return ((decimal)value) - remainder;
				}
				return ((decimal)value) - Increment;
			}
			return Minimum;
		}

		#endregion
	}
}
