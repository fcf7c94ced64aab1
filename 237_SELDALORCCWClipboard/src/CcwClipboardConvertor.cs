/*
 * Passes clipboard text and a theme to a conversion strategy when asked. Blank or whitespace-only
 * text yields an empty string and the strategy is not called.
 */
using System;

namespace SELDALOR.CCWClipboard
{
    internal class CcwClipboardConvertor
    {
        private readonly ICcwClipboardTextConvertorStrategy strategy;
        private readonly string currentTheme;
        private readonly string stringForConvert;

        public CcwClipboardConvertor(string data,string theme,ICcwClipboardTextConvertorStrategy convertorStrategystrategy)
        {
            stringForConvert = data;
            strategy = convertorStrategystrategy;
            currentTheme = theme;
        }

        public string ConvertToCcwText()
        {
            if(String.IsNullOrWhiteSpace(stringForConvert)) return String.Empty;
            
            // The theme is passed through unchanged, so each strategy decides what a blank theme
            // means.
            return strategy.ConvertAccordingToTheme(currentTheme, stringForConvert);
        }

    }
}
