/*
 * Holds shared state for instruction libraries: the editor view and language container passed to
 * each derived library, a FixedGroupCount that derived classes set, and an Updated event raised
 * through OnUpdated when the list changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Control;
using SELDALOR.InstructionLibrary.Interop;

namespace SELDALOR.Micro800.InstructionLibrary
{
    public abstract class InstructionLibraryBase : ILanguageInstructionLibrary
    {
        public int FixedGroupCount { get; protected set; }

        [SuppressMessage("Resharper", "FieldCanBeMadeReadOnly.Global")]
        protected object EditorView;

        [SuppressMessage("Resharper", "FieldCanBeMadeReadOnly.Global")]
        protected IAcfLanguageContainer LanguageContainer;

        protected InstructionLibraryBase(object editor, IAcfLanguageContainer container)
        {
            EditorView = editor;
            LanguageContainer = container;
        }

        public abstract IEnumerable<IInstruction> GetInstructions();

        public event EventHandler Updated;

        protected void OnUpdated(EventArgs e)
        {
            // Copying to a local means a handler removed after the null check cannot turn the call
            // into a null dereference.
            var handler = Updated;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
