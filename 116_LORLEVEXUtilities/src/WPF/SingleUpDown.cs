/*
 * Float version of the hex/decimal up/down control. It formats and parses values either as decimal
 * text in the current culture or as hex digits from Math2's bit-preserving conversion, and it
 * steps values by Increment. A null value formats as empty text and steps or inverts to 0.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace LORLEVEX.Utilities.WPF
{
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Obsolete]
    public class SingleUpDown : HexDecUpDown<float>
    {

        protected override string GetValueText(float? value)
		{
			if(value.HasValue)
			{
				float val = value.Value;

                if (IsHexadecimal)
                {
                    uint uival = Math2.ToUInt32PreserveBits(val);
                    // PadLeft widens a short result to eight digits, so a three-digit hex string
                    // gains five leading zeros.
                    return Math2.ToHexString(uival).PadLeft(8, '0');
                }
				return val.ToString("G", CultureInfo.CurrentCulture);
			}
			return string.Empty;
		}

		protected override bool TryParseText(string text, out float? value)
		{
			// A failed parse leaves value at 0, not null.
			value = 0f;
			float? val = 0f;

			if(IsHexadecimal)
			{
				uint outHex;
				if(Math2.TryParseHex(text, out outHex) == false)
				{
					return false;
				}
				val = Math2.ToSinglePreserveBits(outHex);
			}
			else
			{
                // A trailing E, as while typing 1.5E, gets a 0 appended, so the partial exponent
                // parses as 1.5E0, which is 1.5.
                if (text.EndsWith("E", StringComparison.OrdinalIgnoreCase))
                {
                    text += "0";
                }
                if (text.IsNullOrEmpty())
                {
                    return false;
                }
                float outDec;
                if (float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out outDec) == false)
                {
                    return false;
                }
                val = outDec;
			}

			value = val;
			return true;
		}

		protected override float IncrementValue(float? value)
		{
            if (value.HasValue)
            {
                return value.Value + Increment;
            }
			return 0.0f;
		}

        protected override float InvertValue(float? value)
        {
            if (value.HasValue)
            {
                return -value.Value;
            }
            return 0.0f;
        }

        protected override float DecrementValue(float? value)
        {
            if (value.HasValue)
            {
                return value.Value - Increment;
            }
            return 0.0f;
        }

        /// <summary>
        /// Decimal mode allows digits, E for the exponent and the culture's decimal separator, so a
        /// minus sign is not in the list. Hex mode allows digits and the upper-case letters A to F
        /// only.
        /// </summary>
        protected override char[] GetValidChars(bool isHexadecimal)
        {
            if (isHexadecimal)
            {
                return "0123456789ABCDEF".ToCharArray();
            }
            string decSep = CultureInfo.CurrentCulture.NumberFormat.
                NumberDecimalSeparator;
            return ("0123456789E" + decSep).ToCharArray();
        }
    }
}
