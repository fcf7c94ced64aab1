namespace Oblelin.Parser
{
    internal class Lexer
    {
        /// <summary>
        /// Processed text string. This is a pointer to an external 
        /// constant.
        /// </summary>
        private string m_pText;
        private int m_nTextLength;
        internal int m_nCurTextPos;
        private STextInfo m_token;
        private DfaCellSet m_foundCells;
        /// <summary>
        /// Have the recently found cells additional cells?
        /// </summary>
        private bool m_bFoundGlrCells;

        /// <summary>
        /// Number of all tokens to be found.
        /// </summary>
        private int m_nTokenCount;

        /// <summary>
        /// Array of objects that look for all possible tokens.
        /// </summary>
        private TokenAnalyser[] m_ppTokensAnalysers;

        /// <summary>
        /// Count of token indices that are used to find the 
        /// 'ignore' tokens (e.g. spaces or comments). The tokens are 
        /// looked only when the 'find ignore' parameter is set on.
        /// </summary>
        private int m_nIgnoreTokenCount;
        /// <summary>
        /// Table of indices of the tokens that are treated as 
        /// 'ignore' tokens.
        /// </summary>
        private int[] m_pIgnoreTokenArray;

        /// <summary>
        /// Index of a token that represents the 'error' token.
        /// </summary>
        private int m_nErrorTokenIndex;
        /// <summary>
        /// Index of a token that represents the 'end-of-file' token.
        /// </summary>
        private int m_nEofTokenIndex;
        /// <summary>
        /// Index of a token that represents the 'text' token.
        /// </summary>
        private int m_nTextTokenIndex;

        /// <summary>
        /// Are the keyword tokens enabled?
        /// </summary>
        private bool m_bKeywordTokensEnabled;

        /// <summary>
        /// Version of the lexer we are looking for. If the binary representation doesn't 
        /// match this version the initial parameter values will be used.
        /// </summary>
        private readonly int m_nLexerVersion;


        /// <summary>
        /// The defined offset for stream line numbering. It's here just for convenience.
        /// </summary>
        const int LINE_START_OFFS = 1;

        /// <summary>
        /// The defined offset for stream column numbering. It's here just for convenience.
        /// </summary>
        const int COL_START_OFFS = 1;

        /// <summary>
        /// The new line character.
        /// </summary>
        private const char NEW_LINE_CHAR = '\n';

        private const int LEXER_VERSION = 4;
        private const int LEXER_VER_WITH_NO_TOK_CHAR_SETS = 3;

        /// <summary>
        /// Just for compatibility with the VC version.
        /// </summary>
        const int RESERVED_ITEMS_COUNT = 7;


        public Lexer()
        {
            m_nLexerVersion = LEXER_VERSION;
            m_pText             = null;
            m_nTokenCount       = 0;
            m_nCurTextPos       = 0;
            m_token             = new STextInfo();
            m_token.Reset();
            m_nIgnoreTokenCount     = 0;
            m_ppTokensAnalysers     = null;
            m_pIgnoreTokenArray     = null;
            m_nErrorTokenIndex      = -1;
            m_nEofTokenIndex        = -1;
            m_nTextTokenIndex       = -1;
            m_nTextLength           = 0;
            m_bKeywordTokensEnabled = false;

            m_foundCells = new DfaCellSet();
            m_bFoundGlrCells = false;
        }

        public void Clear()
        {
            // Let the GC to collect use the garbage collector to free the memory
            m_ppTokensAnalysers = null;
            m_pIgnoreTokenArray = null;

            m_nTokenCount = 0;
            m_nCurTextPos = 0;
            m_token.Reset();
            m_nIgnoreTokenCount = 0;
            m_nErrorTokenIndex = -1;
            m_nEofTokenIndex = -1;
            m_nTextTokenIndex = -1;

            // Clear() runs inside Init(), so the found-cell set is emptied, not replaced, and
            // keeps the capacity set by SetMaxSize.
            if (m_foundCells != null)
            {
                m_foundCells.RemoveAll();
            }

            m_bFoundGlrCells = false;
        }


        /// <summary>
        /// Returns a constant reference to the token information.
        /// </summary>
        /// <returns>Token information</returns>
        public STextInfo GetTokenInfo()
        {
            return (m_token);
        }
        /// <summary>
        /// Sets internal token information
        /// </summary>
        /// <param name="ti">Token information where to copy data from</param>
        public void SetTokenInfo(STextInfo ti)
        {
            m_token.Copy(ti);
        }

        /// <summary>
        /// Returns a non-constant reference to the processed text string.
        /// </summary>
        /// <returns>Text processed by the system.</returns>
        public string GetText()
        {
            return (m_pText);
        }
        /// <summary>
        /// Returns the count of all possible tokens.
        /// </summary>
        /// <returns>Token count</returns>
        public int GetTokenCount()
        {
            return (m_nTokenCount);
        }

        /// <summary>
        /// Initializes internal data structures from the passed binary stream.
        /// </summary>
        /// <param name="pStream">Pointer to a binary table.</param>
        /// <returns>Number of used elements by the lexer initialization.</returns>
        public int Init(int[] pStream)
        {
            int i, nIdx = 0, nResult = 0, nVersion;

            Clear();

            // Table layout: version, the reserved items, a node count that is skipped, the keyword
            // flag, the token count, each analyser's own block, two retired items, the ignore
            // list, and then the char-set links.
            nVersion = pStream[nIdx++];
            nIdx += RESERVED_ITEMS_COUNT;
            //
            // The number of nodes of the real DFA graph built for the language grammar.
            // This structure only represents the reference results of a C++ like C++ structure.
            //
            nIdx++;
            //
            // Keyword tokens enabled/disabled.
            // NOTE: This must be set by the CParser::Init() before CLexer::Init() is called! 
            // NOTE: CLexer is the parent class of CParser!!! This is done because we cannot 
            // initialize the token analysers correctly without this. Token analysers must know -
            // during the initialization phase - if the keywords enabled or disabled. If the keywords
            // are disabled we must instruct token analyser (the class CTokenAnalysis) NOT to do the 
            // callback addition. In this way all token operations will be situated in TA while the languages
            // will require no additional code in case the keyword handling is disabled! This prevents the
            // TA from chacking if the keyword table exists.
            //
            m_bKeywordTokensEnabled = pStream[nIdx++] != 0;

            if (nVersion == m_nLexerVersion)
            {
                /*
         * Version is OK - we support it
         */
                /*
         * Transform the pStream into data structures
         */
                m_nTokenCount = pStream[nIdx++];

                // This instance is a targer table of capacity that cannot be shrinked.
                m_foundCells.SetMaxSize(m_nTokenCount);

                /*
         * We have to create a token analyser and call his AssignStreamRecursive
         * recursively - make sure that all tokens get their correct information.
         */
                m_ppTokensAnalysers = new TokenAnalyser[m_nTokenCount];
                // The array is sized to the token count, so the ignore count read below must not
                // exceed it.
                m_pIgnoreTokenArray = new int[m_nTokenCount];

                for (i = 0; i < m_nTokenCount; ++i)
                {
                    m_ppTokensAnalysers[i] = new TokenAnalyser();
                    // Each analyser reports how many table items it consumed. That count moves
                    // nIdx to the next block, so the blocks must be read in table order.
                    nIdx += m_ppTokensAnalysers[i].Init(pStream, nIdx);

                    // If several tokens share one of these types, the last one wins.
                    if (m_ppTokensAnalysers[i].GetEType() == ETokenType._EOF_TOK)
                    {
                        m_nEofTokenIndex = i;
                    }
                    else if (m_ppTokensAnalysers[i].GetEType() == ETokenType._ERR_TOK)
                    {
                        m_nErrorTokenIndex = i;
                    }
                    else if (m_ppTokensAnalysers[i].GetEType() == ETokenType._TEXT_TOK)
                    {
                        m_nTextTokenIndex = i;
                    }
                }
                // Go through the reserved items (no longer in use).
                nIdx++; // RESERVED_ITEMS_COUNT
                nIdx++; // EOF_TOK_INDEX
                        /*
         * Ignore token list
         */
                m_nIgnoreTokenCount = pStream[nIdx++];
                for (i = 0; i < m_nIgnoreTokenCount; ++i)
                {
                    m_pIgnoreTokenArray[i] = pStream[nIdx++];
                }

                // Within this branch nVersion equals LEXER_VERSION, which is greater than this
                // constant, so the char-set section is always read here.
                if (nVersion > LEXER_VER_WITH_NO_TOK_CHAR_SETS)
                {
                    int nTokenCharSets = pStream[nIdx++];
                    for (i = 0; i < nTokenCharSets; ++i)
                    {
                        int nRefIndex = pStream[nIdx++];
                        int nIndex = pStream[nIdx++];

                        TokenAnalyser pIndexAnalyser = m_ppTokensAnalysers[nIndex];
                        TokenAnalyser pRefIndexAnalyser = m_ppTokensAnalysers[nRefIndex];

                        Token pToken = pIndexAnalyser.GetToken();
                        Token pRefToken = pRefIndexAnalyser.GetToken();

                        // The token at nIndex takes over the character set of the token at
                        // nRefIndex. Both indices must already be valid analyser slots.
                        pToken.AssignCharSet(pRefToken);
                    }
                }
            }
            else
            {
                /*
         * Version mismatch! Your lexer doesn't look like the build in one.
         * Reset to the original values.
         */
                Clear();
                // On a version mismatch the lexer is left empty and reports 0 items used, so
                // callers can detect that nothing was loaded.
                nIdx = 0;
            }

            // Return the number of elements processed.
            nResult = nIdx;

            return nResult;
        }



        /// <summary>
        /// Keyword specific operations
        /// </summary>
        public bool KeywordTokensEnabled
        {
            get { return m_bKeywordTokensEnabled; }
            set { m_bKeywordTokensEnabled = value; }
        }
        public bool IsKeywordTokenBased(DfaCell pCell)
        {
            // This is false whenever keywords are disabled, whatever the analyser says.
            return m_bKeywordTokensEnabled && (m_ppTokensAnalysers[pCell.GetTokenIndex()].IsKeyword());
        }

        /// <summary>
        /// Allow the token cache to be read and cleared
        /// </summary>
        /// <param name="bEnable">Enable / Disable</param>
        public void EnableTokenCache(bool bEnable)
        {
            // The cache is cleared before it is enabled so that entries left from earlier text are
            // not read back. The flag is static and applies to every analyser.
            if (bEnable)
            {
                ClearTokenCache();
                TokenAnalyser.m_bCacheEnabled = true;
            }
            else
            {
                TokenAnalyser.m_bCacheEnabled = false;
            }
        }

        /// <summary>
        /// Clear the token cache of all token analysers.
        /// </summary>
        public void ClearTokenCache()
        {
            int i;

            for (i = 0; i < m_nTokenCount; i++)
            {
                m_ppTokensAnalysers[i].ClearTokenCache();
            }
        }

        internal void SetText(string pText)
        {
            // The analysers must already exist from Init(). Reset() and the loop below index
            // m_ppTokensAnalysers for every token.
            Reset();

            m_pText = pText;
            m_nTextLength = pText.Length;

            // Every analyser keeps its own reference to the text and its length, so a new text
            // must be passed to all of them.
            for (int i = 0; i < m_nTokenCount; i++)
            {
                m_ppTokensAnalysers[i].SetText(pText, m_nTextLength);
            }
        }

        internal void Reset()
        {
            ResetAnalysers();
            m_nCurTextPos = 0;
            m_token.Reset();
            m_foundCells.RemoveAll();
            m_bFoundGlrCells = false;
        }

        internal void SetStartOffset(int nTextStartOffs)
        {
            m_nCurTextPos = nTextStartOffs;
        }

        internal int GetStartOffset()
        {
            return (m_nCurTextPos);
        }

        internal int GetTextLength()
        {
            return (m_nTextLength);
        }

        internal bool SearchForToken(DfaRow pDfaRow, bool bProcessIgnoreTokens)
        {
            int nTokenLength;
            int nIgnLen;
            DfaCell pCell;
            bool bResult = false;
            bool bKeyword;
            int nErrIndex, nTextIndex;

            m_foundCells.RemoveAll();
            m_bFoundGlrCells = false;
            m_token.Reset();

            nErrIndex = pDfaRow.GetErrorTokenCellIndex();
            nTextIndex = pDfaRow.GetTextTokenCellIndex();

            // The loop repeats only after a run of ignore tokens was skipped without any real
            // token matching at that spot. It ends at the first position where at least one cell
            // matches, or where neither a token nor an ignore run is found.
            while (true)
            {
                // The start is taken again on every pass, so after ignore tokens are skipped it
                // points at the new position.
                m_token.nStartPos = m_nCurTextPos;
                nIgnLen = 0;

                if (bProcessIgnoreTokens)
                {
                    nIgnLen = FindIgnoreTokensOnce(GetStartOffset());
                }

                for (int nCnt = pDfaRow.GetActiveTokenSetCount() - 1; nCnt >= 0; nCnt--)
                {
                    // Cell positions are compared here, not token indices. GetErrorTokenCellIndex
                    // and GetTextTokenCellIndex return positions within this row.
                    if (nCnt == nErrIndex || nCnt == nTextIndex)
                    {
                        // Ignore the 'error' and 'text' tokens - they aren't looked up in the text!
                        continue;
                    }

                    // Check only the tokens that are ready for assignment - Call the Check method.
                    pCell = pDfaRow.GetTokenCell(nCnt);
                    int nIndex = pCell.GetTokenIndex();

                    // EOF is not parsed by an analyser. It matches with length 0 only when the
                    // position equals the text length. A longer match found later in the same row
                    // still replaces it.
                    if (nIndex == m_nEofTokenIndex)
                    {
                        // This is 'EOF' token. It may be accepted only at the very
                        // end of the text.
                        if (GetStartOffset() == m_nTextLength)
                        {
                            m_token.nLength = 0;
                            m_foundCells.Add(pCell);
                        }

                        continue;
                    }

                    nTokenLength = m_ppTokensAnalysers[nIndex].Parse(GetStartOffset());

                    // When an ignore run starts here, a token is taken only if it is at least as
                    // long as that run. Otherwise the whitespace or comment wins and is skipped
                    // below. For example, with a 4-character comment, a 1-character operator match
                    // is dropped.
                    if (nIgnLen > 0 && nTokenLength < nIgnLen)
                    {
                        //
                        // Ignore tokens exist, and this is too short for scanning purposes.
                        //
                        continue;
                    }

                    if (nTokenLength >= 0)
                    {
                        /*
             * We add a token if the length of the found token is
             * less or equal to the length of the source passed.
             * After this we'll be looking for the longest token
             * like the MAXIMUM BACKUS-NAUR representation is.
             */

                        if (m_token.nLength < nTokenLength)
                        {
                            m_token.nLength = nTokenLength;

                            m_foundCells.RemoveAll();
                            m_bFoundGlrCells = false;
                        }

                        // A zero-length match is never added as a candidate, because it would not
                        // advance the position. Only the EOF branch above adds a cell with length
                        // 0.
                        if (nTokenLength > 0 && m_token.nLength == nTokenLength)
                        {
                            bKeyword = (m_bKeywordTokensEnabled && (m_ppTokensAnalysers[nIndex].IsKeyword()));

                            m_foundCells.Add(pCell, bKeyword);

                            // A cell with a follow-on cell marks a GLR branch point. The parser
                            // reads this flag through FoundGlrCells().
                            if (pCell.m_pNext != null)
                            {
                                m_bFoundGlrCells = true;
                            }
                        }
                    }
                }

                if (m_foundCells.GetCount() > 0)
                {
                    bResult = true;
                    break;
                }
                else
                {
                    /*
           * Nothing was found. If ignore tokens were found, skip
           * them and repeat the search from the new position.
           */
                    if (nIgnLen > 0)
                    {
                        // Skipping moves m_nCurTextPos, so the next pass scans from just after the
                        // ignore run.
                        SetStartOffset(GetStartOffset() + nIgnLen);
                    }
                    else
                    {
                        break;
                    }
                }
            } // while( 1 )

            return (bResult);
        }

        /*****************************************************************
         * In this method we search the token indicated by the 
         * nTokenIndexToSerach parameter. We lookup the token cells only;
         * this is the difference to the SearchForToken() method. 
         *****************************************************************/
        public bool UpdateToken(DfaRow pDfaRow, int nTokenIndexToSerach)
        {
            bool bResult = false;

            m_foundCells.RemoveAll();
            m_bFoundGlrCells = false;

            // Only this row's cell for the given token is taken. No text is parsed and the token
            // length stays unchanged.
            DfaCell pCell = pDfaRow.GetCellForTokenIndex(nTokenIndexToSerach);
            if (pCell != null)
            {
                m_foundCells.Add(pCell);

                if (pCell.m_pNext != null)
                {
                    m_bFoundGlrCells = true;
                }
            }

            if (m_foundCells.GetCount() > 0)
            {
                bResult = true;
            }

            return (bResult);
        }

        public DfaCellSet FoundTokenCells()
        {
            return (m_foundCells);
        }

        public bool FoundGlrCells()
        {
            return (m_bFoundGlrCells);
        }

        internal int GetErrorTokenIndex()
        {
            return (m_nErrorTokenIndex);
        }
        internal int GetTextTokenIndex()
        {
            return (m_nTextTokenIndex);
        }

        internal void AcceptToken()
        {
            // The position advances by the accepted length, which is 0 for EOF. The token and the
            // candidate set are cleared for the next search.
            SetStartOffset(GetStartOffset() + m_token.nLength);
            m_token.Reset();
            m_foundCells.RemoveAll();
            m_bFoundGlrCells = false;
        }

        /// <summary>
        /// We get the array of token indices that are processed
        /// by the lexer for a specified DFA row. The method skips 
        /// the 'error' token. 
        /// The array is of a variable size.
        /// </summary>
        /// <param name="pRow">DFA row</param>
        /// <param name="pArr">Out: array of indexes</param>
        internal void GetTokenArray(DfaRow pRow, out int[] pArr)
        {
            int nCount = 0;
            int i, nIndex;
            int nErrIndex;

            nErrIndex = pRow.GetErrorTokenCellIndex();
            // The first pass counts entries so that the result array has an exact size. The error
            // cell is excluded in both passes.
            for (i = 0; i < pRow.GetActiveTokenSetCount(); i++)
            {
                if (i != nErrIndex)
                    nCount++;
            }

            pArr = new int[nCount];

            int nCnt = 0;
            for (i = 0; i < pRow.GetActiveTokenSetCount(); i++)
            {
                if (i != nErrIndex)
                {
                    nIndex = pRow.GetTokenCell(i).GetTokenIndex();
                    // The analyser's own Index is reported, not the position in
                    // m_ppTokensAnalysers.
                    pArr[nCnt++] = m_ppTokensAnalysers[nIndex].Index;
                }
            }
        }

        /// <summary>
        /// We get the array of token indices that are processed
        /// by the lexer for a specified DFA cell set.
        /// </summary>
        /// <param name="pSet">Input: describes a set</param>
        /// <param name="pArr">Out: array of indexes</param>
        internal void GetTokenArray(DfaCellSet pSet, out int[] pArr)
        {
            int nCnt, nIndex;

            pArr = new int[pSet.GetCount()];

            for (nCnt = 0; nCnt < pSet.GetCount(); nCnt++)
            {
                nIndex = pSet.GetAt(nCnt).GetTokenIndex();
                pArr[nCnt] = m_ppTokensAnalysers[nIndex].Index;
            }
        }

        /// <summary>
        /// Resets all token analysers to their first initial state (successful reset).
        /// </summary>
        internal void ResetAnalysers()
        {
            int i;
            for (i = 0; i < m_nTokenCount; ++i)
            {
                m_ppTokensAnalysers[i].Reset();
            }
        }

        /// <summary>
        /// Finds ignore tokens in the text starting from the specified position.
        /// The method provides only a single scan of the text from the start 
        /// position. To move the position repeat the operation more times.
        /// </summary>
        /// <param name="nTextStartOffs">Start position in text</param>
        /// <returns>Length of the found token</returns>
        internal int FindIgnoreTokensOnce(int nTextStartOffs)
        {
            // Returns 0 when no ignore token matches or when none are defined. A negative analyser
            // result never lowers the maximum below 0.
            int nMaxTokenLen = 0;
            int nTokenLength;

            for (int nCounter = 0; nCounter < m_nIgnoreTokenCount; ++nCounter)
            {
                int nTokenIndex = m_pIgnoreTokenArray[nCounter];

                // Each ignore analyser is reset before it parses, so a scan at a new offset does
                // not continue from an earlier state.
                m_ppTokensAnalysers[nTokenIndex].Reset();
                nTokenLength = m_ppTokensAnalysers[nTokenIndex].Parse(nTextStartOffs);

                if (nMaxTokenLen < nTokenLength)
                {
                    nMaxTokenLen = nTokenLength;
                }
            }

            return (nMaxTokenLen);
        }

        /// <summary>
        /// Calculates the line/column/offset global position in the
        /// text. This method takes as input arguments the origin position
        /// set in the given structure.
        /// </summary>
        /// <param name="pOrigin">Origin position</param>
        /// <param name="nNewOffs">Target offset</param>
        /// <param name="pNewTextPos">Target position</param>
        internal void CalculateTextPos(TextPos pOrigin, int nNewOffs, TextPos pNewTextPos)
        {
            pNewTextPos.nOffs = nNewOffs;
            pNewTextPos.nLine = pOrigin.nLine;
            pNewTextPos.nCol = pOrigin.nCol;

            // Moving forward counts columns from the origin's column. Each newline increments the
            // line and restarts the column at 1. The origin must therefore hold a consistent line,
            // column and offset triple.
            if (nNewOffs > pOrigin.nOffs)
            {
                // Move forward
                for (int i = pOrigin.nOffs; i < nNewOffs; ++i)
                {
                    if (m_pText[i] == NEW_LINE_CHAR)
                    {
                        pNewTextPos.nLine += 1;
                        pNewTextPos.nCol = LINE_START_OFFS;
                    }
                    else
                    {
                        pNewTextPos.nCol += 1;
                    }
                }
            }
            else if (nNewOffs < pOrigin.nOffs)
            {
                // Move back and if the new line character
                // is found set the new values
                int nCnt = 0;
                // The scan goes back from the character just before the origin offset, lowering
                // the line for each newline at or after nNewOffs. It stops at the first newline
                // before nNewOffs, or at -1 when there is none. That newline's index is then used
                // as the base for the 1-based column.
                nCnt = pOrigin.nOffs - LINE_START_OFFS;
                while (nCnt >= 0)
                {
                    if (m_pText[nCnt] == NEW_LINE_CHAR)
                    {
                        if (nCnt < nNewOffs)
                            break;

                        pNewTextPos.nLine -= 1;
                    }
                    nCnt -= 1;
                }
                // Take the text "ab\ncd" and a target offset of 4 ('d'). The newline sits at 2, so
                // the column is 4 - 2 = 2. With no earlier newline, nCnt is -1 and the column is
                // nNewOffs + 1.
                pNewTextPos.nCol = nNewOffs - nCnt;
            }
        }

        /// <summary>
        /// Transforms STextInfo to TextInfo object by calculating
        /// the line and column numbers.
        /// </summary>
        /// <param name="pRefOrigin">Reference position</param>
        /// <param name="ti">Source info</param>
        /// <returns>Target info</returns>
        internal TextInfo CalculateTextInfo(TextPos pRefOrigin, STextInfo ti)
        {
            TextInfo res = new TextInfo();

            // The start position is measured from the reference origin. The length is copied
            // unchanged.
            CalculateTextPos(pRefOrigin, ti.nStartPos, res.startPos);
            res.nLength = ti.nLength;

            return (res);
        }
    }
}
