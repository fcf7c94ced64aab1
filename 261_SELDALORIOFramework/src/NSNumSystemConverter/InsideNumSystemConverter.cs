/*
 * Converts a comma-separated list of 16-bit values between the radixes of ConfigRadixEnumValue,
 * with an escaped ASCII text form as a special case. ConvertValue first turns ASCII input into a
 * decimal list through FormatASCIIToBinary, which gives one 8-bit binary string per byte, and
 * ConvertAsciiValue, which joins byte pairs into 16-bit values. FormatValuePerRadix then parses
 * each item in the source radix and writes it in the target radix. ConvertushortToAscii is the
 * reverse of the ASCII parsing and uses the same \XX, ^letter, \\ and \^ escapes.
 */
using System;
using System.Linq;
using System.Text;
using SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel;

namespace NSNumSystemConverter
{
    public class InsideNumSystemConverter
    {
        private string displayValue;
        private ConfigRadixEnumValue preNumBase, destNumBase;
        private const char seperator = ',';

        /// <summary>
        /// For the non-ASCII radixes the enum value is cast to int and passed to Convert as the
        /// base, so those members must have the values 2, 8, 10 or 16.
        /// </summary>
        public InsideNumSystemConverter(string displayvalue, ConfigRadixEnumValue preNumBase, ConfigRadixEnumValue destNumBase)
        {
            this.displayValue = displayvalue;
            this.preNumBase = preNumBase;
            this.destNumBase = destNumBase;
        }

        public string ConvertValue()
        {
            string convertedValue = displayValue;
            // Once ASCII input has been rewritten as decimals, FormatValuePerRadix parses it in
            // base 10 because preNumBase is still Ascii.
            if (preNumBase == ConfigRadixEnumValue.Ascii)
            {
                convertedValue = ConvertAsciiValue(displayValue);
            }

            return FormatValuePerRadix(convertedValue);
        }

        private string FormatValuePerRadix(string originalValue)
        {
            // Each item must fit in 16 bits; for example, with Hex as the source, "1FFFF" makes
            // Convert.ToUInt16 throw OverflowException.
            string[] arr = originalValue.Split(seperator);
            StringBuilder sbNumSystem = new StringBuilder();
            for (int i = 0; i < arr.Length; i++)
            {
                ushort transferToUInt16 = preNumBase != ConfigRadixEnumValue.Ascii ? Convert.ToUInt16(arr[i].Trim(), (int)preNumBase) : Convert.ToUInt16(arr[i].Trim());
                if (destNumBase == ConfigRadixEnumValue.Hex)
                {
                    // Hex output is zero-padded to four upper-case digits with a 0x prefix, so 255
                    // becomes "0x00FF"; binary output below is padded to 16 digits.
                    sbNumSystem.Append(string.Format("0x{0}", Convert.ToString(transferToUInt16, (int)destNumBase).PadLeft(4, '0').ToUpperInvariant()));
                }
                else if (destNumBase == ConfigRadixEnumValue.Binary)
                {
                    sbNumSystem.Append(Convert.ToString(transferToUInt16, (int)destNumBase).PadLeft(16, '0'));
                }
                else if (destNumBase == ConfigRadixEnumValue.Ascii)
                {
                    sbNumSystem.Append(ConvertushortToAscii(transferToUInt16));
                }
                else if (destNumBase == ConfigRadixEnumValue.Decimal)
                {
                    sbNumSystem.Append(transferToUInt16);
                }

                // ASCII output is written with no separator, so the two characters of one value
                // run straight into those of the next.
                if (i != arr.Length - 1 && destNumBase != ConfigRadixEnumValue.Ascii)
                {
                    sbNumSystem.Append(seperator);
                }
            }

            // The result is also stored back into displayValue.
            displayValue = sbNumSystem.ToString();
            return displayValue;
        }

        /// <summary>
        /// Emits the high byte first, then the low byte: bytes 0, 27 to 31 and 127 or above become
        /// \ plus two hex digits, bytes 1 to 26 become ^ plus a letter, and backslash and caret are
        /// escaped. For example, 0x0141 becomes "^AA".
        /// </summary>
        private string ConvertushortToAscii(ushort value)
        {
            StringBuilder sbAscii = new StringBuilder();
            byte[] arrMsgLsg = new byte[2];
            arrMsgLsg[0] = (byte)(value >> 8);
            arrMsgLsg[1] = (byte)(value & 0xff);
            for (int i = 0; i < arrMsgLsg.Length; i++)
            {
                if (arrMsgLsg[i] >= 27 && arrMsgLsg[i] <= 31 || arrMsgLsg[i] == 0 || arrMsgLsg[i] >= 127)
                {
                    sbAscii.Append(string.Format(@"\{0}", arrMsgLsg[i].ToString("X2").ToUpper()));
                    continue;
                }

                if (arrMsgLsg[i] < 27)
                {
                    sbAscii.Append(string.Format(@"^{0}", (char)(arrMsgLsg[i] + 0x40)));
                    continue;
                }

               if (arrMsgLsg[i] == 92)
                {
                    //'\'
                    sbAscii.Append(@"\\");
                    continue;
                }

                if (arrMsgLsg[i] == 94)
                {
                    //'^'
                    sbAscii.Append(@"\^");
                    continue;
                }

                sbAscii.Append((char)arrMsgLsg[i]);
            }

            return sbAscii.ToString();
        }

        /// <summary>
        /// Pads to eight binary digits, so 'A' (65) becomes "01000001".
        /// </summary>
        private string ConvertAsciiToBinary(char ascii)
        {
            StringBuilder sbValue = new StringBuilder();
            if (ascii >= 0 && ascii <= 127)
            {
                string asciiAfter = Convert.ToString((int)ascii, 2);
                for (int i = 0; i < 8 - asciiAfter.Length; i++)
                {
                    sbValue.Append('0');
                }

                sbValue.Append(asciiAfter);
                return sbValue.ToString();
            }

            throw new ArgumentException("The ascii value is greater than 127 or less than 0");
        }

        private bool IsHexChar(char c)
        {
            return c >= '0' && c <= '9' || c >= 'A' && c <= 'F' || c >= 'a' && c <= 'f';
        }

        /// <summary>
        /// Takes the two hex digits after a backslash, so "1B" becomes "00011011".
        /// </summary>
        private string ConvertHexToBinary(string numstr)
        {
            ushort tranVal = Convert.ToUInt16(numstr, 16);
            StringBuilder hexValue = new StringBuilder();

            string val = Convert.ToString((int)tranVal, 2);
            for (int i = 0; i < 8 - val.Length; i++)
            {
                hexValue.Append('0');
            }

            hexValue.Append(val);

            return hexValue.ToString();
        }

        public string ConvertAsciiValue(string asciis)
        {
            // For example, "AB" gives "01000001,01000010", which joins into 0100000101000010, that
            // is 16706 (0x4142).
            string[] arr = FormatASCIIToBinary(asciis).Split(seperator);

            StringBuilder sbPre = new StringBuilder();
            StringBuilder sbConvertTo = new StringBuilder();

            // Bytes are paired into 16-bit values, so an odd byte count throws; an empty input
            // splits into one empty element and so also throws.
            if (arr.Length != 0 && arr.Length % 2 != 0)
            {
                throw new InvalidOperationException();
            }

            for (int i = 0; i < arr.Length; i++)
            {
                // Puts a comma before each pair after the first, which gives one decimal number
                // per pair.
                if (i != 0 && i % 2 == 0 && i != arr.Length - 1)
                {
                    sbPre.Append(",");
                }

                if (i % 2 == 0)
                {
                    sbConvertTo.Append(arr[i]);
                }
                else
                {
                    sbConvertTo.Append(arr[i]);
                    sbPre.Append(Convert.ToUInt16(sbConvertTo.ToString(), 2));
                    sbConvertTo.Clear();
                }
            }

            return sbPre.ToString();
        }

        private string FormatASCIIToBinary(string asciis)
        {
            StringBuilder sbValue = new StringBuilder();

            for (int i = 0; i < asciis.Length; i++)
            {
                if (i != 0)
                {
                    sbValue.Append(",");
                }

                // Reads the next one or two characters, so a backslash at the end of the input
                // throws IndexOutOfRangeException.
                if (asciis[i] == '\\')
                {
                    if (IsHexChar(asciis[i + 1]) && IsHexChar(asciis[i + 2]))
                    {
                        sbValue.Append(ConvertHexToBinary(asciis.Substring(i + 1, 2)));
                        i = i + 2;
                    }
                    else if (asciis[i + 1] == '\\' || asciis[i + 1] == '^')
                    {
                        sbValue.Append(ConvertAsciiToBinary(asciis[i + 1]));
                        i++;
                    }
                    else
                    {
                        // A backslash followed by anything else cannot be decoded to a byte.
                        throw new FormatException("Invalid escape sequence in ASCII value");
                    }

                    continue;
                }

                if (asciis[i] == '^')
                {
                    if (IsAlpha(asciis[i + 1]))
                    {
                        // Maps a letter to its control code, so ^a and ^A both give 1 and ^Z gives
                        // 26, which matches the encoding in ConvertushortToAscii.
                        char transchar = (char)(char.ToUpper(asciis[i + 1]) - 0x40);
                        sbValue.Append(ConvertAsciiToBinary(transchar));
                        i++;
                    }
                    else
                    {
                        sbValue.Append('^');
                    }

                    continue;
                }

                sbValue.Append(ConvertAsciiToBinary(asciis[i]));
            }

            return sbValue.ToString();
        }

        private bool IsAlpha(char c)
        {
            return c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z';
        }
    }
}
