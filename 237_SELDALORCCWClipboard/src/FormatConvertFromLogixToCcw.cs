/*
 * Rewrites every "UNK " in the text as "UNK:"; blank input returns an empty string.
 */
using System.Text;

namespace SELDALOR.CCWClipboard
{
    public class FormatConvertFromLogixToCcw
    {
        public string RemoveUnknownInstructionKeywordOfLogix(string data)
        {
            if(string.IsNullOrWhiteSpace(data)) return string.Empty;
            var sb = new StringBuilder(data);
            return sb.Replace(Common.UnknownInstructionInLogix,Common.UnknownPrefix).ToString();
        }
    }
}
