using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace telvoTor.Utility
{
    /// <summary>
    /// Text conversions that give a default instead of throwing; a "0x" prefix reads the rest as
    /// hexadecimal. Byte arrays are kept in text as hexadecimal digit pairs.
    /// </summary>
    public static class StringHelper
    {
        public static byte ToByte(string text, byte defaultValue)
        {
            long value;
            return TryParse(text, out value) && value >= 0 && value <= byte.MaxValue ? (byte)value : defaultValue;
        }

        public static short ToInt16(string text, short defaultValue)
        {
            long value;
            return TryParse(text, out value) && value >= short.MinValue && value <= short.MaxValue ? (short)value : defaultValue;
        }

        public static ushort ToUInt16(string text, ushort defaultValue)
        {
            long value;
            return TryParse(text, out value) && value >= 0 && value <= ushort.MaxValue ? (ushort)value : defaultValue;
        }

        public static uint ToUInt32(string text, uint defaultValue)
        {
            long value;
            return TryParse(text, out value) && value >= 0 && value <= uint.MaxValue ? (uint)value : defaultValue;
        }

        public static bool IsValidByte(string text)
        {
            long value;
            return TryParse(text, out value) && value >= 0 && value <= byte.MaxValue;
        }

        /// <summary>The text of a grid cell, or defaultValue for an empty cell.</summary>
        public static string CellToString(DataGridViewCell cell, string defaultValue)
        {
            if (cell == null || cell.Value == null || cell.Value.ToString().Length == 0)
                return defaultValue;
            return cell.Value.ToString();
        }

        /// <summary>Drops control characters and cuts the text to maxLength characters.</summary>
        public static string CleanControlCharactersAndLimitLength(string text, int maxLength)
        {
            StringBuilder clean = new StringBuilder();
            foreach (char c in text ?? "")
            {
                if (!char.IsControl(c) && clean.Length < maxLength)
                    clean.Append(c);
            }
            return clean.ToString();
        }

        public static string ConvertByteArrayToString(byte[] bytes)
        {
            StringBuilder hex = new StringBuilder();
            foreach (byte b in bytes)
                hex.Append(b.ToString("X2"));
            return hex.ToString();
        }

        public static byte[] ConvertStringToByteArray(string text)
        {
            return ArrayHelper.ConvertHexStringToArray(text);
        }

        /// <summary>The folder part of a file path: the text before its last separator.</summary>
        public static string ExtractDirectoryFromFilePath(string filePath)
        {
            int pos = filePath.LastIndexOfAny(new[] { '\\', '/' });
            return pos < 0 ? "" : filePath.Substring(0, pos);
        }

        private static bool TryParse(string text, out long value)
        {
            value = 0;
            if (text == null)
                return false;
            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return long.TryParse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
            return long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value);
        }
    }
}
