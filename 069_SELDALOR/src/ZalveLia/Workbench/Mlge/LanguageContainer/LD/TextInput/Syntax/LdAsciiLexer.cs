namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax
{
    using System;
    using ActiproSoftware.Text;
    using ActiproSoftware.Text.Lexing;
    using SELDALOR.TextBaseLadderEditor;

    /// <summary>
    /// Cuts rung text into LD ASCII tokens. A word is a function when the instructions model knows
    /// its name; a run of words that cannot stand where it is (see UnknownInstructionProc) is one
    /// unknown-instruction token. Numbers, typed literals (T#5s, 16#FF), quoted strings, array
    /// brackets, dots, commas and the optional parameters IN:=n and ENENO:=... have tokens of their
    /// own; any other word is an identifier.
    /// </summary>
    public class LdAsciiLexer : IMergableLexer
    {
        private readonly IInstructionsModel instructionsModel;
        private readonly UnknownInstructionProc unknownInstructionProc;

        public LdAsciiLexer(IInstructionsModel instructionsModel)
        {
            this.instructionsModel = instructionsModel;
            this.unknownInstructionProc = new UnknownInstructionProc(instructionsModel);
        }

        public int ReadToken(ITextBufferReader reader, out int lexicalStateId)
        {
            lexicalStateId = LdAsciiLexicalStateId.Default;
            if (reader.IsAtEnd)
            {
                return (int)LdAsciiToken.DocumentEnd;
            }

            char c = reader.Peek();
            if (c == ' ')
            {
                while (reader.Peek() == ' ') reader.Read();
                return (int)LdAsciiToken.WhiteSpaces;
            }

            if (c == '\t')
            {
                while (reader.Peek() == '\t') reader.Read();
                return (int)LdAsciiToken.Tab;
            }

            if (c == '\r' || c == '\n')
            {
                reader.Read();
                if (c == '\r' && reader.Peek() == '\n') reader.Read();
                return (int)LdAsciiToken.NewLine;
            }

            int start = reader.Offset;
            if (this.unknownInstructionProc.IsUnKnown(reader) && reader.Offset > start)
            {
                return (int)LdAsciiToken.keywordRPExpression;
            }

            reader.Offset = start;
            switch (c)
            {
                case '[': reader.Read(); return (int)LdAsciiToken.LBracket;
                case ']': reader.Read(); return (int)LdAsciiToken.RBracket;
                case ',': reader.Read(); return (int)LdAsciiToken.Comma;
                case '.': reader.Read(); return (int)LdAsciiToken.Dot;
                case '\'':
                    return ReadString(reader);
            }

            string word = PeekWord(reader);
            string upper = word.ToUpperInvariant();
            switch (upper)
            {
                case "BST": return Take(reader, word, LdAsciiToken.keywordBranchStart);
                case "BND": return Take(reader, word, LdAsciiToken.keywordBranchEnd);
                case "NXB": return Take(reader, word, LdAsciiToken.keywordMoreSubBranch);
                case "TRUE": return Take(reader, word, LdAsciiToken.TRUE);
                case "FALSE": return Take(reader, word, LdAsciiToken.FALSE);
                case "?": return Take(reader, word, LdAsciiToken.ParameterInterrogation);
            }

            if (this.instructionsModel != null && this.instructionsModel.IsFunctionName(word))
            {
                return Take(reader, word, LdAsciiToken.keywordSingleExpression);
            }

            if (this.instructionsModel != null && upper.StartsWith(this.instructionsModel.InuptsCount.ToUpperInvariant(), StringComparison.Ordinal))
            {
                return Take(reader, word, LdAsciiToken.InputsCountParameter);
            }

            if (this.instructionsModel != null && upper.StartsWith(this.instructionsModel.EnenoTrue.Substring(0, this.instructionsModel.EnenoTrue.IndexOf('=') + 1).ToUpperInvariant(), StringComparison.Ordinal))
            {
                return Take(reader, word, LdAsciiToken.EnEnoParameter);
            }

            int hash = word.IndexOf('#');
            if (hash > 0)
            {
                // 2#0101, 8#17 and 16#FF are numbers in another base; T#5s, TIME#1h, INT#5 are typed literals.
                return Take(reader, word, IsDigits(word.Substring(0, hash)) ? LdAsciiToken.Conversion : LdAsciiToken.keywordLPExpression);
            }

            // A sign after a name, a number or ']' joins two index terms (a[i+1]); elsewhere it is the sign of a number.
            char previous = reader.PeekReverse();
            bool joins = char.IsLetterOrDigit(previous) || previous == '_' || previous == ']';
            if (char.IsDigit(c) || ((c == '+' || c == '-') && !joins && word.Length > 1 && char.IsDigit(word[1])))
            {
                return ReadNumber(reader);
            }

            if (c == '+' || c == '-')
            {
                reader.Read();
                return (int)LdAsciiToken.Separator;
            }

            // An identifier ends at a dot, so a.b is a field access.
            int length = 0;
            while (length < word.Length && word[length] != '.' && word[length] != '+' && word[length] != '-') length++;
            reader.Offset = start + Math.Max(1, length);
            return (int)LdAsciiToken.identifier;
        }

        private static bool IsDigits(string text)
        {
            if (text.Length == 0) return false;
            foreach (char ch in text)
            {
                if (!char.IsDigit(ch)) return false;
            }

            return true;
        }

        /// <summary>The characters up to a space, a line end, a bracket or a comma, without moving the reader.</summary>
        private static string PeekWord(ITextBufferReader reader)
        {
            int start = reader.Offset;
            var builder = new System.Text.StringBuilder();
            while (!reader.IsAtEnd)
            {
                char ch = reader.Peek();
                if (char.IsWhiteSpace(ch) || ch == '[' || ch == ']' || ch == ',') break;
                builder.Append(reader.Read());
            }

            reader.Offset = start;
            return builder.ToString();
        }

        private static int Take(ITextBufferReader reader, string word, LdAsciiToken token)
        {
            reader.Offset += word.Length;
            return (int)token;
        }

        private static int ReadString(ITextBufferReader reader)
        {
            reader.Read();
            while (!reader.IsAtEnd && reader.Peek() != '\'' && reader.Peek() != '\n')
            {
                reader.Read();
            }

            if (reader.Peek() == '\'') reader.Read();
            return (int)LdAsciiToken.constant;
        }

        private static int ReadNumber(ITextBufferReader reader)
        {
            bool real = false;
            if (reader.Peek() == '+' || reader.Peek() == '-') reader.Read();
            while (char.IsDigit(reader.Peek())) reader.Read();
            if (reader.Peek() == '.')
            {
                int dot = reader.Offset;
                reader.Read();
                if (char.IsDigit(reader.Peek()))
                {
                    real = true;
                    while (char.IsDigit(reader.Peek())) reader.Read();
                }
                else
                {
                    reader.Offset = dot;
                }
            }

            if (reader.Peek() == 'e' || reader.Peek() == 'E')
            {
                int exponent = reader.Offset;
                reader.Read();
                if (reader.Peek() == '+' || reader.Peek() == '-') reader.Read();
                if (char.IsDigit(reader.Peek()))
                {
                    real = true;
                    while (char.IsDigit(reader.Peek())) reader.Read();
                }
                else
                {
                    reader.Offset = exponent;
                }
            }

            return (int)(real ? LdAsciiToken.RealNumber : LdAsciiToken.IntegerNumber);
        }
    }
}
