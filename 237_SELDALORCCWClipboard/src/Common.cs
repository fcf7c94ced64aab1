/*
 * Shared constants for the conversion: the custom clipboard format name and theme, RSLogix 500
 * rung markers, neutral branch and parameter characters with their ASCII keyword replacements,
 * quote characters, and tag-name patterns.
 */
using System.Collections.Generic;

namespace SELDALOR.CCWClipboard
{
    public static class Common
    {
        public const string CcwClipboardFormatName = "SELDALOR.Theme.R11";
        public const string CcwTheme = "CCW";

        public const string RsLogix500GraphicStartSymbol = "SOR";
        public const string RsLogix500GraphicEndSymbol = "EOR";

        /// <summary>
        /// Each ASCII branch keyword is four characters including its trailing space;
        /// NeutralTextToAsciiTextConvertor relies on this length when it shifts positions after a
        /// replacement.
        /// </summary>
        public const string AsciiBranchStart = "BST ";
        public const string AsciiBranchEnd = "BND ";
        public const string AsciiNextBranch = "NXB ";
        public const char NeutralBranchStart = '[';
        public const char NeutralBranchEnd = ']';
        public const char NeutralParameterStart = '(';
        public const char NeutralParameterEnd = ')';
        public const char NeutralSeparatorForSubBranch = ',';
        /// <summary>
        /// Neutral text wraps string parameters in double quotes; CCW text uses single quotes.
        /// </summary>
        public const string NeturalSepartorForParameters = "\"";
        public const string CcwSepartorForParameters = "'";

        public const string Logix500KeywordEnd = "END";
        public const char PoundKey = '#';
        public const char SlashCharacter = '/';
        public const char ColonCharacter = ':';
        public const char UnderscoreCharacter = '_';
        public const string SpaceCharacter = " ";

        public const string ArrayStart = "[";
        public const string ArrayEnd = "]";
        public const char DotCharacter = '.';
        public const string SlashString = "/";
        public const int ArrayLeastLength = 3;

        public const string Underscore = "_";
        public const string DuplicateUnderscore = "__";
        public const string UnknownPrefix = "UNK:";
        public const string UnknownInstructionInLogix = "UNK ";
        public const string Apostrophe = "'";
        public const string ClipboardFormatForLogix5000 = "RSLogix5000 Ladder Element";
        public const string ClipboardFormatForLogixDesigner = "Logix Designer Ladder Element";
        /// <summary>
        /// Each read builds a new list, so a caller can change it without affecting others. The
        /// patterns match file-style addresses such as "N7:0" or "ST10:2".
        /// </summary>
        public static List<string> TagNameConvertToArrayWhiteList => new List<string>{@"^B[_0-9]+:.*", @"^N[_0-9]+:.*", @"^A[_0-9]+:.*", @"^F[_0-9]+:.*", @"^ST[_0-9]+:.*",@"^L[_0-9]+:.*"};
        /// <summary>
        /// Matches input and output addresses that have a member after a dot and a bit after a
        /// slash, such as "I1:0.Data/3".
        /// </summary>
        public static List<string> TagNameConvertDotToUnderScoreWhiteList => new List<string>{@"^I[0-9]*:.*\.[_a-zA-Z0-9]*/.*", @"^O[0-9]*:.*\.[_a-zA-Z0-9]*/.*"};
    }
    
    
    
}
