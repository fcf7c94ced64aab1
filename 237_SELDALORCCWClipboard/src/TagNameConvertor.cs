using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SELDALOR.CCWClipboard
{
    /// <summary>
    /// Renames the addresses in pasted rung text so that each one follows the workbench's variable
    /// rule (letters, digits and single underscores): data-file addresses such as "N7:0/3" become
    /// array elements ("N7[0]_3"), and the other separators become underscores. Each rename is
    /// reported once in OutputMessages.
    /// </summary>
    public class TagNameConvertor
    {
        private static readonly char[] Separators = { ' ', '\t', '\r', '\n', '(', ')', ',', ';' };

        public List<string> OutputMessages { get; } = new List<string>();

        public string ConvertTagNameToFollowCcwVariableRule(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            var result = new StringBuilder(text.Length);
            var token = new StringBuilder();
            var inString = false;
            foreach (var c in text)
            {
                if (c == Common.Apostrophe[0]) inString = !inString;
                if (!inString && Array.IndexOf(Separators, c) >= 0)
                {
                    result.Append(ConvertToken(token.ToString())).Append(c);
                    token.Clear();
                }
                else
                {
                    token.Append(c);
                }
            }
            return result.Append(ConvertToken(token.ToString())).ToString();
        }

        private string ConvertToken(string token)
        {
            if (token.Length == 0 || token.StartsWith(Common.Apostrophe, StringComparison.Ordinal)
                || token.StartsWith(Common.UnknownPrefix, StringComparison.Ordinal)
                || double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                return token;
            var name = ConvertTagName(token);
            if (name != token)
            {
                var message = string.Format(CultureInfo.CurrentCulture, "'{0}' -> '{1}'", token, name);
                if (!OutputMessages.Contains(message)) OutputMessages.Add(message);
            }
            return name;
        }

        private static string ConvertTagName(string tag)
        {
            var name = tag.TrimStart(Common.PoundKey);
            if (Common.TagNameConvertToArrayWhiteList.Any(p => Regex.IsMatch(name, p)))
            {
                var colon = name.IndexOf(Common.ColonCharacter);
                var rest = name.Substring(colon + 1);
                var end = rest.IndexOfAny(new[] { Common.SlashCharacter, Common.DotCharacter });
                var element = end < 0 ? rest : rest.Substring(0, end);
                var tail = end < 0 ? string.Empty : Common.Underscore + rest.Substring(end + 1);
                var array = Common.ArrayStart + element + Common.ArrayEnd;
                if (array.Length >= Common.ArrayLeastLength)
                    name = ToIdentifier(name.Substring(0, colon)) + array + ToIdentifier(tail);
            }
            else if (tag.IndexOfAny(new[] { Common.ColonCharacter, Common.SlashCharacter, Common.DotCharacter, Common.PoundKey }) >= 0
                     && (name.IndexOf(Common.ColonCharacter) >= 0
                         || Common.TagNameConvertDotToUnderScoreWhiteList.Any(p => Regex.IsMatch(name, p))))
            {
                name = ToIdentifier(name);
            }
            return name;
        }

        private static string ToIdentifier(string name)
        {
            name = name.Replace(Common.ColonCharacter, Common.UnderscoreCharacter)
                       .Replace(Common.SlashCharacter, Common.UnderscoreCharacter)
                       .Replace(Common.DotCharacter, Common.UnderscoreCharacter);
            while (name.Contains(Common.DuplicateUnderscore))
                name = name.Replace(Common.DuplicateUnderscore, Common.Underscore);
            return name.TrimEnd(Common.UnderscoreCharacter);
        }
    }
}
