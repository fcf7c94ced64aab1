// Stand-in for the lexing part of the syntax-editor control library (ActiproSoftware.Text.Lexing):
// tokens, token id providers and the lexer contract. A language's own lexer cuts the text; this code
// only runs it and keeps the tokens.
using System;
using System.Collections.Generic;

namespace ActiproSoftware.Text.Lexing
{
    public interface IToken
    {
        int Id { get; }
        string Key { get; }
        int LexicalStateId { get; }
        int StartOffset { get; }
        int EndOffset { get; }
        int Length { get; }
        TextPosition StartPosition { get; }
        TextPosition EndPosition { get; }
        TextPositionRange PositionRange { get; }
        TextRange TextRange { get; }
        bool Contains(int offset);
        bool Contains(TextPosition position);
    }

    public interface ILexer { }

    /// <summary>A lexer that reads one token at a time from a character reader.</summary>
    public interface IMergableLexer : ILexer
    {
        /// <summary>Reads the token at the reader's offset, leaves the reader after it and returns its id and
        /// lexical state; at the end of the text it returns the end token, of length zero.</summary>
        int ReadToken(ITextBufferReader reader, out int lexicalStateId);
    }

    public interface ITokenIdProvider
    {
        int MinId { get; }
        int MaxId { get; }
        bool ContainsId(int id);
        string GetDescription(int id);
        string GetKey(int id);
    }
}

namespace ActiproSoftware.Text.Lexing.Implementation
{
    public abstract class TokenIdProviderBase : ITokenIdProvider
    {
        public abstract int MinId { get; }
        public abstract int MaxId { get; }
        public abstract bool ContainsId(int id);
        public abstract string GetDescription(int id);
        public abstract string GetKey(int id);
    }

    /// <summary>A token cut from a text, with its positions in that text.</summary>
    public class SimpleToken : IToken
    {
        private readonly ITextSnapshot snapshot;
        private readonly string text;

        public SimpleToken(int id, int lexicalStateId, int startOffset, int endOffset, string text, ITextSnapshot snapshot)
        {
            Id = id;
            LexicalStateId = lexicalStateId;
            StartOffset = startOffset;
            EndOffset = endOffset;
            this.text = text;
            this.snapshot = snapshot;
        }

        public int Id { get; private set; }
        public string Key { get { return string.Empty; } }
        public int LexicalStateId { get; private set; }
        public int StartOffset { get; private set; }
        public int EndOffset { get; private set; }
        public int Length { get { return EndOffset - StartOffset; } }
        public TextRange TextRange { get { return new TextRange(StartOffset, EndOffset); } }
        public TextPosition StartPosition { get { return ToPosition(StartOffset); } }
        public TextPosition EndPosition { get { return ToPosition(EndOffset); } }
        public TextPositionRange PositionRange { get { return new TextPositionRange(StartPosition, EndPosition); } }
        public bool Contains(int offset) { return offset >= StartOffset && offset < EndOffset; }
        public bool Contains(TextPosition position) { return Contains(snapshot != null ? snapshot.PositionToOffset(position) : -1); }

        private TextPosition ToPosition(int offset)
        {
            if (snapshot != null) return snapshot.OffsetToPosition(offset);
            int line = 0, character = 0;
            for (int i = 0; i < offset && i < text.Length; i++)
            {
                if (text[i] == '\n') { line++; character = 0; } else character++;
            }
            return new TextPosition(line, character);
        }

        public override string ToString() { return Id + "@" + StartOffset + "-" + EndOffset; }
    }

    /// <summary>Runs a lexer over a whole text.</summary>
    public static class LexerRunner
    {
        public static List<IToken> Tokenize(IMergableLexer lexer, string text, ITextSnapshot snapshot = null)
        {
            var tokens = new List<IToken>();
            var reader = new ActiproSoftware.Text.Implementation.StringBufferReader(text);
            while (true)
            {
                int start = reader.Offset;
                int state;
                int id = lexer.ReadToken(reader, out state);
                if (reader.Offset < start) reader.Offset = start;
                tokens.Add(new SimpleToken(id, state, start, reader.Offset, text, snapshot));
                if (reader.Offset == start) break;
            }
            return tokens;
        }
    }
}
