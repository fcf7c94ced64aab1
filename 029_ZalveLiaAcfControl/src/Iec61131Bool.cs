namespace ZalveLia.Acf.Control
{
    using System;

    /// <summary>
    /// Reads an IEC 61131-3 boolean literal: TRUE or FALSE, 1 or 0, with or without the BOOL#
    /// type prefix, in any case.
    /// </summary>
    public static class Iec61131Bool
    {
        private const string TypePrefix = "BOOL#";

        public static bool TryParse(string text, out bool value)
        {
            value = false;
            if (text == null) return false;
            string literal = text.Trim();
            if (literal.StartsWith(TypePrefix, StringComparison.OrdinalIgnoreCase))
                literal = literal.Substring(TypePrefix.Length);

            if (literal == "1" || literal.Equals("TRUE", StringComparison.OrdinalIgnoreCase))
                value = true;
            else if (literal != "0" && !literal.Equals("FALSE", StringComparison.OrdinalIgnoreCase))
                return false;
            return true;
        }
    }
}
