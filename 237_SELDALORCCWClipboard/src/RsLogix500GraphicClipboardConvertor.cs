/*
 * Converts RSLogix 500 rung text. It splits on "SOR" and removes "EOR", then turns a rung holding
 * only "END" into an empty line. Every other rung goes through one TagNameConvertor, whose
 * messages become OutputMessages, and the rungs are joined with newlines. A blank theme returns
 * the text unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace SELDALOR.CCWClipboard
{
    public class RsLogix500GraphicClipboardConvertor:ICcwClipboardTextConvertorStrategy
    {
        public List<string> OutputMessages { get; private set; }

        public string ConvertAccordingToTheme(string currentTheme, string data)
        {
            if (String.IsNullOrWhiteSpace(currentTheme)) return data;
            return FormatToCcwThemeText(data);
        }

        private string FormatToCcwThemeText(string data)
        {
            var lines = SlpitLogix500GraphicText(data);
            if (lines == null || lines.Count == 0) return string.Empty;
            var any = lines.Any(x => !string.IsNullOrWhiteSpace(x));
            // Rungs "XIC A" and "" from END give "XIC A\n\n", which is cut at the last newline to
            // "XIC A\n".
            data = lines.Select(item => item + "\n").Aggregate(string.Empty, (current, line) => current + line);
            var index = data.LastIndexOf("\n", StringComparison.OrdinalIgnoreCase);
            if (index > 0 & any) data = data.Substring(0, index);
            lines.Clear();
            return data;
        }

        private List<string> SlpitLogix500GraphicText(string data)
        {
            if(String.IsNullOrWhiteSpace(data))return null;
            var returnList = new List<string>();
            var seprator = new[] { "SOR" };
            // Splits at every "SOR" and drops empty pieces, such as the one before a leading
            // "SOR".
            var lines = data.Trim().Split(seprator,StringSplitOptions.RemoveEmptyEntries);
            OutputMessages = new List<string>();
            var convert = new TagNameConvertor();
            foreach (var line in lines)
            {
                var str = line.Replace("EOR", String.Empty).TrimStart();
                // The END check trims the rung and ignores case.
                if (str.TrimEnd().Equals("END", StringComparison.OrdinalIgnoreCase))
                {
                    returnList.Add(string.Empty);
                    continue;
                }
                str = convert.ConvertTagNameToFollowCcwVariableRule(str);
                returnList.Add(str);
            }
            OutputMessages.AddRange(convert.OutputMessages);
            return returnList;
        }
    }
}
