/*
 * Holds the clipboard format names that the source identifier matches, ignoring case, to tell
 * Logix Designer and RsLogix 500 copies apart, plus the theme name given to the clipboard
 * converter before pasting.
 */
namespace SELDALOR.GraphicalCopyPaste
{
    /// <summary>
    /// Common constant strings
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Every Logix instruction or rung match also needs this format in the list.
        /// </summary>
        public const string LogixLadderFormat = @"RSLogix5000 Ladder Element Ver";
        public const string LogixInstructionFormat = @"Neutral Text Element";
        public const string LogixInstructionsFormat = @"Neutral Text Multiple Elements";
        public const string LogixRungFormat = @"Neutral Text Rung";
        public const string LogixRungsFormat = @"Neutral Text Multiple Rungs";
        public const string LogixRoutineFormat = @"CF_TEMPEST_ROUTINE_SHALLOWL5X";


        public const string RsLogix500RungFormat = @"RSLibrary Object";
        public const string RsLogix500InstructionsFormat = @"Ladder Multiple Elements";
        public const string RsLogix500InstructionFormat = @"Ladder Element";

        public const string DefaultTheme = "CCW";
    }
}
