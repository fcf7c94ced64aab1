// Stand-in for the MicroLogix 1000 grammar tables. The real class is the output of the parser
// generator (the DFA table and the lexer table of the MicroLogix 1000 program grammar, as int
// streams read by Oblelin.Parser's DfaTable and Lexer); it is not in the tree and cannot be
// rebuilt from the sources here. Asking for a table says so, instead of parsing with a wrong one.
using System;

namespace ZalveLia.MLConverter.MicroLogix1000Parser
{
    internal static class MicroLogix1000ParserDataTable
    {
        private const string Missing = "The generated MicroLogix 1000 grammar tables are not part of this build.";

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
