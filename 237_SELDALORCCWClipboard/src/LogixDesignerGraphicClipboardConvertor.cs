/*
 * Converts neutral ladder text copied as a Logix Designer element. It splits rungs at semicolons
 * and rejoins them with newlines, then turns branch characters into BST, NXB and BND keywords.
 * Next it applies the tag-name rules and rewrites unknown instructions. A blank theme returns the
 * text unchanged with an empty message list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELDALOR.CCWClipboard
{
    public class LogixDesignerGraphicClipboardConvertor:ICcwClipboardTextConvertorStrategy
    {
        public List<string> OutputMessages { get; private set; }

        public string ConvertAccordingToTheme(string currentTheme, string data)
        {
            OutputMessages = new List<string>();
            if (string.IsNullOrWhiteSpace(currentTheme)) return data;
            return FormatToCcwThemeText(data);
        }

        private string FormatToCcwThemeText(string data)
        {
            var formatter = new NeutralTextToAsciiTextConvertor();
            var lines = formatter.SplitNeutralText(data);
            if(lines == null) return string.Empty;
            if (lines.Count > 0)
            {
                var any = lines.Any(x => !string.IsNullOrWhiteSpace(x));
                // Every rung gets a newline and the last one is cut when any rung has text. For
                // example, "A;B;" splits into "A", "B" and "", which becomes "A\nB\n\n" and is cut
                // to "A\nB\n".
                data = lines.Select(item => item + "\n").Aggregate(string.Empty, (current, line) => current + line);
                var index = data.LastIndexOf("\n", StringComparison.OrdinalIgnoreCase);
                if (index > 0 & any)data = data.Substring(0, index);
            }

            lines.Clear();
            data = formatter.NeutralToAsciiForBranch(data);
            var convertor = new TagNameConvertor();
            data = convertor.ConvertTagNameToFollowCcwVariableRule(data);
            OutputMessages = convertor.OutputMessages;
            var preprocess = new FormatConvertFromLogixToCcw(); 
            return preprocess.RemoveUnknownInstructionKeywordOfLogix(data);
        }
    }
}
