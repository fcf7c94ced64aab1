using System.Collections.Generic;
using SELDALOR.TextBaseLadderEditor;

namespace SELDALOR.GraphicalCopyPaste
{
    /// <summary>
    /// The copy action source which can be recognized by CCW logic
    /// </summary>
    public enum CopySource
    {
        UnKnown,
        LogixDesignerRung,
        LogixDesignerInstruction,
        RsLogix500Rung,
        RsLogix500Instruction,
        LogixDesignerRoutine
    }

    /// <summary>
    /// Interface to check the clipboard formats and determine a copy action source.
    /// </summary>
    public interface ICopiedSourceIdentifier
    {
        /// <summary>
        /// Identify the copy source from the clipboard format collection.
        /// </summary>
        /// <param name="formats"></param>
        /// <returns></returns>
        CopySource IsRecognizedSource(List<string> formats);
    }

    /// <summary>
    /// Interface to instantiate copy/paste object according to the action source.
    /// </summary>
    public interface ICcwGraphicalPasteFactory
    {
        /// <summary>
        /// Returns null for sources that have no handler.
        /// </summary>
        ICcwGraphicalPaste InstantiateGraphicalPaste(CopySource source);
    }

    /// <summary>
    /// Interface to abstract the paste action
    /// </summary>
    public interface ICcwGraphicalPaste
    {
        /// <summary>
        /// Carries the converted text and the rung/instruction flag into the editor. It must be set
        /// before DoPaste is called.
        /// </summary>
        IPastedGraphics LdTextEditorPasteGraphics { get; set; }

        void DoPaste();
    }
}
