/*
 * Produces a fixed set of eleven placeholder instructions that take no data from any stencil. Each
 * GhostInstruction gets a constant name and the English and localized category names that
 * InstructionResourceCategory returns for one instruction name, such as "MC_Halt" or "HSC". That
 * way each placeholder is filed under the same category as that instruction. GetInstructions
 * builds the list anew on every call.
 */
namespace SELDALOR.Micro800.InstructionLibrary
{
    using System.Collections.Generic;

    using ZalveLia.Acf.Control;

    using SELDALOR.InstructionLibrary.Interop;

    /// <summary>
    /// Represents the ghost instruction library.
    /// </summary>
    public class GhostInstructionLibrary : InstructionLibraryBase
    {
        /// <summary>
        /// Initializes a new instance of the GhostInstructionLibrary class.
        /// </summary>
        /// <param name="editor">The editor object of the hosted app.</param>
        /// <param name="container">The language container.</param>
        public GhostInstructionLibrary(object editor, IAcfLanguageContainer container)
            : base(editor, container)
        {
        }

        /// <summary>
        /// Gets the instructions.
        /// </summary>
        /// <returns><see cref="IEnumerable{IInstruction}"/></returns>
        public override IEnumerable<IInstruction> GetInstructions()
        {
            // These local constants become the instruction names. They are only distinct labels
            // and carry no other meaning.
            const string GhostInstruction1 = "GhostInstruction1";
            const string GhostInstruction2 = "GhostInstruction2";
            const string GhostInstruction3 = "GhostInstruction3";
            const string GhostInstruction4 = "GhostInstruction4";
            const string GhostInstruction5 = "GhostInstruction5";
            const string GhostInstruction6 = "GhostInstruction6";
            const string GhostInstruction7 = "GhostInstruction7";
            const string GhostInstruction8 = "GhostInstruction8";
            const string GhostInstruction9 = "GhostInstruction9";
            const string GhostInstruction10 = "GhostInstruction10";
            const string GhostInstruction11 = "GhostInstruction11";

            // The list keeps the order written here, so GhostInstruction3 comes after
            // GhostInstruction5, and callers receive the instructions in that order. Every entry
            // passes the same editor view. Each entry then takes two category lookups for its
            // instruction name: the first for the English category name and the second for the
            // localized one.
            List<IInstruction> instructions = new List<IInstruction>()
            {
                new GhostInstruction(this.EditorView, GhostInstruction1, InstructionResourceCategory.GetInstructionEngCategoryName("MC_AbortTrigger"), InstructionResourceCategory.GetInstructionLocalizedCategoryName("MC_AbortTrigger")),
                new GhostInstruction(this.EditorView, GhostInstruction2, InstructionResourceCategory.GetInstructionEngCategoryName("MC_Halt"), InstructionResourceCategory.GetInstructionLocalizedCategoryName("MC_Halt")),
                new GhostInstruction(this.EditorView, GhostInstruction4, InstructionResourceCategory.GetInstructionEngCategoryName("MC_Power"), InstructionResourceCategory.GetInstructionLocalizedCategoryName("MC_Power")),
                new GhostInstruction(this.EditorView, GhostInstruction5, InstructionResourceCategory.GetInstructionEngCategoryName("MC_ReadParameter"),InstructionResourceCategory.GetInstructionLocalizedCategoryName("MC_ReadParameter")),
                new GhostInstruction(this.EditorView, GhostInstruction3, InstructionResourceCategory.GetInstructionEngCategoryName("LCD_REM"),InstructionResourceCategory.GetInstructionLocalizedCategoryName("LCD_REM")),
                new GhostInstruction(this.EditorView, GhostInstruction6, InstructionResourceCategory.GetInstructionEngCategoryName("RCP"), InstructionResourceCategory.GetInstructionLocalizedCategoryName("RCP")),
                new GhostInstruction(this.EditorView, GhostInstruction7, InstructionResourceCategory.GetInstructionEngCategoryName("AWA"),InstructionResourceCategory.GetInstructionLocalizedCategoryName("AWA")),
                new GhostInstruction(this.EditorView, GhostInstruction8, InstructionResourceCategory.GetInstructionEngCategoryName("HSC"),InstructionResourceCategory.GetInstructionLocalizedCategoryName("HSC")),
                new GhostInstruction(this.EditorView, GhostInstruction9, InstructionResourceCategory.GetInstructionEngCategoryName("MSG_CIPGENERIC"),InstructionResourceCategory.GetInstructionLocalizedCategoryName("MSG_CIPGENERIC")),
                new GhostInstruction(this.EditorView, GhostInstruction10, InstructionResourceCategory.GetInstructionEngCategoryName("SOCKET_ACCEPT"),InstructionResourceCategory.GetInstructionLocalizedCategoryName("SOCKET_ACCEPT")),
                new GhostInstruction(this.EditorView, GhostInstruction11, InstructionResourceCategory.GetInstructionEngCategoryName("STIS"),InstructionResourceCategory.GetInstructionLocalizedCategoryName("STIS")),
            };

            // A fresh list is returned each time, so a caller may add to it, sort it or change its
            // items without affecting later calls.
            return instructions;
        }
    }
}
