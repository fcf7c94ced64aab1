/*
 * Runs a table-driven LR parse. The lexer finds the tokens that are valid for the DFA row on top
 * of a stack. The main loop takes each cell either from a replay cache or from a fresh lexer
 * search, reports each new token, then shifts, reduces or accepts. When a row is ambiguous,
 * RunBackgroundParsing explores the choices on a copy of the stack. Ambiguity here means several
 * matching cells, GLR cells, or a variable-length text or error token. The search backtracks
 * depth-first through CSplitPoint records on a CSplitPointStack and leaves the winning cell
 * sequence in m_pCache, which the main loop then replays. Subclasses load the tables with
 * InitLexer and InitDfaTable before calling Parse, and react through the protected virtual hooks.
 */
using System;

namespace Oblelin.Parser
{
    /// <summary>
    /// Owns the lexer, the DFA table and the parse stack. Subclasses feed the tables in and
    /// override OnReduce, OnAcceptToken, OnErrorStop and UserAbort to build results, handle errors
    /// or stop the parse.
    /// </summary>
    public class ParserBase
    {
        private string m_pText; /* text to parse */
        private Lexer m_pLexer; /* token recognition */
        private DfaTable m_pDfaTable;
        private PStack m_pStack; /* needed during parsing */
        private bool m_bErrorRecoveryEnabled;
        /// <summary>
        /// Non-null only while OnReduce runs, together with the production length below. Outside
        /// that call GetProductionItemInfo returns false and GetProductionItemData returns null.
        /// </summary>
        private PStack m_pActiveStack; /* is set during use of OnReduce virtual */
        private int m_nActiveProductionLength; /* is set during use of OnReduce virtual */
        /// <summary>
        /// Resolution budget read from the DFA table on each Parse. When it is above zero, several
        /// matching cells for one token are explored in the background, and a background run may
        /// end with success once it has shifted more tokens than this with no open option left. At
        /// zero, both of these are off.
        /// </summary>
        private int m_nValidTokenCountForResolve;
        /// <summary>
        /// Cell decisions made by background parsing, each with its token offset and length and
        /// optional error data. The main loop replays them in order before asking the lexer again.
        /// </summary>
        private DfaInfoArray m_pCache; /* needed during background parsing */
        /// <summary>
        /// Collects m_pCache entries in ParseInBackground before each backtrack. The main loop
        /// replays them when both background passes fail.
        /// </summary>
        private DfaInfoArray m_pShadowCache; /* needed during background parsing */
        /// <summary>
        /// Decision points of the current background search. Cleared at the start and end of every
        /// search.
        /// </summary>
        private CSplitPointStack m_splitPoints;

        public ParserBase()
        {
            m_pLexer = new Lexer();
            m_pDfaTable = new DfaTable();
            m_pText = null;
            m_bErrorRecoveryEnabled = false;
            m_pStack = new PStack();
            m_pActiveStack = null;
            // -1 marks that no production is active.
            m_nActiveProductionLength = -1;
            m_nValidTokenCountForResolve = 0;
            m_pCache = new DfaInfoArray();
            m_pShadowCache = new DfaInfoArray();
            m_splitPoints = new CSplitPointStack();
        }

        public virtual string Text
        {
            get { return m_pText; }
            set
            {
                m_pText = value;
                m_pLexer.SetText(value);
            }
        }

        /// <summary>
        /// Resets the lexer and stack, takes the conflict budget from the table and passes the
        /// lexer's error and text token indexes to every row. It then seeds the stack with row 0
        /// and runs the loop. Returns false without parsing when the table has no rows or the lexer
        /// has no tokens.
        /// </summary>
        public virtual bool Parse()
        {
            bool bSuccess = false;

            ResetData();

            SetResolveTokTokConflicts(m_pDfaTable.ResolveTokTokConflicts);
            m_bErrorRecoveryEnabled = false;

            UpdateDfaFlags();

            /* initialize stack with start state(row 0) and parse tokens */
            if (m_pDfaTable != null && m_pDfaTable.GetCount() > 0 && m_pLexer.GetTokenCount() > 0)
            {
                StackItem pStartItem = new StackItem(m_pDfaTable.GetAt(0));
                m_pStack.Push(pStartItem);
                bSuccess = Parse(m_pStack);
            }
            return bSuccess;
        }

        /// <summary>
        /// Hands the int stream to the lexer. It must be filled before Parse, which refuses to run
        /// with zero tokens.
        /// </summary>
        protected void InitLexer(int[] pStream)
        {
            if (m_pLexer != null)
            {
                m_pLexer.Init(pStream);
            }
        }

        /// <summary>
        /// Hands the int stream to the DFA table. Row 0 of it becomes the start state in Parse.
        /// </summary>
        protected void InitDfaTable(int[] pStream)
        {
            if (m_pDfaTable != null)
            {
                m_pDfaTable.Init(pStream);
            }
        }

        protected virtual void Reset()
        {
            ResetData();
        }

        /// <summary>
        /// Polled before each reduce in both loops and after each new split point in the background
        /// loop. Returning true ends parsing with a false result.
        /// </summary>
        protected virtual bool UserAbort()
        {
            return false;
        }

        /// <summary>
        /// Called with the production index while the right-hand side is still on the stack. The
        /// returned object becomes pData of the item pushed for the left-hand side, after
        /// ClearStackData is called on the production's items.
        /// </summary>
        protected virtual StackData OnReduce(int nProductionIndex)
        {
            return null;
        }

        /// <summary>
        /// Called in the main loop only when the token start offset changes, with a position
        /// computed from the previous token. Several reduces on the same look-ahead token therefore
        /// report it once.
        /// </summary>
        protected virtual void OnAcceptToken(int nTokenIndex, TextInfo ti)
        {
        }

        /// <summary>
        /// bCanRecover is true only when a replayed error-token entry is reported, and there
        /// returning true aborts the parse while false lets it carry on past the skipped text. When
        /// bCanRecover is false the parse ends whatever the hook returns.
        /// </summary>
        protected virtual bool OnErrorStop(TErrorInfo ei, bool bCanRecover)
        {
            return false;
        }

        /// <summary>
        /// Only valid inside OnReduce. Index 0 is the leftmost symbol of the production, read at
        /// position Size - length + index. Example: stack size 7 and production length 3 give
        /// positions 4, 5 and 6 for indexes 0 to 2, the last being the top. Indexes at or past the
        /// length return false.
        /// </summary>
        protected virtual bool GetProductionItemInfo(
            int nProductionItemIndex,
            TextInfo ti)
        {
            if ((m_pActiveStack != null) &&
                (nProductionItemIndex < m_nActiveProductionLength))
            {
                StackItem pStackItem =
                    m_pActiveStack.GetAt(
                    m_pStack.Size() -
                    m_nActiveProductionLength +
                    nProductionItemIndex);
                ti.startPos.Copy(pStackItem.startPos);
                ti.nLength = pStackItem.nLength;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same position rule as GetProductionItemInfo, returning the data attached to that item,
        /// or null outside OnReduce or past the production length.
        /// </summary>
        protected virtual StackData GetProductionItemData(int nProductionItemIndex)
        {
            StackData pData = null;

            if ((m_pActiveStack != null) &&
                (nProductionItemIndex < m_nActiveProductionLength))
            {
                pData = m_pActiveStack.GetAt(
                    m_pStack.Size() -
                    m_nActiveProductionLength +
                    nProductionItemIndex).pData;
            }
            return pData;
        }

        /// <summary>
        /// Main loop on the real stack. Each pass picks one cell for the top row, from the replay
        /// cache, from an unambiguous lexer match, or after a background search refills the cache.
        /// It then shifts, reduces or accepts. Any error is reported through OnErrorStop, clears
        /// the stack data and returns false.
        /// </summary>
        private bool Parse(PStack pStack)
        {
            bool bSuccess = true;

            DfaCell pActiveCell = null;
            DfaRow pActiveRow = null;

            TErrorInfo errorInfo = new TErrorInfo();

            STextInfo sti = new STextInfo();

            TextInfo curToken = new TextInfo();
            // -1 never equals a real offset, so the first token always triggers OnAcceptToken.
            curToken.startPos.nOffs = -1;

            m_bErrorRecoveryEnabled = false;

            // Error recovery by background parsing is only attempted when the lexer defines an
            // error token.
            bool bEnableBackground = m_pLexer.GetErrorTokenIndex() > -1;

            // Line and column anchor. CalculateTextPos and CalculateTextInfo work forward from it,
            // and it moves to the start of each accepted token.
            TextPos posSourceHead = new TextPos();
            posSourceHead.nOffs = 0;
            posSourceHead.nLine = 1;
            posSourceHead.nCol = 1;

            // Read index into m_pCache while a background result is being replayed.
            int nCacheItemNextCounter = 0;

            m_pCache.RemoveAll();
            m_pShadowCache.RemoveAll();

            do
            {
                pActiveCell = null;
                pActiveRow = pStack.Top().pRow;

                bool bHasTxtTok = pActiveRow.GetTextTokenCellIndex() > -1;
                bool bHasErrTok = pActiveRow.GetErrorTokenCellIndex() > -1;

                // Replay mode: the background search already chose this cell, so the lexer is set
                // to the cached token instead of searching.
                if (nCacheItemNextCounter < m_pCache.GetCount())
                {
                    DfaInfo p = m_pCache.GetAt(nCacheItemNextCounter++);
                    pActiveCell = p.m_pDfaCell;

                    // A cached error-token cell with a recorded failure offset and row means the
                    // search recovered by skipping text. It is reported as a missing token at that
                    // offset, with that row's expected tokens, and OnErrorStop may abort.
                    if ((pActiveCell.IndexInDfaRow == pActiveRow.GetErrorTokenCellIndex()) &&
                        (p.m_nErrPos > -1) &&
                        (p.m_pErrRow != null))
                    {
                        errorInfo.errorType = TErrorInfo.ErrType.MISSING_TOKEN;
                        errorInfo.errorPos.nOffs = p.m_nErrPos;
                        m_pLexer.CalculateTextPos(posSourceHead, errorInfo.errorPos.nOffs, errorInfo.errorPos);

                        errorInfo.errorTokenInfo =
                        m_pLexer.CalculateTextInfo(posSourceHead, new STextInfo(p.m_nTokenPos, p.m_nTokenLen));
                        m_pLexer.GetTokenArray(p.m_pErrRow, out errorInfo.anLookAheadTokenIndices);

                        pStack.ClearStackData(pStack.Size());
                        if (OnErrorStop(errorInfo, true))
                        {
                            m_pCache.RemoveAll();
                            bSuccess = false;
                            return bSuccess;
                        }
                    }

                    // Align the lexer's offset and token extent with the cached entry, so the
                    // following shift or reduce works on exactly that token.
                    m_pLexer.SetStartOffset(p.m_nTokenPos);
                    m_pLexer.GetTokenInfo().nStartPos = p.m_nTokenPos;
                    m_pLexer.GetTokenInfo().nLength = p.m_nTokenLen;

                    sti.Init(p.m_nTokenPos, p.m_nTokenLen);
                    // Once every entry is consumed the cache is emptied and the counter reset, so
                    // later rows return to live lexing.
                    if (nCacheItemNextCounter == m_pCache.GetCount())
                    {
                        nCacheItemNextCounter = 0;
                        m_pCache.RemoveAll();
                    }
                }
                else if (m_pLexer.SearchForToken(pActiveRow, true) | bHasTxtTok | bHasErrTok)
                {
                    bool bHasGlrChoice = false;
                    // More than one matching cell means a token-token conflict, which is only
                    // searched when the budget is positive.
                    bool bHasCA = m_pLexer.FoundTokenCells().GetCount() > 1;
                    if (m_pLexer.FoundTokenCells().GetCount() > 0)
                    {
                        pActiveCell = m_pLexer.FoundTokenCells().GetAt(0);
                        bHasGlrChoice = m_pLexer.FoundGlrCells();
                    }

                    // Any ambiguity or variable-length token needs a background search. Otherwise
                    // the first found cell is used directly.
                    if (bHasTxtTok | bHasErrTok | bHasGlrChoice |
                        (bHasCA && GetResolveTokTokConflicts() > 0))
                    {
                        if (pActiveCell != null | bHasTxtTok | (bHasGlrChoice) |
                            (bHasCA && GetResolveTokTokConflicts() > 0))
                        {
                            // First pass runs without error tokens. On success m_pCache is filled
                            // and continue restarts the loop in replay mode.
                            if (RunBackgroundParsing(pStack, pActiveRow))
                            {
                                continue;
                            }
                        }

                        // Second pass allows error tokens. The flag stays set for later background
                        // runs until the next Parse.
                        if (bEnableBackground)
                        {
                            m_bErrorRecoveryEnabled = true;
                            if (RunBackgroundParsing(pStack, pActiveRow))
                            {
                                continue;
                            }
                        }

                        // Both passes failed but the last search saved entries. They are moved
                        // into m_pCache and replayed from here.
                        if (m_pShadowCache.GetCount() > 0)
                        {
                            m_pCache.Copy(m_pShadowCache);
                            m_pShadowCache.RemoveAll();
                            continue;
                        }

                        // The error is located at the lexer's current start offset, converted to
                        // line and column from the anchor.
                        errorInfo.errorPos.nOffs = m_pLexer.GetStartOffset();
                        m_pLexer.CalculateTextPos(posSourceHead, errorInfo.errorPos.nOffs, errorInfo.errorPos);
                        // A row with a text token cell that still could not be matched reports an
                        // incomplete token with an empty look-ahead list.
                        if (bHasTxtTok)
                        {
                            errorInfo.errorType = TErrorInfo.ErrType.INCOMPLETE_TOKEN;
                            errorInfo.anLookAheadTokenIndices = new int[0];
                            OnErrorStop(errorInfo, false);
                            pStack.ClearStackData(pStack.Size());
                        }
                        else
                        {
                            errorInfo.errorType = TErrorInfo.ErrType.MISSING_TOKEN;
                            m_pLexer.GetTokenArray(pActiveRow, out errorInfo.anLookAheadTokenIndices);
                            pStack.ClearStackData(pStack.Size());
                            OnErrorStop(errorInfo, false);
                        }
                        bSuccess = false;
                        return bSuccess;
                    }
                    else
                    {
                        // Unambiguous match: take the lexer's token extent.
                        sti = m_pLexer.GetTokenInfo();
                    }
                }
                else
                {
                    // No token matched and the row has no text or error cell: a missing token,
                    // listing the tokens this row expects.
                    errorInfo.errorPos.nOffs = m_pLexer.GetStartOffset();
                    m_pLexer.CalculateTextPos(posSourceHead, errorInfo.errorPos.nOffs, errorInfo.errorPos);

                    errorInfo.errorType = TErrorInfo.ErrType.MISSING_TOKEN;
                    m_pLexer.GetTokenArray(pActiveRow, out errorInfo.anLookAheadTokenIndices);
                    OnErrorStop(errorInfo, false);
                    bSuccess = false;
                    pStack.ClearStackData(pStack.Size());
                    return bSuccess;
                }

                // A reduce does not consume the look-ahead, so the same start offset comes back.
                // Only a new offset is reported and moves the anchor.
                if (curToken.startPos.nOffs != sti.nStartPos)
                {
                    curToken.Copy(m_pLexer.CalculateTextInfo(posSourceHead, sti));
                    posSourceHead.Copy(curToken.startPos);
                    OnAcceptToken(pActiveCell.GetTokenIndex(), curToken);
                }

                // OnReduce reads the right-hand side through m_pActiveStack before ProcessReduce
                // pops it. Its result is attached to the goto item pushed in its place.
                if (pActiveCell.GetAction() == DfaCell.ACTION.Reduce)
                {
                    DfaCell.REDUCE_INFO ri = pActiveCell.GetReduceInfo();
                    m_pActiveStack = pStack;
                    m_nActiveProductionLength = ri.nProductionLength;
                    StackData pData = OnReduce(ri.nProductionIndex);
                    m_nActiveProductionLength = 0;
                    m_pActiveStack = null;

                    if (UserAbort())
                    {
                        bSuccess = false;
                        return bSuccess;
                    }
                    pStack.ClearStackData(ri.nProductionLength);
                    ProcessReduce(pStack, pActiveCell, curToken);
                    pStack.Top().pData = pData;
                }
                else if (pActiveCell.GetAction() == DfaCell.ACTION.Shift)
                {
                    ProcessShift(pStack, pActiveCell, curToken);
                }
                else if (pActiveCell.GetAction() == DfaCell.ACTION.Accept)
                {
                    // Accept ends the loop with bSuccess still true.
                    break;
                }

            } while (true);

            // Releases remaining stack data and resets lexer and stack after a successful parse.
            pStack.ClearStackData(pStack.Size());
            ResetData();
            return bSuccess;
        }

        /// <summary>
        /// Works on a copy of the stack, so the search's pushes and pops leave the caller's stack
        /// alone. The first split point is built from the lexer's found cells and the row's text
        /// token cell, and also its error token cell when recovery is on. If none of these apply it
        /// is popped and nothing is searched. The lexer's offset, token info and found cells are
        /// saved and restored around the search, so only m_pCache shows the outcome.
        /// </summary>
        private bool RunBackgroundParsing(PStack pStack, DfaRow pRow)
        {
            bool bRet = false;

            DfaCellSet cellSet = new DfaCellSet();

            cellSet.Copy(m_pLexer.FoundTokenCells());
            STextInfo token = new STextInfo(m_pLexer.GetTokenInfo());
            int nTextPos = m_pLexer.GetStartOffset();

            PStack stack = new PStack(pStack);
            stack.NullStackData();
            m_splitPoints.Clear();

            bool bSearchOptions = false;

            CSplitPoint pSplitPoint = m_splitPoints.AddNewTop();
            SetSplitPointCommonPart(stack, pSplitPoint);

            // Each generator is evaluated with | so all of them run and each adds its option bit
            // to the same split point.
            bSearchOptions = GenerateValidCellSequenceSplitPoint(pSplitPoint) | bSearchOptions;
            bSearchOptions = GenerateVariableTokenSplitPoint(TRType.TR_TXT_TOK, pSplitPoint) | bSearchOptions;
            if (m_bErrorRecoveryEnabled)
            {
                bSearchOptions = GenerateVariableTokenSplitPoint(TRType.TR_ERR_TOK, pSplitPoint) | bSearchOptions;
            }

            if (bSearchOptions == false)
            {
                m_splitPoints.Pop();
            }
            else
            {
                // The lexer's token cache is enabled only for the duration of the search.
                m_pLexer.EnableTokenCache(true);

                bRet = ParseInBackground(nTextPos, pRow);

                m_pLexer.EnableTokenCache(false);
            }

            m_pLexer.GetTokenInfo().Copy(token);
            m_pLexer.SetStartOffset(nTextPos);
            m_pLexer.FoundTokenCells().Copy(cellSet);

            return bRet;
        }

        /// <summary>
        /// Snapshot needed to restart from this point: stack, token, text offset, found cells and
        /// the m_pCache length. ParseInBackground truncates the cache back to that length when it
        /// backtracks here.
        /// </summary>
        private void SetSplitPointCommonPart(PStack pStack, CSplitPoint pSplitPoint)
        {
            pSplitPoint.m_stack.Copy(pStack);

            pSplitPoint.m_tokenInfo.Copy(m_pLexer.GetTokenInfo());
            pSplitPoint.m_nTextPos = m_pLexer.GetStartOffset();
            pSplitPoint.m_cellSet.Copy(m_pLexer.FoundTokenCells());
            pSplitPoint.m_nTokCacheCount = m_pCache.GetCount();
        }

        /// <summary>
        /// Enables iteration over the found cells when there are any. Index -1 makes the first
        /// advance pick cell 0.
        /// </summary>
        private bool GenerateValidCellSequenceSplitPoint(CSplitPoint pSplitPoint)
        {
            bool bRet = false;
            if (pSplitPoint.m_cellSet.GetCount() > 0)
            {
                pSplitPoint.m_nIndInCellSet = -1;
                pSplitPoint.m_type |= (int)TRType.TR_CELL_SEQ;
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Returns the next cell to try, or null once this option is used up. It first follows the
        /// current test cell's m_pNext chain, then steps to the next m_cellSet entry. Entries past
        /// index 0 are only taken when the budget is positive. Every choice rewinds the lexer to
        /// the split point's offset and token. Example: two found cells and budget 0 give cell 0
        /// and its chain. Index 1 is then refused, TR_CELL_SEQ is cleared and m_eActive is released
        /// for the next option type.
        /// </summary>
        private DfaCell AdvancePositionInValidCellSequenceSplitPoint(TRType type,
            CSplitPoint pSplitPoint)
        {
            DfaCell pNextTestCell = null;

            if ((pSplitPoint.m_type & (int)type) == (int)type)
            {
                if ((pSplitPoint.m_eActive == TRType.TR_UNDEF) ||
                    (pSplitPoint.m_eActive == type))
                {
                    pSplitPoint.m_eActive = type;

                    if (pSplitPoint.m_pTestCell != null && pSplitPoint.m_pTestCell.m_pNext != null)
                    {
                        pNextTestCell = pSplitPoint.m_pTestCell.m_pNext;
                        pSplitPoint.m_pTestCell = pNextTestCell;
                        m_pLexer.SetStartOffset(pSplitPoint.m_nTextPos);
                        m_pLexer.GetTokenInfo().Copy(pSplitPoint.m_tokenInfo);
                        m_pLexer.FoundTokenCells().RemoveAll();
                    }

                    if (pNextTestCell == null)
                    {
                        pSplitPoint.m_nIndInCellSet++;
                        if (pSplitPoint.m_nIndInCellSet < pSplitPoint.m_cellSet.GetCount())
                        {
                            if (pSplitPoint.m_nIndInCellSet == 0 ||
                                GetResolveTokTokConflicts() > 0)
                            {
                                pNextTestCell = pSplitPoint.m_cellSet.GetAt(pSplitPoint.m_nIndInCellSet);
                                pSplitPoint.m_pTestCell = pNextTestCell;
                                m_pLexer.SetStartOffset(pSplitPoint.m_nTextPos);
                                m_pLexer.GetTokenInfo().Copy(pSplitPoint.m_tokenInfo);
                                m_pLexer.FoundTokenCells().RemoveAll();
                                return pNextTestCell;
                            }
                        }
                        pSplitPoint.m_type &= ~((int)TRType.TR_CELL_SEQ);
                        pSplitPoint.m_eActive = TRType.TR_UNDEF;
                    }
                }
            }
            return pNextTestCell;
        }

        /// <summary>
        /// Simulates on a stack copy the reductions the pattern cell causes, until a shift on the
        /// same token index is reached. Returns that shift's target row, which is the row that must
        /// match the text following the variable token. Returns null if a goto row has no cell for
        /// the token.
        /// </summary>
        private DfaRow GetNextShiftingRow(PStack pStack, DfaCell pCell)
        {
            PStack stack = new PStack(pStack);
            int nTextTokIndex = pCell.GetTokenIndex();
            DfaRow pNextRow = null;

            while (true)
            {
                if (pCell.GetAction() == DfaCell.ACTION.Shift)
                {
                    DfaCell.SHIFT_INFO si = pCell.GetShiftInfo();
                    pNextRow = m_pDfaTable.GetAt(si.nTargetState);
                    break;
                }

                else if (pCell.GetAction() == DfaCell.ACTION.Reduce)
                {
                    DfaCell.REDUCE_INFO ri = pCell.GetReduceInfo();
                    stack.Pop(ri.nProductionLength);
                    DfaRow pReducedRow = stack.Top().pRow;

                    pCell = pReducedRow.GetRuleCell(ri.nRuleIndex);
                    DfaCell.SHIFT_INFO si = pCell.GetShiftInfo();
                    pReducedRow = m_pDfaTable.GetAt(si.nTargetState);

                    // Re-evaluates the same token in the goto row, as a reduce does not consume
                    // it. A missing cell ends the walk with null.
                    pCell = pReducedRow.GetCellForTokenIndex(nTextTokIndex);
                    if (pCell == null)
                    {
                        break;
                    }
                    stack.Push(new StackItem(pReducedRow));
                }
            }
            return pNextRow;
        }

        /// <summary>
        /// Maps the option type to the row's text or error token cell index, and -1 for any other
        /// type.
        /// </summary>
        private int GetVariableTokenIndex(TRType type, DfaRow pRow)
        {
            int nIndex = -1;

            if (type == TRType.TR_TXT_TOK)
            {
                nIndex = pRow.GetTextTokenCellIndex();
            }
            else if (type == TRType.TR_ERR_TOK)
            {
                nIndex = pRow.GetErrorTokenCellIndex();
            }
            return nIndex;
        }

        /// <summary>
        /// Registers a variable-length text or error token option. This needs a cell of that kind
        /// in the split point's top row, unread text, and a cell that leads to a shift. It stores
        /// the row after that shift, a starting length of 0, and whether that row itself has the
        /// same kind of cell.
        /// </summary>
        private bool GenerateVariableTokenSplitPoint(TRType type, CSplitPoint pSplitPoint)
        {
            bool bRet = false;
            DfaRow pRow = pSplitPoint.m_stack.Top().pRow;
            int nIndex = GetVariableTokenIndex(type, pRow);

            if ((nIndex > -1) && (m_pLexer.GetStartOffset() < m_pLexer.GetTextLength()))
            {
                DfaCell pSearchPattern = pRow.GetTokenCell(nIndex);
                DfaRow pNextShiftingRow = GetNextShiftingRow(pSplitPoint.m_stack, pSearchPattern);

                if (pNextShiftingRow != null)
                {
                    pSplitPoint.SetNextShiftingRow(type, pNextShiftingRow);
                    pSplitPoint.SetVarTokenLength(type, 0);
                    nIndex = GetVariableTokenIndex(type, pNextShiftingRow);
                    pSplitPoint.SetNextRowHasVarToken(type, (nIndex > -1));
                    pSplitPoint.m_type |= (int)type;
                    bRet = true; /* variable token length possible */
                }
            }
            return bRet;
        }

        /// <summary>
        /// Grows the variable token. It starts one past the last tried length and searches from
        /// there for a token the following row accepts. The first offset where the search succeeds
        /// fixes the token's length. If the following row has its own variable cell, any offset is
        /// accepted. Example: split at offset 100 with length 0 searches from 101. If the lexer's
        /// start offset is 101 on success, the length becomes 1, the lexer is rewound to 100 and
        /// the token length is set to 1.
        /// </summary>
        private DfaCell AdvancePositionInVariableTokenSplitPoint(TRType type,
            CSplitPoint pSplitPoint)
        {
            DfaCell pNextTestCell = null;
            int nIncrement = pSplitPoint.GetVarTokenLength(type);
            bool bAdvancePosition = false;

            if (((pSplitPoint.m_type & (int)type) == (int)type) &&
                ((pSplitPoint.m_nTextPos + nIncrement) < m_pLexer.GetTextLength()) &&
                ((pSplitPoint.m_eActive == TRType.TR_UNDEF) ||
                (pSplitPoint.m_eActive == type)))
            {
                pSplitPoint.m_eActive = type;

                DfaRow pRow = pSplitPoint.m_stack.Top().pRow;
                int nIndex = GetVariableTokenIndex(type, pRow);
                DfaCell pSearchPattern = pRow.GetTokenCell(nIndex);
                DfaRow pShiftingRow = pSplitPoint.GetNextShiftingRow(type);
                nIncrement++;
                // Only the error token search passes false as SearchForToken's second argument.
                bool bWithDynamicTokenEnd = !(type == TRType.TR_ERR_TOK);

                while (true)
                {
                    m_pLexer.SetStartOffset(pSplitPoint.m_nTextPos + nIncrement);
                    if (m_pLexer.SearchForToken(pShiftingRow, bWithDynamicTokenEnd) ||
                        pSplitPoint.GetNextRowHasVarToken(type))
                    {
                        nIncrement = m_pLexer.GetStartOffset() - pSplitPoint.m_nTextPos;
                        m_pLexer.SetStartOffset(pSplitPoint.m_nTextPos);
                        m_pLexer.GetTokenInfo().Copy(pSplitPoint.m_tokenInfo);
                        m_pLexer.GetTokenInfo().nLength = nIncrement;
                        pSplitPoint.SetVarTokenLength(type, nIncrement);
                        pSplitPoint.m_pTestCell = pSearchPattern;
                        pNextTestCell = pSearchPattern;
                        break;   /* success */
                    }
                    else
                    {
                        // On a miss the next trial starts one past the lexer's current start
                        // offset.
                        nIncrement = m_pLexer.GetStartOffset() - pSplitPoint.m_nTextPos + 1;
                    }

                    // Trials stop once the trial offset passes the text end.
                    if ((pSplitPoint.m_nTextPos + nIncrement) > m_pLexer.GetTextLength())
                    {
                        break;
                    }
                }

                // No length worked, so the option is dropped and another type may become active.
                if (pNextTestCell == null)
                {
                    pSplitPoint.m_type &= ~((int)type);
                    pSplitPoint.m_eActive = TRType.TR_UNDEF;
                }
            }
            return pNextTestCell;
        }

        /* here we have to ensure that test cells only under the conditions defined in SetResolveTokTokConflicts() 
         * are considered */
        private DfaCell AdvancePositionInSplitPoint(CSplitPoint pSplitPoint)
        {
            DfaCell pNextTestCell = null;

            if (pSplitPoint != null)
            {
                pNextTestCell = AdvancePositionInValidCellSequenceSplitPoint(TRType.TR_CELL_SEQ, pSplitPoint);
                if (pNextTestCell == null)
                {
                    pNextTestCell = AdvancePositionInVariableTokenSplitPoint(TRType.TR_TXT_TOK, pSplitPoint);
                }
                if (pNextTestCell == null)
                {
                    pNextTestCell = AdvancePositionInVariableTokenSplitPoint(TRType.TR_ERR_TOK, pSplitPoint);
                }
            }
            return pNextTestCell;
        }

        /// <summary>
        /// Backtracking step. The newest split point is advanced first. An exhausted one is popped
        /// and the one below is tried, which makes the search depth-first. Returns null when the
        /// stack empties, which fails the search.
        /// </summary>
        private CSplitPoint CalculateNextSearchOption()
        {
            CSplitPoint pNextSplitPoint = null;
            CSplitPoint pTempSplitPoint = m_splitPoints.Top();

            while (pTempSplitPoint != null)
            {
                if (AdvancePositionInSplitPoint(pTempSplitPoint) != null)
                {
                    pNextSplitPoint = pTempSplitPoint;
                    break;
                }
                else
                {
                    m_splitPoints.Pop();
                    pTempSplitPoint = m_splitPoints.Top();
                }
            }
            return pNextSplitPoint;
        }

        /// <summary>
        /// True when the newest split point still has an option bit set.
        /// </summary>
        private bool SearchOptionsExist()
        {
            CSplitPoint pSplitPoint = m_splitPoints.Top();
            return (pSplitPoint != null) && (pSplitPoint.m_type != 0);
        }

        /// <summary>
        /// Trial parse on a local stack that records every chosen cell in m_pCache. Each pass is in
        /// one of three modes. Backtrack mode picks the next option after a dead end. Redo mode
        /// looks the same token up again after a reduce. Normal mode searches a token and may push
        /// a new split point. Returns true at Accept, or when the budget is exceeded with no option
        /// left. Returns false when options run out or the user aborts, and then m_pCache is
        /// emptied.
        /// </summary>
        private bool ParseInBackground(int nStartPos, DfaRow pStartRow)
        {
            bool bRet = true;

            DfaCell pCurrentCell = null;
            DfaRow pCurrentRow = null;

            int nShiftingTokenCounter = 0;
            PStack stack = new PStack();
            bool bRedecuing = false;

            // Offset and row of the last failure, stored in the next error-token entry so the main
            // loop can report where text was skipped.
            int errorTokenStartPos = nStartPos;
            DfaRow errorTokenRow = pStartRow;
            TextInfo curToken = new TextInfo();
            int nCacheItemLastCounter = 0;
            // Starts in backtrack mode, because the first split point already exists and the local
            // stack is empty until its copy is loaded.
            bool bSearchListConstruction = (m_splitPoints.Top() != null);
            m_pShadowCache.RemoveAll();
            do
            { /* main loop */
                if (bSearchListConstruction)
                { /* copy only the new cache entries into the shadow cache */
                    // Only entries added since the last copy are moved into the shadow cache,
                    // before the branch is abandoned.
                    if (m_pShadowCache.GetCount() < m_pCache.GetCount())
                    {
                        int nCount = m_pCache.GetCount() - nCacheItemLastCounter;
                        m_pShadowCache.Copy(m_pCache, nCacheItemLastCounter, nCount);
                        nCacheItemLastCounter = m_pCache.GetCount();
                    }
                    CSplitPoint pSplitPoint = CalculateNextSearchOption();
                    if (pSplitPoint != null)
                    {
                        // The shift count restarts on each branch, so the budget applies per
                        // branch.
                        nShiftingTokenCounter = 0;
                        stack.Copy(pSplitPoint.m_stack);
                        // Drops cache entries made after this split point was recorded.
                        m_pCache.SetCount(pSplitPoint.m_nTokCacheCount);
                        // Keeps the copy index within the shortened cache so the next shadow copy
                        // range stays valid.
                        if (m_pCache.GetCount() < nCacheItemLastCounter)
                        {
                            nCacheItemLastCounter = m_pCache.GetCount();
                        }
                        pCurrentCell = pSplitPoint.m_pTestCell;
                        bSearchListConstruction = false;
                    }
                    else
                    {
                        bRet = false;
                        break;
                    }
                }
                else if (bRedecuing)
                {
                    bRedecuing = false;
                    int nTokenIndex = pCurrentCell.GetTokenIndex();
                    pCurrentRow = stack.Top().pRow;
                    if (m_pLexer.UpdateToken(pCurrentRow, nTokenIndex))
                    {
                        pCurrentCell = m_pLexer.FoundTokenCells().GetAt(0);
                        if (m_pLexer.FoundGlrCells())
                        {
                            // GLR cells in the goto row become a new split point, and the loop
                            // continues without recording a cell.
                            CSplitPoint pSplitPoint = m_splitPoints.AddNewTop();
                            SetSplitPointCommonPart(stack, pSplitPoint);
                            GenerateValidCellSequenceSplitPoint(pSplitPoint);
                            continue;
                        }
                    }
                    else
                    {
                        // The token does not fit the goto row: dead end, backtrack.
                        bSearchListConstruction = true;
                        continue;
                    }
                }
                else
                {
                    pCurrentCell = null;

                    pCurrentRow = stack.Top().pRow;
                    bool bHasTxtTok = pCurrentRow.GetTextTokenCellIndex() > -1;
                    bool bHasErrTok = m_bErrorRecoveryEnabled &&
                        (pCurrentRow.GetErrorTokenCellIndex() > -1);
                    // | keeps SearchForToken running even when a text or error cell exists, so
                    // FoundTokenCells is current.
                    if (!(m_pLexer.SearchForToken(pCurrentRow, true) | bHasTxtTok | bHasErrTok))
                    {
                        // Remember where the search failed before backtracking.
                        errorTokenStartPos = m_pLexer.GetStartOffset();
                        errorTokenRow = pCurrentRow;
                        bSearchListConstruction = true;
                        continue;
                    }

                    bool bHasCA = m_pLexer.FoundTokenCells().GetCount() > 1;
                    bool bHasGlrChoice = false;
                    if (m_pLexer.FoundTokenCells().GetCount() > 0)
                    {
                        pCurrentCell = m_pLexer.FoundTokenCells().GetAt(0);
                        bHasGlrChoice = m_pLexer.FoundGlrCells();
                    }

                    // Same ambiguity test as the main loop, but error cells count only when
                    // recovery is enabled.
                    if (bHasTxtTok | bHasErrTok | bHasGlrChoice |
                        (bHasCA && GetResolveTokTokConflicts() > 0))
                    {
                        CSplitPoint pSplitPoint = m_splitPoints.AddNewTop();
                        SetSplitPointCommonPart(stack, pSplitPoint);

                        bool bSearchPossible = false;

                        if ((bHasCA && GetResolveTokTokConflicts() > 0) || (bHasGlrChoice))
                        {
                            bSearchPossible = GenerateValidCellSequenceSplitPoint(pSplitPoint);
                        }
                        if (bHasTxtTok)
                        {
                            bSearchPossible = GenerateVariableTokenSplitPoint(TRType.TR_TXT_TOK, pSplitPoint) | bSearchPossible;
                        }
                        if (bHasErrTok)
                        {
                            bSearchPossible = GenerateVariableTokenSplitPoint(TRType.TR_ERR_TOK, pSplitPoint) | bSearchPossible;
                        }
                        if (bSearchPossible == false)
                        {
                            m_splitPoints.Pop();
                        }

                        if (UserAbort())
                        {
                            bRet = false;
                            break;
                        }

                        // A missing or conflicting cell takes its first choice from the new split
                        // point. When only text or error variants exist and a cell matched, that
                        // cell is tried first and the variants remain for backtracking.
                        if (((pCurrentCell == null) ||
                            (bHasCA && GetResolveTokTokConflicts() > 0)) ||
                            (bHasGlrChoice))
                        {
                            errorTokenStartPos = m_pLexer.GetStartOffset();
                            errorTokenRow = pCurrentRow;
                            pCurrentCell = AdvancePositionInSplitPoint(pSplitPoint);
                        }

                        if (pCurrentCell == null)
                        {
                            bSearchListConstruction = true;
                            continue;
                        }
                    }
                }

                DfaInfo p = new DfaInfo(pCurrentCell, m_pLexer.GetTokenInfo().nStartPos,
                    m_pLexer.GetTokenInfo().nLength);
                curToken.Init(m_pLexer.GetTokenInfo().nStartPos, 0, 0, m_pLexer.GetTokenInfo().nLength);

                // An error-token cell carries the last failure offset and row for the report made
                // during replay.
                if (pCurrentCell.GetTokenIndex() == m_pLexer.GetErrorTokenIndex())
                {
                    p.m_nErrPos = errorTokenStartPos; ;
                    p.m_pErrRow = errorTokenRow;
                }

                // Cleared so later entries do not inherit the failure data.
                errorTokenStartPos = -1;
                errorTokenRow = null;
                m_pCache.Add(p);

                if (pCurrentCell.GetAction() == DfaCell.ACTION.Reduce)
                {
                    if (UserAbort())
                    {
                        bRet = false;
                        break;
                    }
                    // The look-ahead is not consumed, so the next pass uses redo mode on the goto
                    // row.
                    ProcessReduce(stack, pCurrentCell, curToken);
                    bRedecuing = true;
                }
                else if (pCurrentCell.GetAction() == DfaCell.ACTION.Shift)
                {
                    ++nShiftingTokenCounter;
                    ProcessShift(stack, pCurrentCell, curToken);
                }
                else if (pCurrentCell.GetAction() == DfaCell.ACTION.Accept)
                {
                    break;
                }

                // Budget cut-off. Example: with budget 2, the third shift on the branch with no
                // open option ends the run with true.
                if ((GetResolveTokTokConflicts() > 0) &&
                    (nShiftingTokenCounter > GetResolveTokTokConflicts()) &&
                    (!SearchOptionsExist()))
                {
                    break;
                }
            } while (true);

            if (!bRet)
            {
                m_pCache.SetCount(0);
            }
            // The search leaves no split points behind.
            m_splitPoints.Clear();
            return bRet;
        }

        /// <summary>
        /// Pushes the target row with the token's extent and the current m_pCache length, then has
        /// the lexer accept the token.
        /// </summary>
        private void ProcessShift(PStack pStack, DfaCell pCell, TextInfo curToken)
        {
            DfaCell.SHIFT_INFO si = pCell.GetShiftInfo();

            StackItem pStackItem = new StackItem(
                m_pDfaTable.GetAt(si.nTargetState),
                curToken.startPos,
                curToken.nLength,
                m_pCache.GetCount());

            pStack.Push(pStackItem);
            m_pLexer.AcceptToken();
        }

        /// <summary>
        /// Builds the goto item's span from the leftmost right-hand item's start to the top item's
        /// end. Example: items at offset 10 (length 3) and 14 (length 5) give start 10 and length
        /// 14 + 5 - 10 = 9. An empty production takes the current token's start with length 0.
        /// </summary>
        private void ProcessReduce(PStack pStack, DfaCell pCell, TextInfo curToken)
        {
            DfaCell.REDUCE_INFO ri = pCell.GetReduceInfo();

            TextPos pos = new TextPos();
            int nLength = 0;

            if (ri.nProductionLength > 0)
            {
                StackItem pStackItem = pStack.GetBackAt(ri.nProductionLength - 1);
                pos.Copy(pStackItem.startPos);
                nLength = pStack.Top().startPos.nOffs + pStack.Top().nLength - pos.nOffs;
            }
            else
            {
                pos.Copy(curToken.startPos);
                nLength = 0;
            }

            pStack.Pop(ri.nProductionLength);

            // The goto target comes from the rule cell of the row uncovered by the pop.
            pCell = pStack.Top().pRow.GetRuleCell(ri.nRuleIndex);
            DfaCell.SHIFT_INFO si = pCell.GetShiftInfo();

            StackItem pNewStackItem = new StackItem(
                m_pDfaTable.GetAt(si.nTargetState),
                pos,
                nLength,
                m_pCache.GetCount());

            pStack.Push(pNewStackItem);
        }

        private void ResetData()
        {
            m_pLexer.Reset();
            m_pStack.Reset();
        }

        private void UpdateDfaFlags()
        {
            if (m_pDfaTable != null && m_pLexer != null)
            {
                for (int i = 0; i < m_pDfaTable.GetCount(); i++)
                {
                    m_pDfaTable.GetAt(i).UpdateSpecTokenCellIndexes(
                        m_pLexer.GetErrorTokenIndex(),
                        m_pLexer.GetTextTokenIndex());
                }
            }
        }

        /// <summary>
        /// Conflict resolution budget, set once per Parse from the DFA table.
        /// </summary>
        private int GetResolveTokTokConflicts()
        {
            return m_nValidTokenCountForResolve;
        }

        private void SetResolveTokTokConflicts(int nValue)
        {
            m_nValidTokenCountForResolve = nValue;
        }
    }

    /// <summary>
    /// One backtracking point: a snapshot of parser state, the option types still open in m_type,
    /// and per-type iteration state. Nodes are linked both ways and reused by CSplitPointStack.
    /// </summary>
    class CSplitPoint
    {
        public CSplitPoint m_pPrev;
        public CSplitPoint m_pNext;
        public int m_type;               /* combination of TRType with OR */
        public TRType m_eActive;           /* set when analysis of TRType starts */
        public PStack m_stack;              /* copy of parse stack to build text search result list */
        public STextInfo m_tokenInfo;       /* current token to compensate text skip during search */
        public int m_nTextPos;           /* current text position to compensate text skip during search */
        public int m_nIndInCellSet = -1;    /* current textsearch at using (TR_CELL_SEQ) */
        public int m_nTokCacheCount;     /* valid (needed) length of copied tokencache */
        public DfaCell m_pTestCell;          /* current textsearch cell using (TR_CELL_SEQ) */
        public DfaCellSet m_cellSet;         /* matching sequence of Cells */
        protected int m_nTextTokLength;  /* current text length for (TR_TXT_TOK) */
        protected DfaRow m_pNextShiftingRow4TT;
        protected bool m_bNextRowHasTxtTok;
        protected int m_nErrorTokLength; /* current text length for (TR_ERR_TOK) */
        protected DfaRow m_pNextShiftingRow4ET;
        protected bool m_bNextRowHasErrTok;

        public CSplitPoint()
        {
            m_pPrev = null;
            m_pNext = null;
            m_stack = new PStack();
            m_tokenInfo = new STextInfo();
            m_cellSet = new DfaCellSet();
            Reset();
        }

        /// <summary>
        /// Clears all option state but keeps m_pPrev and m_pNext so the node stays linked for
        /// reuse. m_stack is left as is, and SetSplitPointCommonPart overwrites it.
        /// </summary>
        public void Reset()
        {
            m_type = 0;
            m_eActive = TRType.TR_UNDEF;
            m_tokenInfo.Reset();
            m_nTextPos = 0;
            m_nTokCacheCount = 0;
            m_pTestCell = null;
            m_cellSet.RemoveAll();
            m_nIndInCellSet = -1;
            m_pNextShiftingRow4TT = null;
            m_bNextRowHasTxtTok = false;
            m_nTextTokLength = 0;
            m_pNextShiftingRow4ET = null;
            m_bNextRowHasErrTok = false;
            m_nErrorTokLength = 0;
        }

        /// <summary>
        /// TR_TXT_TOK and TR_ERR_TOK have separate slots here and in the accessors below. Other
        /// types read null, 0 or false, and writes for them are ignored.
        /// </summary>
        public DfaRow GetNextShiftingRow(TRType type)
        {
            if (type == TRType.TR_TXT_TOK)
            {
                return m_pNextShiftingRow4TT;
            }
            else if (type == TRType.TR_ERR_TOK)
            {
                return m_pNextShiftingRow4ET;
            }
            return null;
        }

        public void SetNextShiftingRow(TRType type, DfaRow pRow)
        {
            if (type == TRType.TR_TXT_TOK)
            {
                m_pNextShiftingRow4TT = pRow;
            }
            else if (type == TRType.TR_ERR_TOK)
            {
                m_pNextShiftingRow4ET = pRow;
            }
        }

        public int GetVarTokenLength(TRType type)
        {
            if (type == TRType.TR_TXT_TOK)
            {
                return m_nTextTokLength;
            }
            else if (type == TRType.TR_ERR_TOK)
            {
                return m_nErrorTokLength;
            }
            return 0;
        }

        public void SetVarTokenLength(TRType type, int nLength)
        {
            if (type == TRType.TR_TXT_TOK)
            {
                m_nTextTokLength = nLength;
            }
            else if (type == TRType.TR_ERR_TOK)
            {
                m_nErrorTokLength = nLength;
            }
        }

        public bool GetNextRowHasVarToken(TRType type)
        {
            if (type == TRType.TR_TXT_TOK)
            {
                return m_bNextRowHasTxtTok;
            }
            else if (type == TRType.TR_ERR_TOK)
            {
                return m_bNextRowHasErrTok;
            }
            return false;
        }

        public void SetNextRowHasVarToken(TRType type, Boolean bHasVarTok)
        {
            if (type == TRType.TR_TXT_TOK)
            {
                m_bNextRowHasTxtTok = bHasVarTok;
            }
            else if (type == TRType.TR_ERR_TOK)
            {
                m_bNextRowHasErrTok = bHasVarTok;
            }
        }
    }

    /// <summary>
    /// Linked stack of split points whose nodes are reused. Pop only moves the top pointer back,
    /// and AddNewTop reuses the next node, after Reset, before allocating another.
    /// </summary>
    class CSplitPointStack
    {
        private CSplitPoint m_pCurrentTop;
        private CSplitPoint m_pBottom;

        public CSplitPointStack()
        {
            m_pCurrentTop = null;
            m_pBottom = null;
        }

        public CSplitPoint AddNewTop()
        {
            if (m_pBottom == null)
            {
                m_pBottom = new CSplitPoint();
            }

            // Empty stack: the bottom node becomes the top again.
            if (m_pCurrentTop == null)
            {
                m_pCurrentTop = m_pBottom;
                m_pCurrentTop.Reset();
            }
            else if (m_pCurrentTop.m_pNext == null)
            {
                CSplitPoint pNewTop = new CSplitPoint();
                pNewTop.m_pPrev = m_pCurrentTop;
                m_pCurrentTop.m_pNext = pNewTop;
                m_pCurrentTop = pNewTop;
            }
            else
            {
                m_pCurrentTop = m_pCurrentTop.m_pNext;
                m_pCurrentTop.Reset();
            }
            return m_pCurrentTop;
        }

        /// <summary>
        /// Popping the bottom node leaves the top null, because it has no m_pPrev. Nodes above stay
        /// linked for reuse.
        /// </summary>
        public void Pop()
        {
            if (m_pCurrentTop != null)
            {
                CSplitPoint pNewTop = m_pCurrentTop.m_pPrev;
                m_pCurrentTop = pNewTop;
            }
        }

        public CSplitPoint Top()
        {
            return m_pCurrentTop;
        }

        /// <summary>
        /// Unlinks every node from the bottom up, so the next AddNewTop allocates a fresh bottom
        /// node.
        /// </summary>
        public void Clear()
        {
            while (m_pBottom != null)
            {
                CSplitPoint pNewBottom = m_pBottom.m_pNext;
                m_pBottom.m_pPrev = null;
                m_pBottom = pNewBottom;
            }
            m_pCurrentTop = null;
        }
    }

    /// <summary>
    /// Parse stack entry: DFA row, source span, the m_pCache length at push time, and user data
    /// produced by OnReduce.
    /// </summary>
    class StackItem
    {
        public DfaRow pRow;
        public TextPos startPos;
        public int nLength;
        public int nCacheItemCount;
        public StackData pData;

        public StackItem()
        {
            pRow = null;
            startPos = new TextPos(); ;
            nLength = 0;
            pData = null;
            nCacheItemCount = 0;
        }

        /// <summary>
        /// Shares the pData reference rather than cloning it. The cache count is set separately
        /// because Copy skips it.
        /// </summary>
        public StackItem(StackItem item)
        {
            startPos = new TextPos();
            Copy(item);
            nCacheItemCount = item.nCacheItemCount;
        }

        public StackItem(DfaRow p, TextPos pos, int nLen, int nCacheItemCnt)
        {
            pRow = p;
            startPos = new TextPos(pos);
            nLength = nLen;
            pData = null;
            nCacheItemCount = nCacheItemCnt;
        }

        /// <summary>
        /// Start-state item at position zero with no span.
        /// </summary>
        public StackItem(DfaRow p)
        {
            pRow = p;
            startPos = new TextPos();
            startPos.SetToZero();
            nLength = 0;
            pData = null;
            nCacheItemCount = 0;
        }

        /// <summary>
        /// Calls FinalRelease once and drops the reference, so a second call does nothing.
        /// </summary>
        public void ClearData()
        {
            if (pData != null)
            {
                pData.FinalRelease();
                pData = null;
            }
        }

        /// <summary>
        /// nCacheItemCount is not copied here.
        /// </summary>
        public void Copy(StackItem source)
        {
            pRow = source.pRow;
            startPos.Copy(source.startPos);
            nLength = source.nLength;
            pData = source.pData;
        }
    }
}
