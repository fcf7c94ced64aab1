using System;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// Turns RSLogix number literals into IEC 61131 form by stripping the source prefix or suffix
    /// and adding the IEC base prefix.
    /// </summary>
    public static class Literal
    {
        /// <summary>
        /// The IEC 61131 hexa prefix.
        /// </summary>
        public const string Iec61131HexaPrefix = "16#";

        /// <summary>
        /// Converts the RS Logix literal to IEC 61131 one.
        /// </summary>
        /// <param name="rsLogixvalue">The RS logixvalue.</param>
        /// <param name="valueBase">The value base: 2, 8, 10, or 16 only available values.</param>
        /// <returns>The literal converted and normalized.</returns>
        public static string ConvertLiteral(string rsLogixvalue, int valueBase)
        {
            string literal;
            switch (valueBase)
            {
                case 2:
                    // Binary "1010B" becomes "2#1010".
                    literal = ConvertLiteral(rsLogixvalue, string.Empty, "B", "2#");
                    break;
                case 8:
                    literal = ConvertLiteral(rsLogixvalue, string.Empty, "O", "8#");
                    break;
                case 10:
                    // Decimal gets no IEC prefix, so "25D" becomes "25".
                    literal = ConvertLiteral(rsLogixvalue, string.Empty, "D", string.Empty);
                    break;
                case 16:
                    // Hex accepts either the "0X" prefix or the "H" suffix: "0x1F" and "1FH" both
                    // become "16#1F".
                    literal = ConvertLiteral(rsLogixvalue, "0X", "H", Iec61131HexaPrefix);
                    break;
                default:
                    throw new ArgumentException("valueBase is not 2, 8, 10, or 16.", "valueBase");
            }
            return literal;
        }

        /// <summary>
        /// Converts the literal to raw string value.
        /// </summary>
        /// <param name="rsLogixvalue">The RS logixvalue.</param>
        /// <param name="valueBase">The value base.</param>
        /// <returns>literal converted and normalized.</returns>
        /// <exception cref="System.ArgumentException">If value base is out of range.</exception>
        public static string ConvertLiteralToRawStringValue(string rsLogixvalue, int valueBase)
        {
            string literal;
            switch (valueBase)
            {
                case 2:
                    // Same stripping as ConvertLiteral but with no IEC prefix, so "1FH" in base 16
                    // gives "1F".
                    literal = ConvertLiteral(rsLogixvalue, string.Empty, "B", string.Empty);
                    break;
                case 8:
                    literal = ConvertLiteral(rsLogixvalue, string.Empty, "O", string.Empty);
                    break;
                case 10:
                    literal = ConvertLiteral(rsLogixvalue, string.Empty, "D", string.Empty);
                    break;
                case 16:
                    literal = ConvertLiteral(rsLogixvalue, "0X", "H", string.Empty);
                    break;
                default:
                    throw new ArgumentException(string.Format("valueBase '{0}' is not supported.", valueBase), "valueBase");
            }
            return literal;
        }

        /// <summary>
        /// Converts the literal.
        /// </summary>
        /// <param name="rsLogixValue">The RS logix value.</param>
        /// <param name="rsLogixPrefix">The RS logix prefix.</param>
        /// <param name="rsLogixSuffix">The RS logix suffix.</param>
        /// <param name="iec61131Prefix">The iec61131 prefix.</param>
        /// <returns>The converted value.</returns>
        private static string ConvertLiteral(string rsLogixValue, string rsLogixPrefix, string rsLogixSuffix, string iec61131Prefix)
        {
            string updatedLiteral;
            // Null or empty input yields an empty string rather than a bare prefix.
            if (string.IsNullOrEmpty(rsLogixValue))
            {
                updatedLiteral = string.Empty;
            }
            else
            {
                // The prefix is checked first; when it matches, the suffix is not stripped, so
                // "0x1FH" keeps its trailing H.
                if (!string.IsNullOrEmpty(rsLogixPrefix) && rsLogixValue.IndexOf(rsLogixPrefix, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    rsLogixValue = rsLogixValue.Remove(0, rsLogixPrefix.Length);
                }
                else if (!string.IsNullOrEmpty(rsLogixSuffix) && rsLogixValue.IndexOf(rsLogixSuffix, StringComparison.InvariantCultureIgnoreCase) == rsLogixValue.Length - 1)
                {
                    rsLogixValue = rsLogixValue.Remove(rsLogixValue.Length - 1, rsLogixSuffix.Length);
                }
                // Values with neither marker pass through with just the IEC prefix added, e.g.
                // "1F" gives "16#1F".
                updatedLiteral = iec61131Prefix + rsLogixValue;
            }
            return updatedLiteral;

        }
    }
}
