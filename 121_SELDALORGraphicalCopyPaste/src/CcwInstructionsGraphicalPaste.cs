using SELDALOR.TextBaseLadderEditor;

namespace SELDALOR.GraphicalCopyPaste
{
    /// <summary>
    /// Static/core logic class for sharing common codes between CCW paste for Logix and RS Logix 500
    /// </summary>
    public abstract class CcwInstructionsGraphicalPaste : ICcwGraphicalPaste
    {
        /// <summary>
        /// Set by the caller before DoPaste. When it is left null, DoPaste does nothing.
        /// </summary>
        public IPastedGraphics LdTextEditorPasteGraphics { get; set; }

        /// <summary>
        /// Do paste action.
        /// </summary>
        public virtual void DoPaste()
        {
            if (LdTextEditorPasteGraphics == null) return;

            LdTextEditorPasteGraphics.Do();
        }
    }
}
