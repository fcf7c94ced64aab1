/*
 * One state row of the parse table, read from an int stream. The header holds the active token
 * count, the grammar token count and the rule count, and it is followed by one serialized DfaCell
 * per token and per rule. Token cells take the first positions and rule cells follow them, which
 * GetTokenCell and GetRuleCell rely on. Each cell records its own position through IndexInDfaRow,
 * and SwapCells keeps that in step when cells move.
 */
namespace Oblelin.Parser
{
	#region class DfaRow
	internal class DfaRow
	{
		public DfaRow()
		{
			m_nActiveTokenSetCount = 0;
			m_nGrammarTokenCount = 0;
			m_nRuleCount = 0;
			m_nErrorTokenCellIndex = -1;
			m_nTextTokenCellIndex = -1;
			m_bUseGlrFormat = false;
			m_bContainsGlrCells = false;
			m_pCells = null;
		}

		public int GetCount()
		{
			return m_nActiveTokenSetCount + m_nRuleCount;
		}

		public DfaCell GetAt(int nIndex)
		{
			return m_pCells[nIndex];
		}

		public bool SwapCells(DfaCell pCell0, DfaCell pCell1)
		{
			// Both cells must belong to this row and carry correct IndexInDfaRow values. The
			// setter also updates any GLR chain behind each cell.
			int nIndex0 = pCell0.IndexInDfaRow;
			int nIndex1 = pCell1.IndexInDfaRow;
			m_pCells[nIndex0] = pCell1;
			m_pCells[nIndex0].IndexInDfaRow = nIndex0;
			m_pCells[nIndex1] = pCell0;
			m_pCells[nIndex1].IndexInDfaRow = nIndex1;
			return true;
		}

		public int GetActiveTokenSetCount()
		{
			return m_nActiveTokenSetCount;
		}

		public DfaCell GetTokenCell(int nIndexInActiveTokenSet)
		{
			return m_pCells[nIndexInActiveTokenSet];
		}

		public DfaCell GetRuleCell(int nGrammarItemIndex)
		{
			// Rule items are numbered after the grammar tokens. For example, with 50 grammar
			// tokens and 5 active token cells, item 51 maps to 51 - 50 + 5 - 1 = 5, which is the
			// first rule cell.
			int nIndexInDfaRow = nGrammarItemIndex - m_nGrammarTokenCount + m_nActiveTokenSetCount;
			nIndexInDfaRow--;

			return m_pCells[nIndexInDfaRow];
		}

		public void SetErrorTokenCellIndex(int nGrammarItemIndex)
		{
			m_nErrorTokenCellIndex = nGrammarItemIndex;		// CAUTION : this is an index in the dfa row !
		}

		public int GetErrorTokenCellIndex()
		{
			return m_nErrorTokenCellIndex;					// CAUTION : this is an index in the dfa row !
		}

		public DfaCell GetCellForTokenIndex(int nTokenIndex)
		{
			DfaCell pDfaCell = null;
			int nNumberOfCells = GetActiveTokenSetCount();
			// Linear search over the token cells only. It returns null when no cell has that token
			// index.
			for (int j = 0; j < nNumberOfCells; j++) {
				DfaCell pDfaCellHelp = GetAt(j);
				if (pDfaCellHelp.GetTokenIndex() == nTokenIndex) {
					pDfaCell = pDfaCellHelp;
					break;
				}
			}
			return pDfaCell;
		}

		public void UseGlrFormat(bool bUseGlrFormat)
		{
			m_bUseGlrFormat = bUseGlrFormat;
		}

		public bool ContainsGlrCells()
		{
			return m_bContainsGlrCells;
		}

		public int Init(int[] pStream, int nStartPos)
		{
			int nPos = 0;

			// the following token is a dummy one => see GDB code generation
			nPos ++;

			m_nActiveTokenSetCount = pStream[nStartPos + nPos++];
			m_nGrammarTokenCount = pStream[nStartPos + nPos++];
			m_nRuleCount = pStream[nStartPos + nPos++];
			nPos++;															// skip error and text token index
			nPos++;
			m_bContainsGlrCells = false;

			int nCellCount = (m_nActiveTokenSetCount + m_nRuleCount);
			m_pCells = (nCellCount > 0) ? new DfaCell[nCellCount] : null;

			for (int i = 0; i < nCellCount; i++) {
				DfaCell pDfaCell = new DfaCell();
				// The GLR flag must be set before Init, because it decides whether a continuation
				// flag is read after each cell.
				pDfaCell.UseGlrFormat(m_bUseGlrFormat);
				m_pCells[i] = pDfaCell;
				m_pCells[i].IndexInDfaRow = i;

				int nIndex = nStartPos + nPos;
				nPos += pDfaCell.Init(pStream, nIndex);
				if (pDfaCell.m_pNext != null) {
					m_bContainsGlrCells = true;
				}
			}

			return nPos;
		}

		public void SetTextTokenCellIndex(int nGrammarItemIndex)
		{
			m_nTextTokenCellIndex = nGrammarItemIndex;		// CAUTION : this is an index in the dfa row !
		}

		public int GetTextTokenCellIndex()
		{
			return m_nTextTokenCellIndex;					// CAUTION : this is an index in the dfa row !
		}

		public void UpdateSpecTokenCellIndexes(int nErrorTokenIndex, int nTextTokenIndex)
		{
			m_nErrorTokenCellIndex = -1;
			m_nTextTokenCellIndex = -1;

			// search the error and text token index - if requested
			//
			if (nErrorTokenIndex >= 0 || nTextTokenIndex >= 0) {
				int nNumberOfCells = GetActiveTokenSetCount();
				for (int j = 0; j < nNumberOfCells; j++) {
					DfaCell pDfaCell = GetAt(j);
					// Because of the else-if, a cell that matches the error token is not also
					// tested against the text token. The loop stops once both are found. If only
					// one index is requested, the loop scans all token cells.
					if (pDfaCell.GetTokenIndex() == nErrorTokenIndex) {
						m_nErrorTokenCellIndex = j;
					}
					else if (pDfaCell.GetTokenIndex() == nTextTokenIndex) {
						m_nTextTokenCellIndex = j;
					}

					if (m_nErrorTokenCellIndex >= 0 && m_nTextTokenCellIndex >= 0) {
						break;
					}
				}
			}
		}

		private int m_nActiveTokenSetCount;
		private int m_nGrammarTokenCount;
		private int m_nRuleCount;

		private DfaCell[] m_pCells;
		private int m_nErrorTokenCellIndex;
		private int m_nTextTokenCellIndex;
		
		private bool m_bUseGlrFormat;
		private bool m_bContainsGlrCells;
	}
	#endregion
}
