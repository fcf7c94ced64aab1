/*
 * Strategy for data already in the custom format: it resets OutputMessages to an empty list and
 * returns the text unchanged for every theme.
 */
using System.Collections.Generic;

namespace SELDALOR.CCWClipboard
{
    public class CcwTextClipboardConvertor:ICcwClipboardTextConvertorStrategy
    {
        public List<string> OutputMessages { get; private set; }

        public string ConvertAccordingToTheme(string currentTheme, string data)
        {
            OutputMessages = new List<string>();
            switch (currentTheme)
            {
                case Common.CcwTheme:break;
            }
            return data;
        }

        
    }
}
