/*
 * Chooses a conversion strategy for clipboard text and runs it through CcwClipboardConvertor.
 * Callers set the text, the clipboard format names and optionally the theme, then call
 * ExportDataToCcwTextEditor. That method reads the live system clipboard to pick the strategy and
 * then copies the strategy's messages into OutputMessages. When the clipboard holds the custom
 * format, the theme stored there replaces CurrentTheme before conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SELDALOR.CCWClipboard
{
    public class CcwClipboardHandler:ICcwClipboardHandler
    {
        public string CurrentTheme { private get; set; }

        public string ClipboardDataForConvert { private get; set; }

        public List<string> ClipboardFormats { private get; set; }
        /// <summary>
        /// An early return leaves this unchanged, so it can still hold messages from an earlier
        /// export.
        /// </summary>
        public List<string> OutputMessages { get; private set; }

        public string ExportDataToCcwTextEditor()
        {
            if (String.IsNullOrWhiteSpace(ClipboardDataForConvert)) return String.Empty;
            // A null format list stops the export; an empty list is allowed.
            if (ClipboardFormats == null) return String.Empty;
            var convertor = AssignStrategy(ClipboardDataForConvert);
            if (convertor == null) return String.Empty;
            var convert = new CcwClipboardConvertor(ClipboardDataForConvert, CurrentTheme, convertor);
            var txt = convert.ConvertToCcwText();
            OutputMessages = convertor.OutputMessages;
            return txt;
        }
        
        /// <summary>
        /// The order of checks decides the strategy: the custom clipboard format first, then text
        /// starting with "SOR", then the Logix format names, and plain Logix text otherwise. It
        /// returns null only when the clipboard has no data object.
        /// </summary>
        private ICcwClipboardTextConvertorStrategy AssignStrategy(string stringForConvert)
        {
            var dataObj = Clipboard.GetDataObject();
            if (dataObj == null) return null; 
            var data = dataObj.GetData(Common.CcwClipboardFormatName);
            if (data != null)
            {
                var convertor = new CcwTextClipboardConvertor();
                using (var mem = data as System.IO.MemoryStream)
                {
                    if (mem != null)
                    {
                        // Rewinds the stream so ReadToEnd gets all of the stored theme; the
                        // assignment happens before the caller builds the convertor, so that theme
                        // is the one used.
                        mem.Position = 0;
                        var stream = new System.IO.StreamReader(mem);
                        CurrentTheme = stream.ReadToEnd();
                    }
                }
                return convertor; 
            }
            
            if (stringForConvert.StartsWith(Common.RsLogix500GraphicStartSymbol)) return new RsLogix500GraphicClipboardConvertor();
            if (IsLogixDesignerGraphicClipboardConvertor()) return new LogixDesignerGraphicClipboardConvertor();
            return new LogixTextClipboardConvertor();
        }

        private bool IsLogixDesignerGraphicClipboardConvertor()
        {
            if(ClipboardFormats == null) return false;
            // Matches by prefix and ignores case, so a format name with extra text after these
            // words also counts.
            if (ClipboardFormats.Any(x => x.StartsWith(Common.ClipboardFormatForLogix5000, StringComparison.CurrentCultureIgnoreCase))) return true;
            if (ClipboardFormats.Any(x => x.StartsWith(Common.ClipboardFormatForLogixDesigner, StringComparison.CurrentCultureIgnoreCase)))return true;
            return false;
        }
        
    }
}
