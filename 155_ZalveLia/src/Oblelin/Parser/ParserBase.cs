namespace Oblelin.Parser
{
    using System.Collections.Generic;

    /// <summary>
    /// Table-driven LR parser engine. It drives the lexer and DFA table, calls OnAcceptToken and
    /// OnReduce, and resolves ambiguities by parsing alternatives in the background from split
    /// points.
    /// </summary>
    public class ParserBase
    {
        //------------------------------------------------------------
        // Construction:
        //------------------------------------------------------------

        public ParserBase()
        {
            // The lexer, the table, the stacks and both caches are created once here and reused by
            // every parse; Reset clears only the lexer and the main stack.
            m_pLexer = new Lexer();
            m_pDfaTable = new DfaTable();
            m_pText = null;
            m_bErrorRecoveryEnabled = false;
            m_pStack = new PStack();
            m_pActiveStack = null;
            // -1 together with a null active stack means no reduction is running, so the
            // production item lookups fail.
            m_nActiveProductionLength = -1;
            m_nValidTokenCountForResolve = 0;
            m_pCache = new DfaInfoArray();
            m_pShadowCache = new DfaInfoArray();
            m_splitPoints = new CSplitPointStack();
        }

        //------------------------------------------------------------
        // Main methods:
        //------------------------------------------------------------

        // Sets the text to be parsed. The text is owned by the client.
        public virtual string Text
        {
            get
            {
                return m_pText;
            }

            // Setting the text also hands it to the lexer, so it must be set again after any
            // change for the lexer to see it.
            set
            {
                m_pText = value;
                m_pLexer.SetText(value);
            }
        }

        //Parses the text set by Text using the DFA tables passed in InitDfaTable.
        //Calls OnReduce() for each routine matched. Parsing can process token events
        //and resolve parse-time token grammar conflicts if text input requires such a
        //process. This last feature is available only for tables generated with
        //the option to resolve run-time conflicts.
        public virtual bool Parse()
        {
            bool retValue = false;

            // Clears the lexer and stack before the flags are read, so a previous parse leaves no
            // stack entries behind.
            ResetData();
            // The conflict-resolution depth comes from the table and turns token-token collision
            // handling on when it is above zero.
            SetResolveTokTokConflicts(m_pDfaTable.ResolveTokTokConflicts);
            m_bErrorRecoveryEnabled = false;
            // Special token cell indexes rely on the lexer's error and text token indexes, so
            // InitLexer must run before Parse.
            UpdateDfaFlags();

            // An empty table or a lexer with no tokens returns false without calling any
            // callbacks.
            if (m_pDfaTable != null && m_pDfaTable.GetCount() > 0 && m_pLexer.GetTokenCount() > 0)
            {
                // start Dfa state
                DfaRow pDfaRow = m_pDfaTable.GetAt(0);

                // initial stack entry
                StackItem pStackEntry = new StackItem(pDfaRow);

                // Row 0 is the start state; the parse loop always reads Top().pRow, so the stack
                // must never be empty.
                m_pStack.Push(pStackEntry);

                retValue = Parse(m_pStack);
            }

            return (retValue);
        }

        //--------------------------------------------------------------------
        // Interface to be overriden in subclasses:
        //--------------------------------------------------------------------

        protected void InitLexer(int[] pStream)
        {
            if (m_pLexer != null)
            {
                m_pLexer.Init(pStream);
            }
        }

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

        protected virtual bool UserAbort()
        {
            // Do nothing
            return (false);
        }

        // Method fires after reducing a production and allows the client
        // of this class to take appropriate actions (generate parse-related
        // events), for example display grammar-related syntax color coding of text.
        // The returned data is stored on the stack for the reduced production.
        // If empty production is processed then text info
        // will indicate that production is at zero length position and with zero length.
        protected virtual StackData OnReduce(int nProductionIndex)
        {
            // Do nothing
            return (null);
        }

        // Method fires after accepting a token. It can be used to update syntax color
        // coding or simply to track information. If empty token is accepted
        // then text info will indicate that token is at zero length position and zero length.
        protected virtual void OnAcceptToken(int nTokenIndex, TextInfo ti)
        {
            // Do nothing
        }

        // Method fires after input text parse has stopped. It returns control
        // back to client application with detailed information about the error.
        // If client wants to process recover from error and resume parsing then it must
        // return true, otherwise false. TextInfo structure contains enough information for
        // client application defined error recovery procedure.
        protected virtual bool OnErrorStop(TErrorInfo ei, bool bCanRecover)
        {
            // Do nothing
            return (false);
        }

        // Method can be called only from OnReduce. If method is called from any other place then
        // it returns FALSE, otherwise it returns TRUE. Nth token is specified using zero
        // based index.
        // nProductionItemIndex can have values between 0..(M - 1). M is length of production in OnReduce.
        // For Nth token where N >= M this method returns false.
        protected virtual bool GetProductionItemInfo(int nProductionItemIndex, TextInfo ti)
        {
            bool retValue = false;

            // Reads stack entries counted back from the top of the main stack: item 0 of an M-item
            // production is at Size() - M. A negative index is not checked here.
            if (m_pActiveStack != null && nProductionItemIndex < m_nActiveProductionLength)
            {
                StackItem stackItem =
                    m_pActiveStack.GetAt(m_pStack.Size() - m_nActiveProductionLength + nProductionItemIndex);

                // Copies into the caller's TextInfo instead of returning a new one, so ti must
                // already be allocated.
                ti.startPos.Copy(stackItem.startPos);
                ti.nLength = stackItem.nLength;
                retValue = true;
            }

            return (retValue);
        }

        // Method can be called only from OnReduce. For successful return value method returns
        // pointer to user data associated with specified token otherwise null. A token can be
        // specified only if it exists in current production processed in OnReduce otherwise
        // returns null. Nth token is specified using zero based index.
        // nProductionItemIndex can have values between 0..(M - 1). M is length of production in OnReduce.
        // For Nth token where N >= M this method returns null.
        protected virtual StackData GetProductionItemData(int nProductionItemIndex)
        {
            StackData retValue = null;

            // Same indexing as GetProductionItemInfo; returns the data stored when that item was
            // shifted or reduced, which may be null.
            if (m_pActiveStack != null && nProductionItemIndex < m_nActiveProductionLength)
            {
                StackItem stackItem =
                    m_pActiveStack.GetAt(m_pStack.Size() - m_nActiveProductionLength + nProductionItemIndex);

                retValue = stackItem.pData;
            }

            return (retValue);
        }

        //--------------------------------------------------------------------
        // Internal data structures and members:
        //--------------------------------------------------------------------
        private string m_pText;                  // text to parse

        private Lexer m_pLexer;                  // lexical analyzer
        private DfaTable m_pDfaTable;            // grammar DFA table

        private PStack m_pStack;                 // stack for internal machine operation

        // flag for error recovery of unrecognized text tokens enabled by user
        private bool m_bErrorRecoveryEnabled;

        // used to pass stack to OnReduce callback
        private PStack m_pActiveStack;           // stack where production is shifted
        private int m_nActiveProductionLength;   // length of production in OnReduce

        // used to resolve token-token grammar conflicts by generating
        // multiple logical streams for each physical token if this condition
        // is fulfilled for m_nValidTokenCountForResolve.
        private int m_nValidTokenCountForResolve;

        // cache to store intermediate parsing results
        // it is used to prevent that loop [CSplitPoint:AdvancePositionInSplitPoint, ParseInBackground]
        // parses [0.....................n)
        //              [0................n-1)
        //                      [1.....n-1)
        //     where n is a token different then blank/tab/cr/lf
        private DfaInfoArray m_pCache;           // current token cache
        /// <summary>
        /// Holds cache entries from an abandoned search option so the main loop can replay them if
        /// every background option fails.
        /// </summary>
        private DfaInfoArray m_pShadowCache;     // used to revert back m_pCache when split point is revisited

        // splitting points stack
        private CSplitPointStack m_splitPoints;  // stack to store nested split points

        //------------------------------------------------------------
        // Internal methods:
        //------------------------------------------------------------

        // Main parse procedure (event-driven) which synchronizes
        // token and parse algorithms.
        private bool Parse(PStack pStack)
        {
            // Main loop: cached tokens from background parsing are replayed first; otherwise the
            // lexer is queried, and ambiguous places trigger RunBackgroundParsing, which fills the
            // cache.
            bool retValue = true;

            DfaCell pCell = null;       // Dfa cell containing action for current token
            DfaRow pRow = null;         // Dfa row for current cell

            TErrorInfo stopInfo = new TErrorInfo();

            STextInfo stmt = new STextInfo();

            TextInfo pti = new TextInfo(); // for client notification
            pti.startPos.nOffs = -1;

            m_bErrorRecoveryEnabled = false;
            // Error-token recovery can only be tried when the lexer defines an error token, that
            // is when its index is non-negative.
            bool lexerErrRecState = (m_pLexer.GetErrorTokenIndex() > -1);

            TextPos startTokenPos = new TextPos();
            // Line and column numbers are 1-based; offsets are 0-based. Positions are worked out
            // relative to the last accepted token to avoid rescanning from the start.
            startTokenPos.nOffs = 0;
            startTokenPos.nLine = 1;
            startTokenPos.nCol = 1;

            int nCurCacheInd = 0;

            // clear token cache
            m_pCache.RemoveAll();

            // clear shadow token cache
            m_pShadowCache.RemoveAll();

            while (true)
            {
                // get action for this token
                pCell = null;
                pRow = pStack.Top().pRow;

                bool bVarTextAction = (pRow.GetTextTokenCellIndex() > -1);
                bool bVarErrorAction = (pRow.GetErrorTokenCellIndex() > -1);

                // A cache filled by a successful background parse is replayed without asking the
                // lexer, so the decided branch is followed exactly.
                if (nCurCacheInd < m_pCache.GetCount())
                {
                    // if tokens are cached then use cache and ignore look ahead and spaces
                    DfaInfo pDfaInfo = m_pCache.GetAt(nCurCacheInd++);
                    pCell = pDfaInfo.m_pDfaCell;

                    // An error token cached with a resolve position means background parsing only
                    // got through by skipping text; the client is told, and parsing stops unless
                    // it returns true.
                    if (pCell.IndexInDfaRow == pRow.GetErrorTokenCellIndex()
                        && pDfaInfo.m_nErrPos > -1 && pDfaInfo.m_pErrRow != null)
                    {
                        // restore error position from cached entry. error can be detected only
                        // for tokens so we set the position only to tokens. If we use it at end of input stream
                        // then we get wrong results
                        stopInfo.errorType = TErrorInfo.ErrType.MISSING_TOKEN;
                        stopInfo.errorPos.nOffs = pDfaInfo.m_nErrPos;
                        m_pLexer.CalculateTextPos(startTokenPos, stopInfo.errorPos.nOffs, stopInfo.errorPos);
                        stopInfo.errorTokenInfo =
                            m_pLexer.CalculateTextInfo(startTokenPos,
                                                new STextInfo(pDfaInfo.m_nTokenPos, pDfaInfo.m_nTokenLen));

                        // set look ahead tokens
                        m_pLexer.GetTokenArray(pDfaInfo.m_pErrRow, out stopInfo.anLookAheadTokenIndices);

                        // Stack data is cleared before OnErrorStop, so the callback cannot read
                        // production items.
                        pStack.ClearStackData(pStack.Size());

                        if (!OnErrorStop(stopInfo, true))
                        {
                            m_pCache.RemoveAll();
                            retValue = false;
                            return (retValue);
                        }
                    }

                    // Rewinds the lexer to the cached token so later accepts and offsets match the
                    // replayed token.
                    m_pLexer.SetStartOffset(pDfaInfo.m_nTokenPos);
                    m_pLexer.GetTokenInfo().nStartPos = pDfaInfo.m_nTokenPos;
                    m_pLexer.GetTokenInfo().nLength = pDfaInfo.m_nTokenLen;
                    stmt.Init(pDfaInfo.m_nTokenPos, pDfaInfo.m_nTokenLen);

                    // that is for >>restore cache after split point boundaries are violated<<
                    if (nCurCacheInd == m_pCache.GetCount())
                    {
                        nCurCacheInd = 0;
                        m_pCache.RemoveAll();
                    }
                }
                else if (m_pLexer.SearchForToken(pRow, true) || bVarTextAction || bVarErrorAction)
                {
                    bool bGLR_Cell = false;
                    bool bTokenTokenCollision = (m_pLexer.FoundTokenCells().GetCount() > 1);

                    if (m_pLexer.FoundTokenCells().GetCount() > 0)
                    {
                        pCell = m_pLexer.FoundTokenCells().GetAt(0);
                        bGLR_Cell = m_pLexer.FoundGlrCells();
                    }

                    // that is for GetTokenInfo and variable length tokens
                    if (bVarTextAction || bVarErrorAction || bGLR_Cell
                        || (bTokenTokenCollision && GetResolveTokTokConflicts() > 0))
                    {
                        if (pCell != null || bVarTextAction || bGLR_Cell
                            || (bTokenTokenCollision && GetResolveTokTokConflicts() > 0))
                        {
                            if (RunBackgroundParsing(pStack, pRow))
                            {
                                continue;
                            }
                        }

                        // Error-token alternatives are tried only after normal alternatives fail,
                        // and the flag stays on for the rest of this parse.
                        if (lexerErrRecState)
                        {
                            m_bErrorRecoveryEnabled = true;

                            if (RunBackgroundParsing(pStack, pRow))
                            {
                                continue;
                            }
                        }

                        // Replays tokens from the last abandoned option before reporting an error;
                        // the shadow cache is cleared so this happens at most once per failure.
                        if (m_pShadowCache.GetCount() > 0)
                        {
                            // this scenario can occur with text actions when text matches partially separator
                            m_pCache.Copy(m_pShadowCache);
                            m_pShadowCache.RemoveAll();

                            continue;
                        }

                        stopInfo.errorPos.nOffs = m_pLexer.GetStartOffset();
                        m_pLexer.CalculateTextPos(startTokenPos, stopInfo.errorPos.nOffs, stopInfo.errorPos);

                        // An unmatched variable-text row is reported as an unfinished token with
                        // no look-ahead list; otherwise the expected tokens of the row are
                        // reported.
                        if (bVarTextAction)
                        {
                            stopInfo.errorType = TErrorInfo.ErrType.INCOMPLETE_TOKEN;
                            stopInfo.anLookAheadTokenIndices = new int[0];
                            OnErrorStop(stopInfo, false);

                            pStack.ClearStackData(pStack.Size());
                        }
                        else
                        {
                            stopInfo.errorType = TErrorInfo.ErrType.MISSING_TOKEN;
                            m_pLexer.GetTokenArray(pRow, out stopInfo.anLookAheadTokenIndices);
                            pStack.ClearStackData(pStack.Size());
                            OnErrorStop(stopInfo, false);
                        }

                        retValue = false;
                        return (retValue);
                    }
                    else
                    {
                        stmt = m_pLexer.GetTokenInfo();
                    }
                }
                else
                {
                    stopInfo.errorPos.nOffs = m_pLexer.GetStartOffset();
                    m_pLexer.CalculateTextPos(startTokenPos, stopInfo.errorPos.nOffs, stopInfo.errorPos);

                    stopInfo.errorType = TErrorInfo.ErrType.MISSING_TOKEN;
                    m_pLexer.GetTokenArray(pRow, out stopInfo.anLookAheadTokenIndices);
                    OnErrorStop(stopInfo, false);

                    retValue = false;
                    pStack.ClearStackData(pStack.Size());

                    return (retValue);
                }

                // client notification regarding accepted token
                if (pti.startPos.nOffs != stmt.nStartPos)
                {
                    pti.Copy(m_pLexer.CalculateTextInfo(startTokenPos, stmt));
                    startTokenPos.Copy(pti.startPos);

                    // pCell is non-null here on every path that reaches this point.
                    OnAcceptToken(pCell.GetTokenIndex(), pti);
                }

                if (pCell.GetAction() == DfaCell.ACTION.Reduce)
                {
                    DfaCell.REDUCE_INFO ri = pCell.GetReduceInfo();

                    // Exposes the stack and production length to the GetProductionItem methods
                    // only for the time of the OnReduce call.
                    m_pActiveStack = pStack;
                    m_nActiveProductionLength = ri.nProductionLength;

                    StackData pData = OnReduce(ri.nProductionIndex);

                    m_nActiveProductionLength = 0;
                    m_pActiveStack = null;

                    if (UserAbort())
                    {
                        retValue = false;
                        return (retValue);
                    }

                    // Clear data from the stack but after the OnReduce callback
                    // that way OnReduce has a chance to dispose of objects
                    // before they're deleted.
                    pStack.ClearStackData(ri.nProductionLength);

                    ProcessReduce(pStack, pCell, pti);

                    // The reduced entry gets the data returned by OnReduce, which later reductions
                    // read as their child items.
                    pStack.Top().pData = pData;
                }
                else if (pCell.GetAction() == DfaCell.ACTION.Shift)
                {
                    ProcessShift(pStack, pCell, pti);
                }
                else if (pCell.GetAction() == DfaCell.ACTION.Accept)
                {
                    // Stack must always be zero at this point. Do not do ClearStackData
                    break;
                }
            }

            // On accept, leftover stack data is cleared and the lexer and stack are reset; the
            // return value stays true.
            pStack.ClearStackData(pStack.Size());
            ResetData();

            return (retValue);
        }

        //------------------------------------------------------------

        // This method runs when find a passing place in parse procedure.
        private bool RunBackgroundParsing(PStack pStack, DfaRow pRow)
        {
            // Tries alternatives from the current place on a copied stack; on success the main
            // loop replays the resulting cache. Lexer state is restored either way.
            bool retValue = false;

            // save members that we on the borders of garbage-ambiguity-free context
            DfaCellSet pFoundTokenCells = new DfaCellSet();
            pFoundTokenCells.Copy(m_pLexer.FoundTokenCells());

            STextInfo tokenTextInfo = new STextInfo(m_pLexer.GetTokenInfo());

            int nTextPos = m_pLexer.GetStartOffset();
            DfaRow pStateRow = pRow;

            // create stacks for all possible search options in garbage-ambiguity environment
            PStack tmpStack = new PStack(pStack);
            tmpStack.NullStackData();

            // should contain enough split points for all cases
            m_splitPoints.Clear();

            bool bFirstSplitPoint = false;

            // prepare first split point with cached old data
            CSplitPoint pSplitPoint = m_splitPoints.AddNewTop();
            SetSplitPointCommonPart(tmpStack, pSplitPoint);
            bFirstSplitPoint =
                GenerateValidCellSequenceSplitPoint(pSplitPoint) || bFirstSplitPoint;

            bFirstSplitPoint =
                GenerateVariableTokenSplitPoint(TRType.TR_TXT_TOK, pSplitPoint) || bFirstSplitPoint;

            if (m_bErrorRecoveryEnabled)
            {
                bFirstSplitPoint =
                    GenerateVariableTokenSplitPoint(TRType.TR_ERR_TOK, pSplitPoint) || bFirstSplitPoint;
            }

            // With no valid option the split point is dropped, and false is returned without
            // parsing.
            if (!bFirstSplitPoint)
            {
                m_splitPoints.Pop();
            }
            else
            {
                // The lexer token cache is on only during the background parse.
                m_pLexer.EnableTokenCache(true);
                retValue = ParseInBackground(nTextPos, pStateRow);
                m_pLexer.EnableTokenCache(false);
            }

            // restore main members
            m_pLexer.GetTokenInfo().Copy(tokenTextInfo);
            m_pLexer.SetStartOffset(nTextPos);
            m_pLexer.FoundTokenCells().Copy(pFoundTokenCells);

            return (retValue);
        }

        // This method collects info for restarting new background parsing process
        // from client specified place
        private void SetSplitPointCommonPart(PStack pStack, CSplitPoint pSplitPoint)
        {
            pSplitPoint.m_stack.Copy(pStack);
            pSplitPoint.m_tokenInfo.Copy(m_pLexer.GetTokenInfo());
            pSplitPoint.m_nTextPos = m_pLexer.GetStartOffset();
            pSplitPoint.m_cellSet.Copy(m_pLexer.FoundTokenCells());
            pSplitPoint.m_nTokCacheCount = m_pCache.GetCount();
        }

        // This method marks the found set of token cells as first search option
        // of the split point. It returns false if there are no such cells, true
        // if the first option is valid and has to be tested.
        private bool GenerateValidCellSequenceSplitPoint(CSplitPoint pSplitPoint)
        {
            // Sets the index to -1 so the first advance moves it to cell 0.
            bool retValue = false;

            if (pSplitPoint.m_cellSet.GetCount() > 0)
            {
                pSplitPoint.m_nIndInCellSet = -1;
                pSplitPoint.m_type |= (int)TRType.TR_CELL_SEQ;

                retValue = true;
            }

            return (retValue);
        }

        // This method returns next available option from TR_CELL_SEQ search
        // for current split point or null if no more options are available.
        private DfaCell AdvancePositionInValidCellSequenceSplitPoint(TRType type, CSplitPoint pSplitPoint)
        {
            DfaCell pDfaCell = null;

            if ((pSplitPoint.m_type & (int)type) == (int)type)
            {
                // Only one kind of option is active per split point at a time; another kind starts
                // only after this one is used up and reset to TR_UNDEF.
                if (pSplitPoint.m_eActive == TRType.TR_UNDEF || pSplitPoint.m_eActive == type)
                {
                    pSplitPoint.m_eActive = type;

                    // check if something remained unfinished in the previous step
                    if (pSplitPoint.m_pTestCell != null && pSplitPoint.m_pTestCell.m_pNext != null)
                    {
                        pDfaCell = pSplitPoint.m_pTestCell.m_pNext;

                        pSplitPoint.m_pTestCell = pDfaCell;

                        // Each option restarts at the split point's offset with its saved token
                        // info, so an earlier attempt does not shift the lexer.
                        m_pLexer.SetStartOffset(pSplitPoint.m_nTextPos);
                        m_pLexer.GetTokenInfo().Copy(pSplitPoint.m_tokenInfo);
                        m_pLexer.FoundTokenCells().RemoveAll();
                    }

                    // previous results from split point processing are exhausted
                    // get next token from cache
                    if (pDfaCell == null)
                    {
                        pSplitPoint.m_nIndInCellSet++;

                        if (pSplitPoint.m_nIndInCellSet < pSplitPoint.m_cellSet.GetCount())
                        {
                            if (pSplitPoint.m_nIndInCellSet == 0 || 0 < GetResolveTokTokConflicts())
                            {
                                pDfaCell = pSplitPoint.m_cellSet.GetAt(pSplitPoint.m_nIndInCellSet);
                                pSplitPoint.m_pTestCell = pDfaCell;

                                m_pLexer.SetStartOffset(pSplitPoint.m_nTextPos);
                                m_pLexer.GetTokenInfo().Copy(pSplitPoint.m_tokenInfo);
                                m_pLexer.FoundTokenCells().RemoveAll();
                            }
                            else
                            {
                                pSplitPoint.m_type &= ~(int)TRType.TR_CELL_SEQ;
                                pSplitPoint.m_eActive = TRType.TR_UNDEF;
                            }
                        }
                        else
                        {
                            pSplitPoint.m_type &= ~(int)TRType.TR_CELL_SEQ;
                            pSplitPoint.m_eActive = TRType.TR_UNDEF;
                        }
                    }
                }
            }

            return (pDfaCell);
        }

        // This method returns row where parse action triggered by token pCell
        // finally causes shift action or if no row can be found then null
        private DfaRow GetNextShiftingRow(PStack pStack, DfaCell pCell)
        {
            PStack tmp = new PStack(pStack);
            int nTokenIndex = pCell.GetTokenIndex();
            DfaRow pTargetRow = null;

            while (true)
            {
                // The stack copy keeps the caller's stack unchanged.
                if (pCell.GetAction() == DfaCell.ACTION.Shift)
                {
                    DfaCell.SHIFT_INFO si = pCell.GetShiftInfo();
                    pTargetRow = m_pDfaTable.GetAt(si.nTargetState);

                    break; // either of two infinite loop exit places
                }
                else if (pCell.GetAction() == DfaCell.ACTION.Reduce)
                {
                    DfaCell.REDUCE_INFO ri = pCell.GetReduceInfo();
                    tmp.Pop(ri.nProductionLength);

                    // find rule (===goto) action in this row for ri.nRuleIndex.
                    DfaRow pRow = tmp.Top().pRow;
                    pCell = pRow.GetRuleCell(ri.nRuleIndex);

                    // find target Dfa row defined by shift action
                    DfaCell.SHIFT_INFO si = pCell.GetShiftInfo();
                    pRow = m_pDfaTable.GetAt(si.nTargetState);

                    // get cell for nTokenIndex
                    pCell = pRow.GetCellForTokenIndex(nTokenIndex);
                    if (pCell == null)
                    {
                        // token is unexpected
                        break; // either of two infinite loop exit places
                    }

                    // make a single shift action
                    StackItem ent = new StackItem(pRow);
                    tmp.Push(ent);

                    // continue infinite loop
                }
            }

            return (pTargetRow);
        }

        // Returns variable token cell index for the Dfa row which belongs
        // either to text matcher or error tokens.
        private int GetVariableTokenIndex(TRType type, DfaRow pRow)
        {
            int nCell = -1;

            if (type == TRType.TR_TXT_TOK)
            {
                nCell = pRow.GetTextTokenCellIndex();
            }
            else if (type == TRType.TR_ERR_TOK)
            {
                nCell = pRow.GetErrorTokenCellIndex();
            }

            return (nCell);
        }

        // This method forces split point which takes variable text as first option
        // to be created but only if variable text token index can be found in current
        // or next Dfa row. If these variable tokens were not defined then it returns false.
        // A true return value indicates that first option is valid and has to
        // be tested.
        private bool GenerateVariableTokenSplitPoint(TRType type, CSplitPoint pSplitPoint)
        {
            bool retValue = false;

            DfaRow pRow = pSplitPoint.m_stack.Top().pRow;
            int nCellIndex = GetVariableTokenIndex(type, pRow);

            // No point checking makes sense at the EOS because we may have large
            // lingering syntax errors (from dangling stuff at the EOS) that will cause
            // a total scan of the TRvar producing a 'variable-token-not-terminated' error.
            // This is avoided by not checking when the lexer is at the EOS.
            if (nCellIndex > -1 && m_pLexer.GetStartOffset() < m_pLexer.GetTextLength())
            {
                DfaCell pTokenCell = pRow.GetTokenCell(nCellIndex);
                DfaRow pShiftRow = GetNextShiftingRow(pSplitPoint.m_stack, pTokenCell);

                if (pShiftRow != null)
                {
                    pSplitPoint.SetNextShiftingRow(type, pShiftRow);
                    // The length starts at 0; the first advance tries at least one character.
                    pSplitPoint.SetVarTokenLength(type, 0);

                    nCellIndex = GetVariableTokenIndex(type, pShiftRow);
                    // Records whether the row after the shift also takes a variable token, which
                    // lets any end position count as valid.
                    pSplitPoint.SetNextRowHasVarToken(type, (nCellIndex > -1));

                    pSplitPoint.m_type |= (int)type;

                    retValue = true;
                }
            }

            return (retValue);
        }

        // This method returns next available option from TR_TXT_TOK or TR_ERR_TOK search
        // for current split point or null if no more options are available.
        private DfaCell AdvancePositionInVariableTokenSplitPoint(TRType type, CSplitPoint pSplitPoint)
        {
            DfaCell pDfaCell = null;

            // Length of variable length token found in current split point object.
            int nLen = pSplitPoint.GetVarTokenLength(type);

            // No point checking makes sense at the EOS because we may have large
            // lingering syntax errors (from dangling stuff at the EOS) that will cause
            // a total scan of the TRvar producing a 'variable-token-not-terminated' error.
            // This is avoided by not checking when the lexer is at the EOS.
            if ((pSplitPoint.m_type & (int)type) == (int)type
                && (pSplitPoint.m_nTextPos + nLen < m_pLexer.GetTextLength()))
            {
                if (pSplitPoint.m_eActive == TRType.TR_UNDEF || pSplitPoint.m_eActive == type)
                {
                    pSplitPoint.m_eActive = type;

                    DfaRow pRow = pSplitPoint.m_stack.Top().pRow;
                    int nCellIndex = GetVariableTokenIndex(type, pRow);
                    DfaCell pTokenCell = pRow.GetTokenCell(nCellIndex);
                    DfaRow pShiftRow = pSplitPoint.GetNextShiftingRow(type);

                    // set path for variable-token-not-terminated error recognition
                    nLen++;
                    // Error tokens search without token matching; text tokens need a real match in
                    // the following row.
                    bool btokenMatching = (type != TRType.TR_ERR_TOK);

                    do
                    {
                        m_pLexer.SetStartOffset(pSplitPoint.m_nTextPos + nLen);

                        if (m_pLexer.SearchForToken(pShiftRow, btokenMatching)
                            || pSplitPoint.GetNextRowHasVarToken(type))
                        {
                            // The token runs up to where the lexer stopped after the search,
                            // giving the variable token's length.
                            nLen = m_pLexer.GetStartOffset() - pSplitPoint.m_nTextPos;

                            m_pLexer.SetStartOffset(pSplitPoint.m_nTextPos);
                            m_pLexer.GetTokenInfo().Copy(pSplitPoint.m_tokenInfo);
                            m_pLexer.GetTokenInfo().nLength = nLen;


                            pSplitPoint.SetVarTokenLength(type, nLen);
                            pSplitPoint.m_pTestCell = pTokenCell;

                            pDfaCell = pTokenCell; // exit point, either via this or next break
                            break;
                        }
                        else
                        {
                            // No match: skip ahead one character past where the lexer stopped. The
                            // loop runs up to length equal to the text length, so the search can
                            // still run at the end of text.
                            nLen = m_pLexer.GetStartOffset() - pSplitPoint.m_nTextPos + 1;
                            // Notice that we check for this condition at the start of the loop
                            // because we want to SearchForToken at the EOS if there is any variable
                            // token definition there.
                            // m_pLexer.GetTextLength points to first character
                            // after text e.g. characters in range [0...len - 1]
                        }
                    } while (pSplitPoint.m_nTextPos + nLen <= m_pLexer.GetTextLength());

                    if (pDfaCell == null)
                    {
                        pSplitPoint.m_type &= ~(int)type;
                        pSplitPoint.m_eActive = TRType.TR_UNDEF;
                    }
                }
            }

            return (pDfaCell);
        }

        // This method returns one of possible next available actions at specified
        // split point or null if no more search options are available.
        private DfaCell AdvancePositionInSplitPoint(CSplitPoint pSplitPoint)
        {
            DfaCell pDfaCell = null;

            if (pSplitPoint != null)
            {
                // Options are tried in a fixed order: cell sequence, then variable text, then
                // error token.
                pDfaCell = AdvancePositionInValidCellSequenceSplitPoint(TRType.TR_CELL_SEQ, pSplitPoint);

                if (pDfaCell == null)
                {
                    pDfaCell = AdvancePositionInVariableTokenSplitPoint(TRType.TR_TXT_TOK, pSplitPoint);
                }

                if (pDfaCell == null)
                {
                    pDfaCell = AdvancePositionInVariableTokenSplitPoint(TRType.TR_ERR_TOK, pSplitPoint);
                }
            }

            return (pDfaCell);
        }

        // This method returns new split point every time when it is
        // called until all options from current split point stack are exhausted.
        // Split points are popped automatically from the top of the stack.
        private CSplitPoint CalculateNextSearchOption()
        {
            CSplitPoint pSplitPoint = null;
            CSplitPoint pTopSplitPoint = m_splitPoints.Top();

            while (pTopSplitPoint != null)
            {
                DfaCell pDfaCell = AdvancePositionInSplitPoint(pTopSplitPoint);

                if (pDfaCell != null)
                {
                    pSplitPoint = pTopSplitPoint;
                    break;
                }
                else
                {
                    // abandon split point which didn't return any option
                    m_splitPoints.Pop();
                    pTopSplitPoint = m_splitPoints.Top();
                }
            }

            return (pSplitPoint);
        }

        // This method returns one if there are unprocessed split points
        // which can provide more search options.
        private bool SearchOptionsExist()
        {
            // An option still exists while the top split point has any type bit left.
            CSplitPoint pSplitPoint = m_splitPoints.Top();

            return (pSplitPoint != null && pSplitPoint.m_type != 0);
        }

        // This method runs generic parse process to find which branch can assist
        // garbage-ambiguity resolve mechanism in parsing.
        private bool ParseInBackground(int nStartPos, DfaRow pStartRow)
        {
            bool retValue = true;

            DfaCell pCell = null;          // Dfa cell containing action for current token
            DfaRow pRow = null;            // Dfa row for current cell
            int nShiftCount = 0;           // To check with m_nValidTokenCountForResolve

            // Stack for background parsing. It is restored from split points.
            PStack pStack = new PStack();

            bool bRepeatCurrentToken = false;

            int nErrPos = nStartPos;
            DfaRow pErrRow = pStartRow;

            // Parse procedure text info
            TextInfo pti = new TextInfo();

            // m_pShadowCache records which tokens are being used from the cache
            // so it is only empty when we are scanning and not using the cache
            int nTokCacheUsed = 0;

            // Indicates that we should calculate the next search option from split points
            bool bCreateNextSplitPoint = (null == m_splitPoints.Top()) ? false : true;

            // First time in we should erase the m_pShadowCache since we have
            // not yet populated the m_pCache.
            m_pShadowCache.RemoveAll();

            // Execute generic line-based parsing actions.
            while (true)
            {
                if (bCreateNextSplitPoint)
                {
                    // just a caching mechanism for tokens which were found in
                    // current search option
                    {
                        // Before backtracking, the cache entries not yet saved are copied to the
                        // shadow cache, so the main loop can fall back to them.
                        if (m_pShadowCache.GetCount() < m_pCache.GetCount())
                        {
                            int nLen = m_pCache.GetCount() - nTokCacheUsed;
                            m_pShadowCache.Copy(m_pCache, nTokCacheUsed, nLen);
                            nTokCacheUsed = m_pCache.GetCount();
                        }
                    }

                    CSplitPoint pSplitPoint = CalculateNextSearchOption();

                    if (pSplitPoint != null)
                    {
                        nShiftCount = 0;

                        // restore state
                        pStack.Copy(pSplitPoint.m_stack);

                        // restore cache
                        {
                            // Trims the cache back to its length when the split point was made,
                            // dropping tokens from the failed branch.
                            m_pCache.SetCount(pSplitPoint.m_nTokCacheCount);

                            if (m_pCache.GetCount() < nTokCacheUsed)
                            {
                                nTokCacheUsed = m_pCache.GetCount();
                            }
                        }

                        pCell = pSplitPoint.m_pTestCell;
                        bCreateNextSplitPoint = false;
                    }
                    else
                    {
                        // all search options were exhausted at all split points
                        retValue = false;
                        break; // exit point
                    }
                }
                else
                {
                    // After a reduction the same token is checked again against the new top row,
                    // as LR parsing requires.
                    if (bRepeatCurrentToken)
                    {
                        // re-evaluate current token after a reduce
                        bRepeatCurrentToken = false;

                        int nTokenIndex = pCell.GetTokenIndex();

                        // get action for this token
                        pRow = pStack.Top().pRow;

                        if (m_pLexer.UpdateToken(pRow, nTokenIndex))
                        {
                            pCell = m_pLexer.FoundTokenCells().GetAt(0);

                            // A GLR cell after a reduction opens a new split point; the next loop
                            // takes its first option.
                            if (m_pLexer.FoundGlrCells())
                            {
                                CSplitPoint pSplitPoint = m_splitPoints.AddNewTop();
                                SetSplitPointCommonPart(pStack, pSplitPoint);
                                GenerateValidCellSequenceSplitPoint(pSplitPoint);
                                continue;
                            }
                            else
                            {
                                // we have extracted one different token and may
                                // continue with growing search process
                            }
                        }
                        else
                        {
                            bCreateNextSplitPoint = true;
                            continue;
                        }
                    }
                    else
                    {
                        pCell = null;

                        // get action for this token
                        pRow = pStack.Top().pRow;

                        bool bVarTextAction = (pRow.GetTextTokenCellIndex() > -1);
                        // Error-token cells count only in the error-recovery pass.
                        bool bVarErrorAction = (m_bErrorRecoveryEnabled && pRow.GetErrorTokenCellIndex() > -1);

                        if (m_pLexer.SearchForToken(pRow, true) || bVarTextAction || bVarErrorAction)
                        {
                            bool bTokenTokenCollision = (m_pLexer.FoundTokenCells().GetCount() > 1);
                            bool bGLR_Cell = false;

                            if (m_pLexer.FoundTokenCells().GetCount() > 0)
                            {
                                pCell = m_pLexer.FoundTokenCells().GetAt(0);
                                bGLR_Cell = m_pLexer.FoundGlrCells();
                            }

                            // a new split point is needed only where variable tokens
                            // or unresolved grammar conflicts remain
                            if (bVarTextAction || bVarErrorAction
                                || bGLR_Cell
                                || (bTokenTokenCollision && GetResolveTokTokConflicts() > 0))
                            {
                                bool bBranchPossible = false;

                                CSplitPoint pSplitPoint = m_splitPoints.AddNewTop();
                                SetSplitPointCommonPart(pStack, pSplitPoint);

                                if (bTokenTokenCollision && GetResolveTokTokConflicts() > 0 || bGLR_Cell)
                                {
                                    bBranchPossible = GenerateValidCellSequenceSplitPoint(pSplitPoint);
                                }

                                if (bVarTextAction)
                                {
                                    bBranchPossible =
                                        GenerateVariableTokenSplitPoint(TRType.TR_TXT_TOK, pSplitPoint)
                                        || bBranchPossible;
                                }

                                if (bVarErrorAction)
                                {
                                    bBranchPossible =
                                        GenerateVariableTokenSplitPoint(TRType.TR_ERR_TOK, pSplitPoint)
                                        || bBranchPossible;
                                }

                                if (!bBranchPossible)
                                {
                                    m_splitPoints.Pop();
                                }

                                // we can abandon execution and continue with other options
                                if (UserAbort())
                                {
                                    retValue = false;
                                    break; // exit point
                                }

                                // An ambiguous match or no fixed match takes its token from the
                                // split point, and records where an error token would start for
                                // later reporting.
                                if (pCell == null || bTokenTokenCollision && 0 < GetResolveTokTokConflicts() || bGLR_Cell)
                                {
                                    // Continue with lookup for new tokens at
                                    // new split point
                                    nErrPos = m_pLexer.GetStartOffset();
                                    pErrRow = pRow;

                                    pCell = AdvancePositionInSplitPoint(pSplitPoint);
                                }

                                if (pCell == null)
                                {
                                    bCreateNextSplitPoint = true;
                                    continue;
                                }
                            }

                        }
                        else
                        {
                            // no token found in this row, continue with other options
                            nErrPos = m_pLexer.GetStartOffset();
                            pErrRow = pRow;
                            bCreateNextSplitPoint = true;
                            continue;
                        }
                    }
                }

                // record accepted token in the cache
                DfaInfo pDfaInfo = new DfaInfo(pCell,
                    m_pLexer.GetTokenInfo().nStartPos,
                    m_pLexer.GetTokenInfo().nLength);
                pti.Init(m_pLexer.GetTokenInfo().nStartPos, 0, 0, m_pLexer.GetTokenInfo().nLength);

                // Only error tokens keep the resolve position and row, which the main loop turns
                // into a MISSING_TOKEN report.
                if (pCell.GetTokenIndex() == m_pLexer.GetErrorTokenIndex())
                {
                    pDfaInfo.m_nErrPos = nErrPos; // start position from where token can be resoled
                    pDfaInfo.m_pErrRow = pErrRow; // row from where token can be resolved
                }

                // The error position applies only to the token right after it was recorded.
                nErrPos = -1;
                pErrRow = null;

                m_pCache.Add(pDfaInfo);

                if (pCell.GetAction() == DfaCell.ACTION.Reduce)
                {
                    if (UserAbort())
                    {
                        retValue = false;
                        break; // exit point
                    }

                    // Background reductions do not call OnReduce; only the main loop notifies the
                    // client.
                    ProcessReduce(pStack, pCell, pti);
                    bRepeatCurrentToken = true;
                }
                else if (pCell.GetAction() == DfaCell.ACTION.Shift)
                {
                    nShiftCount++;

                    ProcessShift(pStack, pCell, pti);
                }
                else if (pCell.GetAction() == DfaCell.ACTION.Accept)
                {
                    break; // exit point
                }

                // check if we exceeded number of valid tokens in previous split point
                if (0 < GetResolveTokTokConflicts())
                {
                    // Success once more tokens shifted than the resolve depth and no split point
                    // is left to question them.
                    if (nShiftCount > GetResolveTokTokConflicts() && !SearchOptionsExist())
                    {
                        // stop parsing, no more syntactic filtering points or heuristics to analyze
                        // current tokens
                        break; // exit point
                    }
                }
            }

            if (!retValue)
            {
                m_pCache.SetCount(0);
            }

            m_splitPoints.Clear();

            return (retValue);
        }

        //------------------------------------------------------------

        private void ProcessShift(PStack pStack, DfaCell pCell, TextInfo curToken)
        {
            // The new entry records how long the cache was, tying stack depth to cached tokens.
            DfaCell.SHIFT_INFO si = pCell.GetShiftInfo();
            DfaRow pRow = m_pDfaTable.GetAt(si.nTargetState);
            StackItem ent = new StackItem(
                pRow, curToken.startPos, curToken.nLength, m_pCache.GetCount());
            pStack.Push(ent);
            // Moves the lexer past the token; reductions do not move it.
            m_pLexer.AcceptToken();
        }

        private void ProcessReduce(PStack pStack, DfaCell pCell, TextInfo curToken)
        {
            DfaCell.REDUCE_INFO ri = pCell.GetReduceInfo();

            //
            // Calc total length of new production.
            //

            TextPos startPos = new TextPos();
            int nProdLength = 0;

            // Use beginning of first token in the production for start of text block
            if (ri.nProductionLength > 0)
            {
                StackItem first = pStack.GetBackAt(ri.nProductionLength - 1);
                startPos.Copy(first.startPos);
                nProdLength = pStack.Top().startPos.nOffs + pStack.Top().nLength - startPos.nOffs;
            }
            else
            {
                startPos.Copy(curToken.startPos);
                nProdLength = 0;
            }

            //
            // Update parse stack
            //

            pStack.Pop(ri.nProductionLength);

            DfaRow pRow = pStack.Top().pRow;
            // Goto step: the rule cell of the uncovered row gives the state after the reduction.
            pCell = pRow.GetRuleCell(ri.nRuleIndex);

            DfaCell.SHIFT_INFO si = pCell.GetShiftInfo();
            pRow = m_pDfaTable.GetAt(si.nTargetState);

            StackItem ent = new StackItem(
                pRow, startPos, nProdLength, m_pCache.GetCount());

            pStack.Push(ent);
        }

        /// <summary>
        /// Clears only the lexer and the main stack; both caches are cleared at the start of each
        /// Parse.
        /// </summary>
        private void ResetData()
        {
            m_pLexer.Reset();
            m_pStack.Reset();
        }

        // These flags need the Lexer to be setup. I just update them before
        // we parse the data in an attempt to make them transparent form the
        // OBLELIN code generator.
        private void UpdateDfaFlags()
        {
            if (m_pDfaTable != null && m_pLexer != null)
            {
                for (int i = 0; i < m_pDfaTable.GetCount(); i++)
                {
                    DfaRow pRow = m_pDfaTable.GetAt(i);

                    pRow.UpdateSpecTokenCellIndexes(
                        m_pLexer.GetErrorTokenIndex(), m_pLexer.GetTextTokenIndex());
                }
            }
        }

        private int GetResolveTokTokConflicts()
        {
            return (m_nValidTokenCountForResolve);
        }

        private void SetResolveTokTokConflicts(int nValue)
        {
            m_nValidTokenCountForResolve = nValue;
        }
    }
}
