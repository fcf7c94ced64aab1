/*
 * Strategy contract: converts text for a theme and exposes that conversion's messages.
 */
using System.Collections.Generic;

namespace SELDALOR.CCWClipboard
{
    internal interface ICcwClipboardTextConvertorStrategy
    {
        List<string> OutputMessages { get; }
        string ConvertAccordingToTheme(string currentTheme, string data);
    }
}
