namespace SELDALOR.Micro800.InstructionLibrary
{
    using System.Collections.Generic;

    using ZalveLia.Acf.Control;

    using SELDALOR.InstructionLibrary.Interop;

    /// <summary>
    /// Holds the place of the user-defined category: one ghost instruction, so the category is
    /// known before the project has a function or function block of its own, and the toolbox
    /// shows it as soon as one is added.
    /// </summary>
    public class UserDefinedInstructionLibrary : InstructionLibraryBase
    {
        private const string UserDefinedGhostInstruction = "UserDefinedGhostInstruction";

        public UserDefinedInstructionLibrary(object editor, IAcfLanguageContainer container)
            : base(editor, container)
        {
        }

        public override IEnumerable<IInstruction> GetInstructions()
        {
            return new List<IInstruction>
            {
                new GhostInstruction(this.EditorView, UserDefinedGhostInstruction, AcfInstructionLibrary.UserDefinedCategoryName, AcfInstructionLibrary.UserDefinedCategoryName)
            };
        }
    }
}
