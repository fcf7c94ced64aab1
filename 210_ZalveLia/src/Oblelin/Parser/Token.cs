/*
 * Builds a tree of matchers from an int array image and runs it over a text. Create reads the type
 * code at a position and makes the matching class. Init reads that token's slots, builds any
 * children from the images that follow, and returns the number of ints consumed so callers can
 * step to the next image. SetText passes the text down the tree, and Parse matches from the offset
 * given by SetTextStartOffs, leaving the match length in Size. Composite tokens place each child
 * by setting its offset, so the order is Init, SetText, then Parse.
 */
using Oblelin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Oblelin.Parser
{
    /*
        Token's sequence in the stream
    */
    abstract class Token
    {
        #region Private data members
        /// <summary>
        /// Match length in chars from the last Parse; Reset sets it to 0.
        /// </summary>
        private int m_nTokenSize;
        private string m_psText;
        private int m_nTextLength;
        /// <summary>
        /// Text position where the next Parse starts; composite tokens set it on their children.
        /// </summary>
        private int m_nStartTextOffs;
        /// <summary>
        /// Set from the slot after the type code, in the images that carry one; nonzero means
        /// keyword.
        /// </summary>
        private bool m_bIsKeyword;
        #endregion

        #region Protected constant data members
        /// <summary>
        /// Type codes that open each token image; CreateUninitialized maps them to classes. Code 0,
        /// code 1 and the unlisted values between 13 and 24 give no token.
        /// </summary>
        protected const int NULL_TOKEN_IMAGE = 0;
        protected const int ARRAY_TOKEN_TYPE_IMAGE = 1;
        protected const int CHAR_TOKEN_TYPE_IMAGE = 2;
        protected const int ANY_CHAR_TOKEN_TYPE_IMAGE = 3;
        protected const int CHAR_RANGE_TOKEN_TYPE_IMAGE = 4;
        protected const int LOOP_TOKEN_TYPE_IMAGE = 5;
        protected const int LIST_TOKEN_TYPE_IMAGE = 6;
        protected const int OR_TOKEN_TYPE_IMAGE = 7;
        protected const int OR_EXT_TOKEN_TYPE_IMAGE = 8;
        protected const int STRING_TOKEN_TYPE_IMAGE = 9;
        protected const int NC_STRING_TOKEN_TYPE_IMAGE = 10;
        protected const int EXTENDED_TOKEN_TYPE_IMAGE = 11;
        protected const int DOUBLE_STRING_TOKEN = 12;
        protected const int DOUBLE_CHAR_TOKEN = 13;
        protected const int EOF_TOKEN_TYPE_IMAGE = 24;
        protected const int ERR_TOKEN_TYPE_IMAGE = 25;
        protected const int TXT_TOKEN_TYPE_IMAGE = 26;
        #endregion

        #region ================== Overridable Methods
        /// <summary>
        /// Parse matches at the current start offset and reports success, with the length in Size.
        /// Init builds the token from the image at nStartPos and returns how many ints it consumed,
        /// children included.
        /// </summary>
        public abstract bool Parse();
        public abstract int Init(int[] pStream, int nStartPos);
        protected abstract int GetTypeImage();
        protected abstract int InitLocalData(int[] pStream, int nStartPos);
        #endregion

        #region Constructor
        
        public Token()
        {
            m_nTokenSize = 0;
            m_psText = null;
            m_nStartTextOffs = 0;
            m_nTextLength = 0;
            m_bIsKeyword = false;
        }
        #endregion

        #region Primary Methods
        
        /// <summary>
        /// The stored text and its length bound every match; composite tokens forward the text to
        /// their children.
        /// </summary>
        public virtual void SetText(string sText, int nLength) 
        {
            m_psText = sText;
            m_nTextLength = sText.Length;
        }
        
        public virtual string GetText()
        {
            return m_psText;
        }

        /// <summary>
        /// Offsets up to and including the text length are accepted, so the end of the text is a
        /// legal start where only an empty match can succeed. For a 3-char text, 3 is accepted,
        /// while 4 is rejected and the offset is left unchanged.
        /// </summary>
        public virtual bool SetTextStartOffs(int nOffs)
        {
            if (nOffs <= GetTextLength())
            {
                m_nStartTextOffs = nOffs;
                return true;
            }
            return false;
        }

        public virtual bool IsKeyword
        {
            get { return m_bIsKeyword; }
            set { m_bIsKeyword = value; }
        }

        public int Size 
        {
            get { return m_nTokenSize; }
            set { m_nTokenSize = value; }
        }
        #endregion

        #region Auxiliary Methods

        /// <summary>
        /// The bool from Parse is dropped and Size is returned. A Loop whose low count is 0 can
        /// succeed with Size 0, so a return of 0 does not tell an empty match from a failure.
        /// </summary>
        public virtual int Parse(int nOffs)
        {            
            SetTextStartOffs(nOffs);
            Parse();
            return Size;
        }
        /// <summary>
        /// Every class here except HelperToken reports the expression token type.
        /// </summary>
        public virtual ETokenType GetEType() 
        {
            return ETokenType._EXPR_TOK;
        }
        /// <summary>
        /// Only StringToken accepts a char set; ArrayToken offers it to its children.
        /// </summary>
        public virtual bool AssignCharSet(Token oCharSetTok)
        {
            // For keywords only
            return false;
        }
        #endregion
        
        #region Token Creation Methods

        /// <summary>
        /// Returns the number of ints consumed: for example, a Char image [2, 0, c] returns 3. For
        /// a code with no class, such as 0, tok is null and 1 is returned, so the caller steps over
        /// that single slot.
        /// </summary>
        public static int Create(int[] pStream, int nStartPos, out Token tok)
		{ 
			int nStreamOffset = 0;
			tok = CreateUninitialized(pStream, nStartPos);
			if(tok != null)
			{ 				
				nStreamOffset = tok.Init(pStream, nStartPos);
			} 
            else
            {
                nStreamOffset = 1;
            }
			return nStreamOffset;
		}

		/// <summary>
		/// Reads only the type code, so the caller must still call Init. Codes without a class give
		/// null, and the composite Init methods call Init on the result at once, so every child
		/// image must begin with a mapped code.
		/// </summary>
		internal static Token CreateUninitialized(int[] pStream, int nStartPos)
		{
			Token pTok = null;

			int nTokenType = (int)pStream[nStartPos];				
			if (nTokenType == NULL_TOKEN_IMAGE)
			{ // help image token.
				pTok = null;
			}
			else if (nTokenType == CHAR_TOKEN_TYPE_IMAGE)
			{ pTok = new CharToken();
			} 
			else if (nTokenType == ANY_CHAR_TOKEN_TYPE_IMAGE)
			{ pTok = new AnyCharToken();
			} 
			else if (nTokenType == CHAR_RANGE_TOKEN_TYPE_IMAGE)
			{ pTok = new CharRangeToken();
			} 
			else if (nTokenType == LOOP_TOKEN_TYPE_IMAGE)
			{ pTok = new LoopToken(); 
			} 
			else if (nTokenType == LIST_TOKEN_TYPE_IMAGE)
			{ pTok = new ListToken();
			} 
			else if (nTokenType == OR_TOKEN_TYPE_IMAGE)
			{ pTok = new OrToken();
			} 
			else if (nTokenType == OR_EXT_TOKEN_TYPE_IMAGE)
			{ pTok = new OrTokenExt();
			} 
			else if (nTokenType == STRING_TOKEN_TYPE_IMAGE)
			{ pTok = new StringToken();
			} 
			else if (nTokenType == NC_STRING_TOKEN_TYPE_IMAGE)
			{ pTok = new NcStringToken();
			} 
			else if (nTokenType == DOUBLE_STRING_TOKEN)
			{ pTok = new DoubleStringToken();
			} 
			else if (nTokenType == DOUBLE_CHAR_TOKEN)
			{ pTok = new DoubleCharToken();
			} 
			else if (nTokenType == EXTENDED_TOKEN_TYPE_IMAGE)
			{ pTok = new ExtToken();
			} 
			else if (nTokenType == EOF_TOKEN_TYPE_IMAGE)
			{ pTok = new HelperToken();
			} 
			else if (nTokenType == ERR_TOKEN_TYPE_IMAGE)
			{ pTok = new HelperToken();
			} 
			else if (nTokenType == TXT_TOKEN_TYPE_IMAGE)
			{ pTok = new HelperToken();
			}

			return pTok;
		}
        #endregion

		#region Protected methods

		protected virtual int GetTextStartOffs()
		{
			return m_nStartTextOffs;
		}        

		/// <summary>
		/// Parse implementations call this first, so a failed match does not leave the previous
		/// Size in place.
		/// </summary>
		protected virtual void Reset()
		{
			Size = 0;			
		}

		protected int GetTextLength()
		{
			return m_nTextLength;
		}
        #endregion
    }

    /// <summary>
    /// Base for tokens with an ordered child list. The subclass's InitLocalData fills m_arr with
    /// null slots for the count in the image, and Init then fills them in order from the child
    /// images that follow the header.
    /// </summary>
    abstract class ArrayToken : Token
    {
        protected List<Token> m_arr = new List<Token>();

        public ArrayToken()
        {
        }
        
        public void Clear()
        {
            m_arr.Clear();
        }

        #region Override methods
        /// <summary>
        /// Every child in m_arr must be non-null, so this has to run after Init.
        /// </summary>
        public override void SetText(string sText, int nLength)
        {
            base.SetText(sText, nLength);
            for (int i = 0; i < m_arr.Count; i++)
            {
                m_arr[i].SetText(sText, nLength);
            }
        }

        /// <summary>
        /// All or nothing: children are offered the char set in order until one refuses, and then
        /// every child is given null, which undoes the earlier assignments. A list of two
        /// StringTokens accepts, while one holding a CharToken refuses and ends with no char set
        /// anywhere. An empty list returns true.
        /// </summary>
        public override bool AssignCharSet(Token pCharSetTok)
        {
            bool tempFlag = true;
            int i = 0;
            while (tempFlag && i < m_arr.Count)
            {
                tempFlag = m_arr[i].AssignCharSet(pCharSetTok);
                i++;
            }
            if (!tempFlag)
            {
                for (i = 0; i < m_arr.Count; i++)
                {
                    m_arr[i].AssignCharSet(null);
                }
            }
            return tempFlag;
        }

        /// <summary>
        /// InitLocalData clears the list in the subclasses here, so tokens added before Init are
        /// dropped.
        /// </summary>
        public virtual void Add(Token tok)
        {
            m_arr.Add(tok);
        }

        /// <summary>
        /// Each child image starts right after the previous one. For example, [6, 0, 2, 2, 0, c, 3,
        /// 0] is a List header of 3 ints, a Char child of 3 ints at offset 3 and an AnyChar child
        /// of 2 ints at offset 6, so Init returns 8.
        /// </summary>
        public override int Init(int[] pStream, int nStartPos)
        {
            int nOffs = InitLocalData(pStream, nStartPos);

            for (int i = 0; i < m_arr.Count; i++)
            {
                int nImageOffs = nStartPos + nOffs;               
                Token tok = CreateUninitialized(pStream, nImageOffs);
                SetAt(i,tok);

                nOffs += tok.Init(pStream, nImageOffs);
            }

            return nOffs;
        }

        protected virtual void SetAt(int nIndex, Token tok)
        {
            m_arr[nIndex] = tok;            
        }
        #endregion        
    }

    class CharToken : Token
    {
        /// <summary>
        /// Matches one given char at the start offset; its image is [2, keyword, char code], 3
        /// ints.
        /// </summary>
        private char m_char;

        public CharToken()
        {
            m_char = '\0';
        }
        public void SetChar(char value)
        {
            m_char = value;
        }

        public char GetChar()
        {
            return m_char;
        }        
        
        public override bool Parse()
        {
            Reset();

            // The offset check turns the end of the text into a failure rather than an index
            // error.
            if (GetTextStartOffs() < GetTextLength() && m_char == GetText()[GetTextStartOffs()])
            {
                Size = 1;
                return true;
            }
            return false; // no match
        }

        #region Static methods
        public override int Init(int[] pStream, int nStartPos)
        {
            return InitLocalData(pStream, nStartPos);
        }

        protected override int GetTypeImage()
        {
            return CHAR_TOKEN_TYPE_IMAGE;
        }

        protected override int InitLocalData(int[] pStream, int nStartPos)
        {
            IsKeyword = pStream[nStartPos + 1] != 0;
            int nVal = pStream[nStartPos + 2];
            // Convert.ToChar throws OverflowException for values outside the char range.
            SetChar(System.Convert.ToChar(nVal));

            return 3;
        }
        #endregion
    }
    /// <summary>
    /// Matches any single char while one remains; its image is [3, keyword], 2 ints.
    /// </summary>
    class AnyCharToken : Token
    {
        public AnyCharToken()
        {            
        }
        public override bool Parse()
        {
            Reset();

            if (GetTextStartOffs() < GetTextLength())
            {
                Size = 1;
                return true;
            }
            return false;
        }
        #region Static methods
        public override int Init(int[] pStream, int nStartPos)
        {           
            return InitLocalData(pStream, nStartPos);
        }

        protected override int GetTypeImage()
        {
            return ANY_CHAR_TOKEN_TYPE_IMAGE;
        }

        protected override int InitLocalData(int[] pStream, int nStartPos)
        {
            IsKeyword = pStream[nStartPos + 1] != 0;

            return 2;
        }
        #endregion
    }
    class CharRangeToken : Token
    {
        /// <summary>
        /// Bounds of the inclusive range of one matched char; the image is [4, keyword, low, high],
        /// 4 ints. A low above high matches nothing.
        /// </summary>
        private char m_cLoChar;
        private char m_cHiChar;

        public CharRangeToken()
        {
            m_cLoChar = '\0';
            m_cHiChar = '\0';
        }
        #region Static methods
        public void SetLoChar(char value)
        {
            m_cLoChar = value;
        }
        public void SetHiChar(char value)
        {
            m_cHiChar = value;
        }
        public char GetLoChar()
        {
            return m_cLoChar;
        }
        public char GetHiChar()
        {
            return m_cHiChar;
        }
        #endregion

        public override bool Parse()
        {
            bool bResult = false;

            Reset();

            if (GetTextStartOffs() < GetTextLength())
            {
                char ch = GetText()[GetTextStartOffs()];
                if (GetLoChar() <= ch && ch <= GetHiChar())
                {
                    bResult = true;
                    Size = 1;
                }
            }

            return bResult; // too bad, no match
        }
        #region Static methods
        public override int Init(int[] pStream, int nStartPos)
		{			
			return InitLocalData(pStream, nStartPos);
		}

		protected override int GetTypeImage()
		{ 
			return CHAR_RANGE_TOKEN_TYPE_IMAGE;
		}

		protected override int InitLocalData(int[] pStream, int nStartPos)
		{
            IsKeyword = pStream[nStartPos + 1] != 0;         

			int nLoChar = pStream[nStartPos + 2];
			SetLoChar(System.Convert.ToChar(nLoChar));

			int nHiChar = pStream[nStartPos + 3];
			SetHiChar(System.Convert.ToChar(nHiChar));

			return 4;
		}
        #endregion
    }
    ////
    class DoubleCharToken : CharRangeToken
    {
        /// <summary>
        /// Uses the range pair as two alternatives: a char equal to either low or high matches, and
        /// nothing between them does. StringToken builds these from the chars of one string
        /// position.
        /// </summary>
        public override bool Parse()
        {
            bool bResult = false;

            Reset();

            if (GetTextStartOffs() < GetTextLength())
            {
                char ch = GetText()[GetTextStartOffs()];
                if (GetLoChar() == ch || ch == GetHiChar())
                {
                    bResult = true;
                    Size = 1;
                }
            }
            return bResult;
        }

        protected override int GetTypeImage()
        {
            return DOUBLE_CHAR_TOKEN;
        }
    }
    ////
    class LoopToken : Token
    {
        /// <summary>
        /// Repeated child, null until Init or the second constructor sets it; SetText and Parse
        /// dereference it.
        /// </summary>
        private Token m_tok;
        /// <summary>
        /// Minimum and maximum repetitions; both default to 1, so an unconfigured loop acts like
        /// its child matched once.
        /// </summary>
        private int m_nLoCounter;
        private int m_nHiCounter;

        public LoopToken()
        {
            m_tok = null;
            m_nLoCounter = 1;
            m_nHiCounter = 1;
        }

        public LoopToken(Token tok)
        {
            m_tok = tok;
            m_nLoCounter = 1;
            m_nHiCounter = 1;
        }
        #region Static methods
        private void SetToken(Token tok)
        {
            m_tok = tok;
        }

        public override void SetText(String sText, int nLength)
        {
            base.SetText(sText, nLength);
            m_tok.SetText(sText,nLength);
        }


        public void SetLoCycleCounter(int value)
        {
            m_nLoCounter = value;
        }
        public void SetHiCycleCounter(int value)
        {
            m_nHiCounter = value;
        }
        public Int32 GetLoCycleCounter()
        {
            return m_nLoCounter;
        }
        public Int32 GetHiCycleCounter()
        {
            return m_nHiCounter;
        }
        #endregion

    
        /// <summary>
        /// Runs the child up to the high count, each time from the end of the previous match, and
        /// stops early when the child fails or matches nothing, since a zero-length match would not
        /// advance. For example, with low 2, high 3 and a child matching 'a', text "aab" gives two
        /// matches, the third fails at 'b', and 2 &gt;= 2 succeeds with Size 2. With text "ab" only
        /// one match occurs, so the loop fails.
        /// </summary>
        public override bool Parse()
        {
            Reset();

            Int32 nCounter;
            for (nCounter = 0; nCounter < GetHiCycleCounter(); ++nCounter)
            {
                if (m_tok.SetTextStartOffs(GetTextStartOffs() + Size))
                {
                    bool b = m_tok.Parse();
                    if (b && m_tok.Size > 0)
                    {
                        Size += m_tok.Size;
                        continue;
                    }
                }
                break;
            }

            // A low count of 0 succeeds even with no repetitions, leaving Size 0.
            bool bResult = nCounter >= GetLoCycleCounter();
            if (!bResult)
                Size = 0;

            return bResult; // cycle is not closed => this is not our scenario
        }
        #region Static methods
        /// <summary>
        /// The image is [5, keyword, low, high, child image...], so this returns 4 plus what the
        /// child consumes.
        /// </summary>
        public override int Init(int[] pStream, int nStartPos)
        {
            
            int nOffs = InitLocalData(pStream, nStartPos);

            int nTokImageStartOffs = nStartPos + nOffs;

            Token tok = CreateUninitialized(pStream, nTokImageStartOffs);
            SetToken(tok);

            return nOffs + tok.Init(pStream, nTokImageStartOffs);
        }

        protected override int GetTypeImage()
        {
            return LOOP_TOKEN_TYPE_IMAGE;
        }

        protected override int InitLocalData(int[] pStream, int nStartPos)
        {
            IsKeyword = pStream[nStartPos + 1] != 0;

            int nLoCounter = pStream[nStartPos + 2];
            SetLoCycleCounter(nLoCounter);

            int nHiCounter = pStream[nStartPos + 3];
            SetHiCycleCounter(nHiCounter);
            return 4;
        }
        #endregion
    }
    class ListToken : ArrayToken
    {
        public ListToken()
        {
        }
        /// <summary>
        /// Each child starts where the previous one's match ended, and any failure drops the whole
        /// match to Size 0. Children matching 'a' and then any char give Size 1 + 1 = 2 on text
        /// "ab". A list with no children succeeds with Size 0. The image is [6, keyword, count,
        /// children...].
        /// </summary>
        public override bool Parse()
        {
            bool bResult = true;

            Reset();

            Token tok = null;
            for (int i = 0; i < m_arr.Count; ++i)
            {
                tok = m_arr[i];

                if (tok.SetTextStartOffs(GetTextStartOffs() + Size) &&
                    tok.Parse())
                {
                    Size += tok.Size;
                }
                else
                {
                    Size = 0;
                    bResult = false;
                    break;
                }
            }

            return bResult;
        }

        protected override int GetTypeImage()
        {
            return LIST_TOKEN_TYPE_IMAGE;
        }

        protected override int InitLocalData(int[] pStream, int nStartPos)
        {
            IsKeyword = pStream[nStartPos + 1] != 0;

            int nLen = pStream[nStartPos + 2];
            m_arr.Clear();
            for (int i = 0; i < nLen; ++i)
            {
                m_arr.Add(null);
            }

            return 3;
        }
    }
    class OrToken : ArrayToken
    {
        public OrToken()
        {
        }
        /// <summary>
        /// Tries every child at the same offset and keeps the longest length instead of stopping at
        /// the first success; because the test is &gt;=, a zero-length success also counts.
        /// Children matching "ab" and "abc" on text "abcd" give Size 3 in either order. The image
        /// has the List layout with code 7.
        /// </summary>
        public override bool Parse()
        {
            bool bResult = false;

            Reset();

            for (int i = 0; i < m_arr.Count; ++i)
            {
                Token tok = (Token)m_arr[i];

                if (tok.SetTextStartOffs(GetTextStartOffs()) &&
                    tok.Parse())
                {
                    if (tok.Size >= Size)
                    {
                        Size = tok.Size;
                        bResult = true;                        
                    }
                }
            }

            return bResult;
        }

        protected override int GetTypeImage()
        {
            return OR_TOKEN_TYPE_IMAGE;
        }

        protected override int InitLocalData(int[] pStream, int nStartPos)
        {
            IsKeyword = pStream[nStartPos + 1] != 0;

            int nLen = pStream[nStartPos + 2];
            m_arr.Clear();

            for (int i = 0; i < nLen; ++i)
            {
                m_arr.Add(null);
            }
            return 3;
        }
    }
    class OrTokenExt : OrToken
    {
        private bool m_bNotMode;

        public OrTokenExt()
        {
            m_bNotMode = false;
        }
        public void SetNotMode(bool value)
        {
            m_bNotMode = value;
        }

        public bool GetNotMode()
        {
            return m_bNotMode;
        }       

        /// <summary>
        /// Needs at least one char left, so unlike OrToken it fails at the end of the text even
        /// when a child could match empty.
        /// </summary>
        public override bool Parse()
        {
            Reset();

            if (GetTextStartOffs() < GetTextLength())
            {

                // In not mode, any child matching here fails the token; otherwise exactly one char
                // is consumed.
                if (m_bNotMode)
                {                   
                    for (int i = 0; i < m_arr.Count; ++i)
                    {
                        Token tok = (Token)m_arr[i];
                        if (tok.SetTextStartOffs(GetTextStartOffs()) &&                            
                            tok.Parse())
                        {
                            return false;
                        }
                    }

                    Size = 1;
                    
                    return true;
                }
                else
                {
                    // Normal mode takes the first child that matches, not the longest; Size is 0
                    // after Reset, so the >= test always holds.
                    for (int i = 0; i < m_arr.Count; ++i)
                    {
                        Token tok = (Token)m_arr[i];
                        if (tok.SetTextStartOffs(GetTextStartOffs()) && 
                            tok.Parse() && tok.Size >= Size)
                        {
                            Size = tok.Size;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        protected override int GetTypeImage()
        {
            return OR_EXT_TOKEN_TYPE_IMAGE;
        }

        /// <summary>
        /// The image is [8, keyword, count, not flag, children...], so child images start at offset
        /// 4.
        /// </summary>
        protected override int InitLocalData(int[] pStream, int nStartPos)
        {
            IsKeyword = pStream[nStartPos + 1] != 0;

            int nLen = pStream[nStartPos + 2];
            m_arr.Clear();
            for (int i = 0; i < nLen; ++i)
            {
                m_arr.Add(null);
            }

            // Only the value 1 turns not mode on; any other value leaves it off.
            m_bNotMode = (pStream[nStartPos + 3] == 1) ? true : false;            

            return 4;
        }
    }

    class ExtToken : Token
    {
        /// <summary>
        /// Matched token and excluding token; the image is [11, token image, not-token image], with
        /// no keyword slot.
        /// </summary>
        protected Token m_pToken;
        protected Token m_pNotToken;

        public ExtToken()
        {
            m_pToken = null;
            m_pNotToken = null;
        }

        /// <summary>
        /// Both children must already be set by Init or SetTokens.
        /// </summary>
        public override void SetText(String sText, int nLength)
        {
            base.SetText(sText, nLength);
            m_pToken.SetText(sText, nLength);
            m_pNotToken.SetText(sText, nLength);
        }

        public void SetTokens(Token pTok, Token pNotTok)
        {
            m_pToken = pTok;
            m_pNotToken = pNotTok;
        }

        public override bool Parse()
        {
            Reset();

            // The not-token is tried only after the main token succeeds, and Size comes from the
            // main token alone. If the main token matches 5 chars and the not-token 2, the
            // not-token's success still rejects the match.
            if (GetTextStartOffs() < GetTextLength()&&
                m_pToken.SetTextStartOffs(GetTextStartOffs()) && m_pToken.Parse() &&
                m_pNotToken.SetTextStartOffs(GetTextStartOffs()) && !m_pNotToken.Parse())
            {
                Size = m_pToken.Size;
                return true;
            }

            return false;
        }

        public override int Init(int[] pStream, int nStartPos)
        {
            int nStreamOffset = InitLocalData(pStream, nStartPos);

            int nImageOffs = nStartPos + nStreamOffset;
            m_pToken = CreateUninitialized(pStream, nImageOffs);
            nStreamOffset += m_pToken.Init(pStream, nImageOffs);

            nImageOffs = nStartPos + nStreamOffset;
            m_pNotToken = CreateUninitialized(pStream, nImageOffs);
            nStreamOffset += m_pNotToken.Init(pStream, nImageOffs);
            return nStreamOffset;
        }

        protected override int GetTypeImage()
        {
            return EXTENDED_TOKEN_TYPE_IMAGE;
        }

        /// <summary>
        /// Consumes only the type slot; Init reads the two child images after it.
        /// </summary>
        protected override int InitLocalData(int[] pStream, int nStartPos)
        {
            return 1;
        }
    }

    class StringToken : Token
    {
        protected int m_nStrSize;
        protected string m_sString;
        /// <summary>
        /// Assigned through AssignCharSet; while it is null, only the exact match is tried.
        /// </summary>
        private Token m_oCharSetToken;

        public StringToken()
        {
            m_sString = null;
            m_nStrSize = 0;
            m_oCharSetToken = null;
        }

        public virtual void SetString(string sString)
        {
            m_sString = sString;
            m_nStrSize = sString.Length;
        }

        public string GetString()
        {
            return m_sString;
        }

        public override bool AssignCharSet(Token oCharSetTok)
        {
            m_oCharSetToken = oCharSetTok;
            return true;
        }

        /// <summary>
        /// Tries these cases in order: an exact match; then, only with a char set, a char-set run
        /// inserted at the first mismatch, two adjacent chars swapped, a char-set run replacing
        /// string chars, and one string char missing. Every case after the first is measured from
        /// nMatchingCharsCount, the length of the common prefix found by the first MatchString
        /// call. Any success is finally rejected if a char-set match follows it.
        /// </summary>
        public override bool Parse()
        {
            bool bResult = false;

            Reset();

            int nMatchingCharsCount = 0;
            // An empty string skips the exact match.
            if (m_nStrSize > 0 && MatchString(GetTextStartOffs(), 0, ref nMatchingCharsCount))
            {// found!
                // After an exact match, a following char-set match adds exactly 1 to Size,
                // whatever its own length; the final check then looks one char past that.
                if (m_oCharSetToken != null &&
                        m_oCharSetToken.SetTextStartOffs(GetTextStartOffs() + m_nStrSize) &&
                        m_oCharSetToken.Parse())
                {
                    Size = m_nStrSize + 1;
                }
                else
                {
                    Size = m_nStrSize;
                }
                bResult = true;
            }
            else if (!bResult && m_oCharSetToken != null)
            {// in case of partially match
                // The first mismatching text position: "abcd" on text "abxd" gives 2 matched chars
                // and position start + 2.
                int nCurrStreamPos = GetTextStartOffs() + nMatchingCharsCount;

                bool bAlreadyMatched = false;

                // Insertion case: char-set chars sit at the mismatch, and the rest of the string
                // follows them. For "abcd" with a digit char set on "ab9cd", '9' matches, "cd"
                // follows, and Size is 4 + 1 = 5.
                if (m_oCharSetToken.SetTextStartOffs(nCurrStreamPos) && m_oCharSetToken.Parse())
                {
                    bAlreadyMatched = true;
                    int nAlreadyMatchedCharsCount = m_nStrSize - nMatchingCharsCount;

                    if (ParseFromOffs(nCurrStreamPos + m_oCharSetToken.Size, nMatchingCharsCount))
                    {
                        Size = m_nStrSize + m_oCharSetToken.Size;
                        bResult = true;
                    }
                    else if (nAlreadyMatchedCharsCount == m_oCharSetToken.Size)
                    {
                        Size = m_nStrSize;
                        bResult = true;
                    }
                }
                // Transposition case: the text holds string chars count + 1 and count in swapped
                // order. For "abcd" on "acbd", 'c' sits at position 1 and 'b' at 2, the common
                // count is 1 + 1 + 1 = 3, the rest "d" matches, and Size is 4.
                if (!bResult && nMatchingCharsCount + 1 < m_nStrSize)
                {
                    // DoubleCharToken lets the GetChar override of DoubleStringToken accept either
                    // variant of the char.
                    DoubleCharToken dChSec = new DoubleCharToken();
                    GetChar(nMatchingCharsCount + 1, dChSec);
                    dChSec.SetText(GetText(), GetTextLength());
                    if (dChSec.SetTextStartOffs(nCurrStreamPos) && dChSec.Parse())
                    {
                        DoubleCharToken dChFst = new DoubleCharToken();
                        GetChar(nMatchingCharsCount, dChFst);
                        dChFst.SetText(GetText(), GetTextLength());
                        if (dChFst.SetTextStartOffs(nCurrStreamPos + dChSec.Size) && dChFst.Parse())
                        {
                            int nCommonCount = nMatchingCharsCount + dChFst.Size + dChSec.Size;
                            if (nCommonCount == m_nStrSize || ParseFromOffs(GetTextStartOffs() + nCommonCount, nCommonCount))
                            {
                                Size = m_nStrSize;
                                bResult = true;
                            }
                        }
                    }
                }
                // Substitution case: the char-set run replaces the same number of string chars.
                // For "abcd" with a digit char set on "ab9d", '9' replaces 'c', "d" matches from
                // index 3, and Size is 4.
                if (!bResult & bAlreadyMatched)
                {
                    int nDelta = nMatchingCharsCount + m_oCharSetToken.Size;
                    if (nDelta >= m_nStrSize || ParseFromOffs(GetTextStartOffs() + nDelta, nDelta))
                    {
                        //case of only one remaining char or CharSet char is a part of string still not analyzed
                        int nSize = (nDelta > m_nStrSize) ? nDelta : m_nStrSize;
                        Size = nSize;
                        bResult = true;
                    }
                }

                if (!bResult)
                {
                    // Deletion case: one string char is absent. For "abcd" on "abd", with a char
                    // set that does not match 'd', the text's 'd' matches string index 3 and Size
                    // is 3. Text "abc" also gives 3, because only the last char is missing.
                    if ((nMatchingCharsCount == m_nStrSize - 1) ||    // Last char didn't match and we didn't find CharSet after string(case of only one remaining char)                            
                            ParseFromOffs(nCurrStreamPos, nMatchingCharsCount + 1)) // CharSet didn't match
                    {// CharSet skipping and no CharSet after the string
                        Size = m_nStrSize - 1;
                        bResult = true;
                    }
                }
            }
            // CharSet token must not follow the matched string
            if (!bResult)
            {
                Size = 0;
            }
            else if (m_oCharSetToken != null && m_oCharSetToken.SetTextStartOffs(GetTextStartOffs() + Size) && m_oCharSetToken.Parse())
            {
                Size = 0;
                bResult = false;
            }
            return bResult;
        }
        #region Static methods
        public override int Init(int[] pStream, int nStartPos)
        {            
            return InitLocalData(pStream, nStartPos);
        }

        /// <summary>
        /// Compares the text from nOffsInText with the string from nOffsInStr until a mismatch or
        /// either end, reports how many chars were equal, and succeeds only if the string's end was
        /// reached. For "abc" from index 0 on text "abx", the count is 2 and the result false.
        /// </summary>
        protected virtual bool MatchString(int nOffsInText, int nOffsInStr, ref int nMatchingCharsCount)
        {
            int nInitialOffsInStr = nOffsInStr;

            while (nOffsInText < GetTextLength() && nOffsInStr < m_nStrSize)
            {
                if (GetText()[nOffsInText] != m_sString[nOffsInStr])
                {
                    break;
                }
                nOffsInText++;
                nOffsInStr++;
            }

            nMatchingCharsCount = nOffsInStr - nInitialOffsInStr;
            return (nInitialOffsInStr + nMatchingCharsCount == m_nStrSize);
        }

        /// <summary>
        /// Checks that the string's tail from nOffsInStr appears at nOffsInText; an nOffsInStr
        /// equal to the length succeeds with nothing compared.
        /// </summary>
        protected virtual bool ParseFromOffs(int nOffsInText, int nOffsInStr)
        {
            int tempVariable = 0;
            return MatchString(nOffsInText, nOffsInStr, ref tempVariable);
        }
        /// <summary>
        /// A plain string gives the same char for both alternatives, so the token matches only that
        /// char.
        /// </summary>
        protected virtual void GetChar(int nIndex, DoubleCharToken tok)
        {
            tok.SetLoChar(m_sString[nIndex]);
            tok.SetHiChar(m_sString[nIndex]);
        }

        protected override int GetTypeImage()
        {
            return STRING_TOKEN_TYPE_IMAGE;
        }

        /// <summary>
        /// The image is [9, keyword, length, one slot per char], so length + 3 ints are consumed.
        /// NcStringToken reuses this method, and its SetString override runs here.
        /// </summary>
        protected override int InitLocalData(int[] pStream, int nStartPos)
        {
            IsKeyword = pStream[nStartPos + 1] != 0;

            int nLen = pStream[nStartPos + 2];
            
            StringBuilder builder = new StringBuilder();
            builder.Length = nLen;
            for (int i = 0; i < nLen; ++i)
            {
                int nVal = pStream[nStartPos + 3 + i];
                builder[i] = System.Convert.ToChar(nVal);                
            }
            string str = builder.ToString();
            SetString(str);

            return m_nStrSize + 3;
        }
        #endregion
    }

    /// <summary>
    /// Variant of String token with 2 chars (variant of case)
    /// </summary>
    class DoubleStringToken : StringToken
    {
        /// <summary>
        /// Second alternative string: at each index the text may match the char of either string.
        /// </summary>
        string m_sString2;

        public DoubleStringToken()
        {
            m_sString2 = null;
        }

        /// <summary>
        /// Pads the shorter string with the tail of the longer so both have the same length. "ab"
        /// and "ABCD" give "abCD" and "ABCD" with size 4, and the padded positions accept only one
        /// char.
        /// </summary>
        void SetStrings(string sString0, string sString1)
        {
            m_sString = sString0;
            m_sString2 = sString1;
            int nOffset = m_sString.Length - m_sString2.Length;
            if (nOffset < 0)
            {
                m_sString = m_sString + m_sString2.Substring(m_sString2.Length + nOffset);
                m_nStrSize = m_sString2.Length;
            }
            else if (nOffset > 0)
            {
                m_sString2 = m_sString2 + m_sString.Substring(m_sString.Length - nOffset);
                m_nStrSize = m_sString.Length;
            }
            else m_nStrSize = m_sString.Length;
        }
        /// <summary>
        /// A text char matching either string at the same index counts, so for "ab" and "AB" the
        /// text "aB" matches.
        /// </summary>
        protected override bool MatchString(int nOffsInText, int nOffsInStr, ref int nMatchingCharsCount)
        {
            int nInitialOffsInStr = nOffsInStr;
            while (nOffsInText < GetTextLength() && nOffsInStr < m_nStrSize)
            {
                if (GetText()[nOffsInText] != m_sString[nOffsInStr] && GetText()[nOffsInText] != m_sString2[nOffsInStr])
                {
                    break;
                }
                nOffsInText++;
                nOffsInStr++;
            }
            nMatchingCharsCount = nOffsInStr - nInitialOffsInStr;
            return (nInitialOffsInStr + nMatchingCharsCount == m_nStrSize);
        }

        protected override void GetChar(int nIndex, DoubleCharToken tok)
        {
            tok.SetLoChar(m_sString[nIndex]);
            tok.SetHiChar(m_sString2[nIndex]);
        }

        protected override int GetTypeImage()
        {
            return DOUBLE_STRING_TOKEN;
        }

        /// <summary>
        /// The image is [12, keyword, n, n chars of the first string, n chars of the second]. Both
        /// strings have length n, so no padding happens and 2n + 3 ints are consumed.
        /// </summary>
        protected override int InitLocalData(int[] pStream, int nStartPos)
        {
            IsKeyword = pStream[nStartPos + 1] != 0;

            int nLen = pStream[nStartPos + 2];           
            
            StringBuilder builder = new StringBuilder();
            builder.Length = nLen;
            StringBuilder builder2 = new StringBuilder();
            builder2.Length = nLen;
            for (int i = 0; i < nLen; ++i)
            {
                int nVal = pStream[nStartPos + 3 + i];
                builder[i] = System.Convert.ToChar(nVal);
                nVal = pStream[nStartPos + 3 + nLen + i];
                builder2[i] = System.Convert.ToChar(nVal);
            }
            SetStrings(builder.ToString(), builder2.ToString());

            return m_nStrSize * 2 + 3;
        }
    }
    /// <summary>
    /// Token for automatic uppercase/lowercase
    /// </summary>
    class NcStringToken : StringToken
    {
        /// <summary>
        /// Upper-cased copy of the string, built by SetString and compared with the upper-cased
        /// text slice.
        /// </summary>
        private string m_sUpCaseStr;
        public NcStringToken()
        {            
        }

        /// <summary>
        /// Needs the full length left in the text and compares upper-cased forms, so case is
        /// ignored; the culture-sensitive ToUpper is used. For "Begin", text "BEGIN x" matches with
        /// Size 5. The char-set cases of StringToken are not used.
        /// </summary>
        public override bool Parse()
        {
            Reset();
            if (GetTextStartOffs() + m_nStrSize <= GetTextLength() && m_nStrSize > 0 &&
                GetText().Substring(GetTextStartOffs(), m_nStrSize).ToUpper() == m_sUpCaseStr)
            {
                Size = m_nStrSize;
                return true;
            } return false;
        }

        public override void SetString(string sString)
        {
            base.SetString(sString);
            m_sUpCaseStr = sString.ToUpper();
        }

        protected override int GetTypeImage()
        {
            return NC_STRING_TOKEN_TYPE_IMAGE;
        }
    }
    /// <summary>
    /// Handy tokens represents system tokens - EOF, ERROR, TEXT
    /// </summary>
    class HelperToken : Token
    {
        /// <summary>
        /// Which system token this is; when created by Create, it is read back from the image's own
        /// type code.
        /// </summary>
        private int m_nTypeImage;

        public HelperToken()
        {
            m_nTypeImage = NULL_TOKEN_IMAGE;
        }

        public HelperToken(ETokenType t)
        {
            if (t == ETokenType._EOF_TOK)
            {
                m_nTypeImage = EOF_TOKEN_TYPE_IMAGE;
            }
            else if (t == ETokenType._ERR_TOK)
            {
                m_nTypeImage = ERR_TOKEN_TYPE_IMAGE;
            }
            else if (t == ETokenType._TEXT_TOK)
            {
                m_nTypeImage = TXT_TOKEN_TYPE_IMAGE;
            }
            else
            {
                m_nTypeImage = NULL_TOKEN_IMAGE;
            }
        }

        /// <summary>
        /// Never matches text, and Size is left unchanged.
        /// </summary>
        public override bool Parse()
        {
            return false;
        }
        
        #region Static methods
        public override int Init(int[] pStream, int nStartPos)
        {
            return InitLocalData(pStream, nStartPos);
        }

        /// <summary>
        /// A default-constructed helper keeps the null code and reports _NUL_TOK.
        /// </summary>
        public override ETokenType GetEType()
        {
            if (m_nTypeImage == EOF_TOKEN_TYPE_IMAGE)
                return ETokenType._EOF_TOK;
            else if (m_nTypeImage == ERR_TOKEN_TYPE_IMAGE)
                return ETokenType._ERR_TOK;
            else if (m_nTypeImage == TXT_TOKEN_TYPE_IMAGE)
                return ETokenType._TEXT_TOK;
            // impossible situation
            return ETokenType._NUL_TOK;
        }

        protected override int GetTypeImage()
        {
            return m_nTypeImage;
        }

        /// <summary>
        /// The image is a single slot holding the type code itself.
        /// </summary>
        protected override int InitLocalData(int[] pStream, int nStartPos)
        {
            m_nTypeImage = pStream[nStartPos];
            return 1;
        }
        #endregion
    }
}
