// Stand-in for the LD (QLD) language container grammar tables. The real class is the output of the
// parser generator (the DFA table and the lexer table of the grammar, as int streams read by
// Oblelin.Parser's InitDfaTable and InitLexer); it is not in the tree and cannot be rebuilt from
// the sources here. Asking for a table says so, instead of parsing with a wrong one.
using System;

namespace ZalveLia.ObviFen.Grammars.LDLanguageContainerParser
{
    internal static class LDLanguageContainerParserDataTable
    {
        private const string Missing = "The generated LD (QLD) language container grammar tables are not part of this build.";

        public static int[] GetDfaTable()
        {
            throw new NotSupportedException(Missing);
        }

        public static int[] GetLexTable()
        {
            throw new NotSupportedException(Missing);
        }
    }
}
