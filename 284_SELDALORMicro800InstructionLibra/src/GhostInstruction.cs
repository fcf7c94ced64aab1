namespace SELDALOR.Micro800.InstructionLibrary
{
    using System.Diagnostics;

    /// <summary>
    /// A placeholder instruction that only holds a category, so that the category's tab exists in
    /// the toolbox before any real instruction of it does. The toolbox never shows it.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public class GhostInstruction : InstructionBase
    {
        public GhostInstruction(object editor, string name, string categoryName, string categoryDisplayName)
            : base(editor)
        {
            this.Name = name;
            this.DisplayName = name;
            this.CategoryName = categoryName;
            this.CategoryDisplayName = categoryDisplayName;
        }

        /// <summary>
        /// A placeholder adds nothing to the code being edited.
        /// </summary>
        protected override void AddInstructionOnEditor()
        {
        }
    }
}
