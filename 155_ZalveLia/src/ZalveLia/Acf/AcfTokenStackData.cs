/*
 * Records a piece of source text with its buffer offset, line and column for the parse stack.
 * Instances are read-only after construction. The protected copy constructor lets subclasses start
 * from an existing token, and CreateToken joins a sequence of tokens into one.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ZalveLia.Acf
{
    using Oblelin.Parser;

    public class AcfTokenStackData
        : StackData
    {
        //--------------------------------------------------------------------
        // Construction
        //--------------------------------------------------------------------
        
        public AcfTokenStackData(int pos, int topLine, int leftChar, string text)
        {
            _bufferIndex = pos;
            _lineIndex = topLine;
            _charIndex = leftChar;
            // A null text is stored as an empty string, so Text never returns null.
            _text = text ?? string.Empty;
        }

        protected AcfTokenStackData(AcfTokenStackData original)
        {
            if (original == null)
            {
                throw new ArgumentNullException("original");
            }

            _bufferIndex = original._bufferIndex;
            _lineIndex = original._lineIndex;
            _charIndex = original._charIndex;
            _text = original._text;
        }
        
        //--------------------------------------------------------------------
        // Methods:
        //--------------------------------------------------------------------

        public static AcfTokenStackData CreateToken(IEnumerable<AcfTokenStackData> tokens)
        {
            // A null sequence is treated as empty, which yields a token at offset, line and column
            // 0 with empty text.
            IEnumerable<AcfTokenStackData> list =
                tokens ?? new AcfTokenStackData[0];

            bool first = true;
            int pos = 0;
            int ln = 0;
            int cn = 0;
            StringBuilder textBuilder = new StringBuilder();
            
            foreach (AcfTokenStackData token in list)
            {
                // The position comes only from the first token in enumeration order. Later tokens
                // add their text but do not move the position, and gaps between them are not
                // filled. For example, "a" at 5 and "b" at 9 give "ab" at offset 5.
                if (first)
                {
                    pos = token.BufferIndex;
                    ln = token.LineIndex;
                    cn = token.CharIndex;
                    first = false;
                }

                // A null element in tokens throws NullReferenceException, either here or when its
                // BufferIndex is read.
                textBuilder.Append(token.Text);
            }

            string text = textBuilder.ToString();
            return new AcfTokenStackData(pos, ln, cn, text);
        }
        
        //--------------------------------------------------------------------
        // Properties:
        //--------------------------------------------------------------------

        public int BufferIndex
        {
            get
            {
                return _bufferIndex;
            }
        }

        public int LineIndex
        {
            get
            {
                return _lineIndex;
            }
        }

        public int CharIndex
        {
            get
            {
                return _charIndex;
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
        }

        //--------------------------------------------------------------------
        // Fields:
        //--------------------------------------------------------------------

        private int _bufferIndex;

        private int _lineIndex;

        private int _charIndex;

        private string _text;
    }
}
