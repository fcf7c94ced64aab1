// Tables of the STF frame grammar, as Oblelin.Parser's InitDfaTable and InitLexer read them: the
// LALR(1) DFA table and the lexer table (white space ignored). They were made once from the
// grammar below, which follows what Isa5StfFrameGenerator writes: the POU's kind and name, the
// body text of its language container (with the ID_MAX block after it), and the closing keyword.
//
//  Terminals: IDENT an identifier, BODY the body text up to END_PROGRAM or END_FUNCTION(_BLOCK),
//  the other terminals are their names.
    //    1  stf_frame -> pou_kind pou_name stf_body pou_end
    //    2  pou_kind -> PROGRAM
    //    3  pou_kind -> FUNCTION_BLOCK
    //    4  pou_kind -> FUNCTION
    //    5  pou_name -> IDENT
    //    6  stf_body -> (empty)
    //    7  stf_body -> BODY
    //    8  pou_end -> END_PROGRAM
    //    9  pou_end -> END_FUNCTION_BLOCK
    //   10  pou_end -> END_FUNCTION
namespace ZalveLia.ObviFen.Grammars.StfFrameParser
{
    internal static class StfFrameParserDataTable
    {
        public static int[] GetDfaTable()
        {
            return (int[])Dfa.Clone();
        }

        public static int[] GetLexTable()
        {
            return (int[])Lex.Clone();
        }

        private static readonly int[] Dfa =
        {
            4, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 14, 0, 3, 10, 5, -1, -1, 1, 1, 3, 0, 1, 2,
            4, 0, 1, 3, 5, 0, 1, 11, 1, 0, 1, 12, 2, 0, 0, 0, 0, 0, 0, 0, 0, 1, 10, 5,
            -1, -1, 3, 9, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 10, 5, -1, -1,
            1, 7, 7, 0, 0, 0, 0, 0, 1, 13, 6, 0, 0, 0, 0, 0, 0, 1, 10, 5, -1, -1, 2, 7,
            2, 1, 12, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 10, 5, -1, -1, 2, 7, 3, 1,
            12, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 10, 5, -1, -1, 2, 7, 4, 1, 12, 0,
            0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 4, 10, 5, -1, -1, 2, 4, 6, 0, 14, 0, 2, 5,
            6, 0, 14, 0, 2, 6, 6, 0, 14, 0, 1, 8, 9, 0, 0, 0, 0, 0, 0, 0, 1, 14, 8, 0,
            0, 0, 0, 4, 10, 5, -1, -1, 2, 4, 5, 1, 13, 0, 2, 5, 5, 1, 13, 0, 2, 6, 5, 1,
            13, 0, 2, 8, 5, 1, 13, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 3, 10, 5, -1, -1,
            1, 4, 11, 0, 1, 5, 12, 0, 1, 6, 13, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 15, 10, 0,
            0, 3, 10, 5, -1, -1, 2, 4, 7, 1, 14, 0, 2, 5, 7, 1, 14, 0, 2, 6, 7, 1, 14, 0,
            0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 10, 5, -1, -1, 2, 9, 1, 4, 11, 0, 0, 0,
            0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 10, 5, -1, -1, 2, 9, 8, 1, 15, 0, 0, 0, 0, 0,
            0, 0, 0, 0, 0, 0, 0, 1, 10, 5, -1, -1, 2, 9, 9, 1, 15, 0, 0, 0, 0, 0, 0, 0,
            0, 0, 0, 0, 0, 1, 10, 5, -1, -1, 2, 9, 10, 1, 15, 0, 0, 0, 0, 0, 0, 0, 0, 0,
            0, 0,
        };

        private static readonly int[] Lex =
        {
            4, 0, 0, 0, 0, 0, 0, 0, 0, 1, 10, 0, 5, 0, 1, 2147483647, 7, 0, 4, 2, 0, 32, 2, 0,
            9, 2, 0, 13, 2, 0, 10, 1, 9, 1, 7, 80, 82, 79, 71, 82, 65, 77, 2, 9, 1, 14, 70, 85,
            78, 67, 84, 73, 79, 78, 95, 66, 76, 79, 67, 75, 3, 9, 1, 8, 70, 85, 78, 67, 84, 73, 79, 78,
            4, 9, 1, 11, 69, 78, 68, 95, 80, 82, 79, 71, 82, 65, 77, 5, 9, 1, 18, 69, 78, 68, 95, 70,
            85, 78, 67, 84, 73, 79, 78, 95, 66, 76, 79, 67, 75, 6, 9, 1, 12, 69, 78, 68, 95, 70, 85, 78,
            67, 84, 73, 79, 78, 7, 6, 0, 2, 7, 0, 3, 4, 0, 97, 122, 4, 0, 65, 90, 2, 0, 95, 5,
            0, 0, 2147483647, 7, 0, 4, 4, 0, 97, 122, 4, 0, 65, 90, 2, 0, 95, 4, 0, 48, 57, 8, 6, 0,
            2, 11, 3, 0, 7, 0, 2, 7, 0, 4, 2, 0, 32, 2, 0, 9, 2, 0, 13, 2, 0, 10, 7, 0,
            2, 9, 0, 11, 69, 78, 68, 95, 80, 82, 79, 71, 82, 65, 77, 9, 0, 12, 69, 78, 68, 95, 70, 85,
            78, 67, 84, 73, 79, 78, 5, 0, 0, 2147483647, 11, 3, 0, 7, 0, 2, 9, 0, 11, 69, 78, 68, 95, 80,
            82, 79, 71, 82, 65, 77, 9, 0, 12, 69, 78, 68, 95, 70, 85, 78, 67, 84, 73, 79, 78, 9, 24, 0,
            0, 1, 0, 0,
        };
    }
}
