using System;
using System.Linq;
using System.Text;

namespace NSNumSystemConverter
{
    /// <summary>
    /// the number base system is supported
    /// the value is the radix vlaue.
    /// </summary>
    public enum RadixEnumValue
    {
        /// <summary>
        /// Ascii is 0 and is not a radix. Code paths check for it before the value is used as a
        /// base.
        /// </summary>
        Binary = 2, Decimal = 10, Hex = 16, Ascii = 0,

        // The module-profile tool's dialogs name the same four values in their own ways.
        Bin = Binary, BIN_RADIX_BINARY = Binary,
        Dec = Decimal, BIN_RADIX_DECIMAL = Decimal,
        Hexdecimal = Hex, Hexadecimal = Hex, BIN_RADIX_HEXADECIMAL = Hex,
        ASCII = Ascii, BIN_RADIX_ASCII = Ascii
    }

    internal class InsideNumSystemConverter
    {
        /// <summary>
        /// The value that need convert
        /// </summary>
        private string displayValue;

        /// <summary>        
        /// The value of the radix
        /// </summary>
        private RadixEnumValue preNumBase;

        /// <summary>        
        /// The value of the radix
        /// </summary>
        private RadixEnumValue destNumBase;
        private const char seperator = ',';

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="displayvalue">The number need convert</param>
        /// <param name="preNumBase">The current numbers' NumBase system.</param>
        /// <param name="destNumBase">The destination NumBase after convert.</param>
        public InsideNumSystemConverter(string displayvalue, RadixEnumValue preNumBase, RadixEnumValue destNumBase)
        {
            displayValue = displayvalue;
            this.preNumBase = preNumBase;
            this.destNumBase = destNumBase;
        }

        /// <summary>
        /// Convert the value to appointed NumBase.
        /// </summary>
        /// <returns>The converted number</returns>
        public string ConvertValue()
        {
            string tempDisplayValue = displayValue;
            // Ascii input is first reduced to a comma-separated decimal list so that
            // FormatValuePerRadix can treat every source the same way.
            if (preNumBase == RadixEnumValue.Ascii)
            {
                tempDisplayValue = ConvertAsciiValue(displayValue);
            }
            
                return FormatValuePerRadix(tempDisplayValue);
        }

        private string FormatValuePerRadix(string originalValue)
        {
            // An empty input yields one empty element, which Convert.ToUInt16 then has to parse.
            string[] values = originalValue.Split(seperator);
            StringBuilder returnValue = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
            {
                // Ascii input has already been turned into a decimal list by ConvertAsciiValue, so
                // it is parsed as base 10. The other bases parse with their radix, and base 16
                // accepts the 0x prefix this class emits.
                ushort tempValue = preNumBase != RadixEnumValue.Ascii ? Convert.ToUInt16(values[i].Trim(), (int)preNumBase) : Convert.ToUInt16(values[i].Trim());
                if (destNumBase == RadixEnumValue.Hex)
                {
                    // Hex output always has four uppercase digits, so 255 becomes 0x00FF.
                    returnValue.Append(string.Format("0x{0}", Convert.ToString(tempValue, (int)destNumBase).PadLeft(4, '0').ToUpperInvariant()));
                }
                else if (destNumBase == RadixEnumValue.Binary)
                {
                    // Binary output is padded to the full 16 bits, so 5 becomes 0000000000000101.
                    returnValue.Append(Convert.ToString(tempValue, (int)destNumBase).PadLeft(16, '0'));
                }
                else if (destNumBase == RadixEnumValue.Ascii)
                {
                    returnValue.Append(ConvertushortToAscii(tempValue));
                }
                else if (destNumBase == RadixEnumValue.Decimal)
                {
                    returnValue.Append(tempValue);
                }
                //Only for display purpose.
                if (i != values.Length - 1 && destNumBase != RadixEnumValue.Ascii)
                {
                    //Don't know it is space or coma.
                    returnValue.Append(seperator);
                }
            }
            // The result replaces displayValue, so the instance afterwards holds the converted
            // text rather than the input.
            displayValue = returnValue.ToString();
            return displayValue;
        }

        /// <summary>
        /// Convert the ushort vlaue to the correspond ascii
        /// </summary>
        /// <param name="value">The ushort value</param>
        /// <returns>Converted value.</returns>
        private string ConvertushortToAscii(ushort value)
        {
            StringBuilder returnValue = new StringBuilder();
            byte[] bytes = new byte[2];
            // The high byte is written first, so 0x4142 renders as "AB". This order matches how
            // ConvertAsciiValue joins pairs back into words.
            bytes[0] = (byte)(value >> 8);
            bytes[1] = (byte)(value & 0xFF);
            for (int i = 0; i < bytes.Length; i++)
            {
                // Bytes 0x1B to 0x1F, 0x7F and above, and 0 become a backslash and two uppercase
                // hex digits, so 0x1B becomes \1B and 0xC8 becomes \C8. The zero test comes here
                // so that 0 is not sent to the caret branch below.
                if ((bytes[i] >= 0x1B && bytes[i] <= 0x1F) || bytes[i] >= 0x7F || bytes[i] == 0)
                {
                    returnValue.Append(string.Format("\\{0}", bytes[i].ToString("X2").ToUpper()));
                }
                else if (bytes[i] < 0x1B)
                {
                    // Bytes 0x01 to 0x1A become a caret and a letter, adding 0x40 to land on 'A'
                    // to 'Z'. For example, 0x01 becomes ^A and 0x1A becomes ^Z.
                    returnValue.Append(string.Format("^{0}", (char)(bytes[i] + 0x40)));
                }
                else if (bytes[i] == 0x5C)
                {
                    // A literal backslash is doubled so that FormatASCIIToBinary does not read it
                    // as the start of a hex escape.
                    returnValue.Append(@"\\");
                }
                else if (bytes[i] == 0x5E)
                {
                    // A literal caret is escaped so that FormatASCIIToBinary does not read it as a
                    // control-letter pair.
                    returnValue.Append(@"\^");
                }
                else
                {
                    returnValue.Append((char)bytes[i]);
                }
            }
            return returnValue.ToString();
        }

        /// <summary>
        /// Convert the ascii char to binary.
        /// </summary>
        /// <param name="ascii">The char to be converted</param>
        /// <returns>The converted binary.</returns>
        private string ConvertAsciiToBinary(char ascii)
        {
            StringBuilder returnValue = new StringBuilder();
            // Only 7-bit characters pass. Anything above 0x7F must arrive as a \XX escape, or an
            // ArgumentException is thrown.
            if (ascii >= 0x00 && ascii <= 0x7F)
            {
                string temp = Convert.ToString(ascii, 2);
                // The value is zero-padded to 8 bits so each character is exactly one byte group.
                // For example, 'A' becomes 01000001.
                for (int i = 0; i < 8 - temp.Length; i++)
                {
                    returnValue.Append('0');
                }
                returnValue.Append(temp);
                return returnValue.ToString();
            }
            else
                throw new ArgumentException("The ascii value is greater than 127 or less than 0");
        }

        /// <summary>
        /// Whether the char is hexdecimal char
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private bool IsHexChar(char c)
        {
            // Both cases are accepted, so \c8 and \C8 read the same.
            return (c >= '0' && c <= '9') || (c >= 'A' && c <= 'F') || (c >= 'a' && c <= 'f');
        }

        /// <summary>
        /// Convert a hex string to a binary string. 
        /// </summary>
        /// <param name="numstr">The string to be converted.</param>
        /// <returns>The string representation of the converted hex</returns>
        private string ConvertHexToBinary(string numstr)
        {
            ushort temp = Convert.ToUInt16(numstr, 16);
            StringBuilder returnValue = new StringBuilder();
            string TempValue = Convert.ToString(temp, 2);
            // Two hex digits give at most 0xFF, so padding to 8 bits yields one byte group.
            for (int i = 0; i < 8 - TempValue.Length; i++)
            {
                returnValue.Append('0');
            }
            returnValue.Append(TempValue);
            return returnValue.ToString();
        }

        /// <summary>
        /// Convert the given ascii string to the num string.
        /// </summary>
        /// <param name="asciis">The ascii string to be converted</param>
        /// <returns>The converted num string</returns>
        public string ConvertAsciiValue(string asciis)
        {
            // Each character or escape yields one 8-bit group, and every two groups make one
            // 16-bit value with the first group as the high byte. For example, "AB" gives
            // 01000001,01000010, which is 16706.
            string[] binaries = FormatASCIIToBinary(asciis).Split(seperator);
            StringBuilder returnValue = new StringBuilder();
            StringBuilder bitvalue = new StringBuilder();
            for (int i = 0; i < binaries.Length; i++)
            {
                //use coma to seperate different numbers
                if (i != 0 && i % 2 == 0)
                {
                    returnValue.Append(",");
                }

                if (i % 2 == 0)
                {
                    //Convert word by word
                    bitvalue.Append(binaries[i]);
                }
                else
                {
                    bitvalue.Append(binaries[i]);
                    returnValue.Append(Convert.ToUInt16(bitvalue.ToString(), 2));
                    bitvalue.Clear();
                }
            }
            return returnValue.ToString();
        }

        /// <summary>
        /// Format the ascii string to binary string
        /// </summary>
        /// <param name="asciis">the string to be formated.</param>
        /// <returns>The binarystring</returns>
        private string FormatASCIIToBinary(string asciis)
        {
            StringBuilder result = new StringBuilder();

            for (int i = 0; i < asciis.Length; i++)
            {
                if (i != 0)
                {
                    //Splite between the words.
                    result.Append(seperator);
                }

                if (asciis[i] == '\\')
                {
                    if (IsHexChar(asciis[i + 1]) && IsHexChar(asciis[i + 2]))
                    {
                        result.Append(ConvertHexToBinary(asciis.Substring(i + 1, 2)));
                        // This skips the two hex digits just consumed.
                        i += 2;
                    }
                    else if (asciis[i + 1] == '\\' || asciis[i + 1] == '^')
                    {
                        result.Append(ConvertAsciiToBinary(asciis[i + 1]));
                        // This skips the escaped character just consumed.
                        i++;
                    }
                    else
                    {
                        // A backslash followed by anything else cannot be decoded to a byte.
                        throw new FormatException("Invalid escape sequence in ASCII value");
                    }
                }
                else if (asciis[i] == '^')
                {
                    if (i + 1 < asciis.Length && IsAlpha(asciis[i + 1]))
                    {
                        // The letter is upper-cased first, so ^a and ^A both map to 0x01.
                        char k = (char)(char.ToUpper(asciis[i + 1]) - 0x40);
                        result.Append(ConvertAsciiToBinary(k));
                        i++;
                    }
                    else
                    {
                        // A caret not followed by a letter, or at the end of the input, is kept as
                        // a literal 0x5E.
                        result.Append(ConvertAsciiToBinary('^'));
                    }
                }
                else
                {
                    result.Append(ConvertAsciiToBinary(asciis[i]));
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Whether the char is alpha
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private bool IsAlpha(char c)
        {
            return c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z';
        }
    }


    /// <summary>
    /// Convert the number string to the NumBase.
    /// </summary>
    public class NumSystemConverter
    {
        /// <summary>
        /// Convert the number string to the radix. 
        /// </summary>
        /// <param name="numstr">The string representation of the number. If the number is hex, it should contain a '0x' at not including the postfix.</param>
        /// <param name="preNumBase">The current number NumBase system</param>
        /// <param name="destNumBase">The destination NumBase</param>
        /// <returns>The converted string representation of the converted result.</returns>
        public static string Convert(string numstr, RadixEnumValue preNumBase, RadixEnumValue destNumBase)
        {
            // A new instance per call keeps the state set by ConvertValue from leaking between
            // conversions.
            InsideNumSystemConverter core = new InsideNumSystemConverter(numstr, preNumBase, destNumBase);
            return core.ConvertValue();
        }

        /// <summary>
        /// Convert ASCII data to number
        /// </summary>
        /// <param name="asciiConfigData">config data</param>
        /// <returns>number string</returns>
        public static string ConvertASCIIValue(string asciiConfigData)
        {
            // Only the Ascii-to-number step runs here, so no padding or radix formatting is
            // applied and the result is a plain decimal list.
            InsideNumSystemConverter core = new InsideNumSystemConverter(asciiConfigData, RadixEnumValue.Ascii, RadixEnumValue.Decimal);
            return core.ConvertAsciiValue(asciiConfigData);
        }
    }
}
