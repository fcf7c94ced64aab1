using System;
using System.Globalization;
using System.Text.RegularExpressions;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;

namespace ZalveLia.ObviFen.Control.Imperative
{
    /// <summary>
    /// Recognizes the IEC 61131 literals of the ZalveLia 5 languages (TRUE/FALSE, integers in base
    /// 10, 2, 8 or 16, reals, T# durations, D# dates and quoted strings) and gives the function that
    /// builds the value of each, typed with the elementary type of the symbol table.
    /// </summary>
    public static class Isa5LiteralParser
    {
        public static readonly Regex REG_TRUE = new Regex(@"^TRUE$", RegexOptions.IgnoreCase);

        public static readonly Regex REG_FALSE = new Regex(@"^FALSE$", RegexOptions.IgnoreCase);

        /// <summary>
        /// A decimal number: "5", "-1.5", ".5", "5.", "2E3", "-.5e2" (Mantissa "-.5", Exponent "2").
        /// </summary>
        public static readonly Regex REG_NUMERIC = new Regex(@"^(?<Mantissa>[+-]?(?:\d+\.?\d*|\.\d+))(?:[eE](?<Exponent>[+-]?\d+))?$");

        /// <summary>
        /// An integer in base 2, 8 or 16, e.g. "16#FF" or "2#1010_0101".
        /// </summary>
        public static readonly Regex REG_BASED_INTEGER = new Regex(@"^(?<base>2|8|16)#(?<digits>[0-9A-Fa-f][0-9A-Fa-f_]*)$");

        /// <summary>
        /// A date, e.g. "D#2024-3-5" or "DATE#2024-03-05".
        /// </summary>
        public static readonly Regex REG_DATE = new Regex(@"^(?:D|DATE)#(?<year>\d{4})-(?<month>\d{1,2})-(?<day>\d{1,2})$", RegexOptions.IgnoreCase);

        /// <summary>
        /// A duration, e.g. "T#1d2h3m4s5ms" or "TIME#250ms"; every part is optional.
        /// </summary>
        public static readonly Regex REG_TIME_DATA_TYPE = new Regex(@"^(?:T|TIME)#(?=\d)(?:(?<day>\d+)d)?(?:(?<hour>\d+)h)?(?:(?<minute>\d+)m(?!s))?(?:(?<second>\d+)s)?(?:(?<msec>\d+)ms)?$", RegexOptions.IgnoreCase);

        public static readonly Regex REG_STRING = new Regex(@"^'.*'$");

        /// <summary>
        /// The function that builds the value of the literal, or null when the text is no literal.
        /// </summary>
        public static Isa5LiteralParserFunction TryParseLiteral(IAcfSymbolicElementTable symbolTable, string textValue)
        {
            if (string.IsNullOrEmpty(textValue))
            {
                return null;
            }
            string text = textValue.Trim();
            if (REG_TRUE.IsMatch(text) || REG_FALSE.IsMatch(text))
            {
                return ParseBool;
            }
            if (REG_BASED_INTEGER.IsMatch(text))
            {
                return ParseBasedInteger;
            }
            Match numeric = REG_NUMERIC.Match(text);
            if (numeric.Success)
            {
                if (numeric.Groups["Exponent"].Success || numeric.Groups["Mantissa"].Value.Contains("."))
                {
                    return ParseReal;
                }
                return ParseInteger;
            }
            if (REG_TIME_DATA_TYPE.IsMatch(text))
            {
                return ParseTime;
            }
            if (REG_DATE.IsMatch(text))
            {
                return ParseDate;
            }
            if (REG_STRING.IsMatch(text))
            {
                return ParseString;
            }
            return null;
        }

        private static IAcfValue ParseBool(IAcfSymbolicElementTable symbolTable, string textValue)
        {
            return CreateValue(symbolTable, "BOOL", REG_TRUE.IsMatch(textValue.Trim()));
        }

        private static IAcfValue ParseInteger(IAcfSymbolicElementTable symbolTable, string textValue)
        {
            return CreateValue(symbolTable, "DINT", Int32.Parse(textValue.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture));
        }

        private static IAcfValue ParseBasedInteger(IAcfSymbolicElementTable symbolTable, string textValue)
        {
            Match match = REG_BASED_INTEGER.Match(textValue.Trim());
            int numberBase = Int32.Parse(match.Groups["base"].Value, CultureInfo.InvariantCulture);
            uint value = Convert.ToUInt32(match.Groups["digits"].Value.Replace("_", string.Empty), numberBase);
            return CreateValue(symbolTable, "DINT", unchecked((int)value));
        }

        private static IAcfValue ParseReal(IAcfSymbolicElementTable symbolTable, string textValue)
        {
            return CreateValue(symbolTable, "REAL", Double.Parse(textValue.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture));
        }

        private static IAcfValue ParseTime(IAcfSymbolicElementTable symbolTable, string textValue)
        {
            Match match = REG_TIME_DATA_TYPE.Match(textValue.Trim());
            var time = new TimeSpan(GetPart(match, "day"), GetPart(match, "hour"), GetPart(match, "minute"),
                GetPart(match, "second"), GetPart(match, "msec"));
            return CreateValue(symbolTable, "TIME", time);
        }

        private static IAcfValue ParseDate(IAcfSymbolicElementTable symbolTable, string textValue)
        {
            Match match = REG_DATE.Match(textValue.Trim());
            var date = new DateTime(GetPart(match, "year"), GetPart(match, "month"), GetPart(match, "day"));
            return CreateValue(symbolTable, "DATE", date);
        }

        private static IAcfValue ParseString(IAcfSymbolicElementTable symbolTable, string textValue)
        {
            return CreateValue(symbolTable, "STRING", textValue.Trim());
        }

        private static int GetPart(Match match, string group)
        {
            return match.Groups[group].Success ? Int32.Parse(match.Groups[group].Value, CultureInfo.InvariantCulture) : 0;
        }

        /// <summary>
        /// The value is typed with the elementary type of that name in the symbol table, or left
        /// untyped when the table has none.
        /// </summary>
        private static IAcfValue CreateValue(IAcfSymbolicElementTable symbolTable, string dataTypeName, object value)
        {
            IAcfDataType dataType = symbolTable == null ? null : symbolTable.Find<IAcfDataType>(dataTypeName);
            return new Isa5ElementaryValue(value, dataType);
        }
    }
}
