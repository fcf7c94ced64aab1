/*
 * Paste object returned for Logix routine copies; its DoPaste does nothing with the assigned
 * graphics.
 */
using SELDALOR.TextBaseLadderEditor;

namespace SELDALOR.GraphicalCopyPaste
{
    public class LogixRoutineToCcw : ICcwGraphicalPaste
    {
        public IPastedGraphics LdTextEditorPasteGraphics { get; set; }

        public void DoPaste()
        {
        }
    }

}
