/*
 * Converts plain Logix text unless the theme is blank. Double quotes become single quotes, "UNK "
 * becomes "UNK:", and tag names then go through TagNameConvertor, whose messages are kept.
 */
using System.Collections.Generic;

namespace SELDALOR.CCWClipboard
{
    public class LogixTextClipboardConvertor:ICcwClipboardTextConvertorStrategy
    {
        public List<string> OutputMessages { get; private set; }

        public string ConvertAccordingToTheme(string currentTheme, string data)
        {
           
            // With a blank theme OutputMessages keeps its previous value, which is null before
            // this instance's first conversion.
            if (string.IsNullOrWhiteSpace(currentTheme)) return data;
            data = FormatToCcwThemeText(data);
            var convertor = new TagNameConvertor();
            data = convertor.ConvertTagNameToFollowCcwVariableRule(data);
            OutputMessages = convertor.OutputMessages;
            return data;

        }

        private string FormatToCcwThemeText(string data)
        {
            data = FormatConstantStringParameter(data);
            var preprocess = new FormatConvertFromLogixToCcw(); 
            return preprocess.RemoveUnknownInstructionKeywordOfLogix(data);
        }

        private string FormatConstantStringParameter(string data)
        {
            if (string.IsNullOrWhiteSpace(data)) return data;
            data = data.Replace(Common.NeturalSepartorForParameters, Common.CcwSepartorForParameters);
            return data;
        }
    }
}
