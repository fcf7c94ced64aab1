namespace SELDALOR.CrossReferenceBrowserPackage.ViewModel
{
    using SELDALOR.CrossReferenceBrowserPackage.View;

    /// <summary>
    /// Cross reference types
    /// </summary>
    public enum CrossReferenceType
    {
        /// <summary>
        /// All types of cross reference
        /// </summary>
        [LocalizableDescription("AllTypesCaption", typeof(SELDALOR.Core.Globalization.CrossReferenceBrowser))]
        AllTypes,

        /// <summary>
        /// Variables
        /// </summary>
        [LocalizableDescription("VariableCaption", typeof(SELDALOR.Core.Globalization.CrossReferenceBrowser))]
        Variables,

        /// <summary>
        /// Programs
        /// </summary>
        [LocalizableDescription("ProgramCaption", typeof(SELDALOR.Core.Globalization.CrossReferenceBrowser))]
        Programs,

        /// <summary>
        /// Instruction
        /// </summary>
        [LocalizableDescription("InstructionCaption", typeof(SELDALOR.Core.Globalization.CrossReferenceBrowser))]
        Instructions,

        /// <summary>
        /// Defined Words
        /// </summary>
        [LocalizableDescription("DefineWordCaption", typeof(SELDALOR.Core.Globalization.CrossReferenceBrowser))]
        DefinedWords
    };
}
