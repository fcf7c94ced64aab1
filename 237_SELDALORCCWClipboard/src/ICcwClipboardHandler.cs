/*
 * Export contract: set text and formats, call ExportDataToCcwTextEditor, then read OutputMessages.
 */
using System.Collections.Generic;

namespace SELDALOR.CCWClipboard
{
    public interface ICcwClipboardHandler
    {
        string ClipboardDataForConvert { set; }
        List<string> ClipboardFormats { set; }
        List<string> OutputMessages { get;  }
        string ExportDataToCcwTextEditor();
    }
}
