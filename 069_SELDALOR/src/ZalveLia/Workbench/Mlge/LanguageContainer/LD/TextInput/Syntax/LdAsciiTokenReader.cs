/*
 * Feeds the parser tokens with whitespace and tab tokens removed, and adds each token it hands out
 * to TokenList.Tokens.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax
{
    using ActiproSoftware.Text;
    using ActiproSoftware.Text.Lexing;
    using ActiproSoftware.Text.Parsing.LLParser.Implementation;
    using SELDALOR.TextBaseLadderEditor;

    /// <summary>
    /// A token reader for the LD ASCII grammar.
    /// </summary>
    public class LdAsciiTokenReader : MergableTokenReader
    {
        public LdAsciiTokenReader(ITextBufferReader reader, IMergableLexer rootLexer) : base(reader, rootLexer)
        {
        }

        protected override IToken GetNextToken()
        {
            // A read starting at offset 0 is a new pass, so the previous pass's tokens are cleared
            // rather than appended twice.
            if (base.Offset == 0)
            {
                TokenList.Tokens.Clear();
            }

            IToken nextToken = base.GetNextToken();
            while (!base.IsAtEnd)
            {
                int id = nextToken.Id;
                // Ids 1 and 0x18 are Whitespace and Tab in TokenId; they are skipped and the next
                // token is read.
                if ((id == 1) || (id == 0x18))
                {
                    nextToken = base.GetNextToken();
                    continue;
                }
                TokenList.Tokens.Add(nextToken);
                return nextToken;
            }
            // Once the reader is at its end, the last token read is recorded and returned even if
            // it is whitespace or a tab.
            TokenList.Tokens.Add(nextToken);
            return nextToken;
        }
    }
}
