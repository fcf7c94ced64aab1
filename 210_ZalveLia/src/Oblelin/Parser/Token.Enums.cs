/*
 * Token kind enums for the parser; TR_ERR_TOK is fixed at 4, skipping 3.
 */
namespace Oblelin.Parser
{
   internal enum TRType { TR_UNDEF, TR_CELL_SEQ, TR_TXT_TOK, TR_ERR_TOK = 4 };
   internal enum ETokenType { _NUL_TOK, _EOF_TOK, _ERR_TOK, _EXPR_TOK, _TEXT_TOK };
}
