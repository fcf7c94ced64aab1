/*
 * Stands in for a lexer token that is not in the text, carrying only an id and a start offset.
 * ParseDataOperator adds these to a line's branch token list to mark where branch text must be
 * inserted or deleted. It then tells them apart from real tokens by their type.
 */
using ActiproSoftware.Text;
using ActiproSoftware.Text.Lexing;

namespace SELDALOR.TextBaseLadderEditor
{
    public class FakeToken : IToken
    {
        private readonly int tokenId;
        private readonly int startOffset;
        public FakeToken(int id, int start)
        {
            this.tokenId = id;
            this.startOffset = start;
        }

        /// <summary>
        /// Nothing else in this token means anything. Contains always returns false, the offset and
        /// length getters return -1, the position and range getters return default values, and the
        /// setters ignore their input.
        /// </summary>
        public bool Contains(TextPosition position)
        {
            return false;
        }

        public bool Contains(int offset)
        {
            return false;
        }

        public int EndOffset
        {
            get { return -1; }
        }

        public TextPosition EndPosition
        {
            get { return new TextPosition(); }
        }

        public int Id
        {
            get { return this.tokenId; }
        }

        public string Key
        {
            get { return string.Empty; }
        }


        public int Length
        {
            get { return -1; }
            set { }
        }

        public int LexicalStateId
        {
            get { return -1; }
        }

        public TextPositionRange PositionRange
        {
            get { return new TextPositionRange(); }
        }

        public int StartOffset
        {
            get { return this.startOffset; }
            set { }
        }

        public TextPosition StartPosition
        {
            get { return new TextPosition(); }
        }

        public TextRange TextRange
        {
            get { return new TextRange(); }
        }
    }
}
