/*
 * Loads the whole parse table from an int stream. The stream holds a version word, 8 reserved
 * words, a dummy word, the valid token count used for resolving token conflicts and the row count,
 * followed by the rows in order. The version decides whether the table is accepted and whether
 * rows are read in GLR format. The table also records whether any row holds a GLR cell chain.
 */
namespace Oblelin.Parser
{
	#region class DfaTable
	internal class DfaTable
	{
		public DfaTable()
		{
			m_ppDfaRows = null;
			m_nRowCount = 0;
			m_nDfaTableVersion = DFA_TABLE_VER;
			m_nValidTokenCountForResolve = 0;
			m_bContainsGlrCells = false;
		}

		public void Initialize(int nRowCount)
		{
			Clear();

			m_nRowCount = nRowCount;
			// Rows stay null until they are assigned, and GetAt returns null for them.
			m_ppDfaRows = new DfaRow[nRowCount];

			for (int i = 0; i < m_nRowCount; i++) {
				m_ppDfaRows[i] = null;
			}
		}

		public int GetCount()
		{
			return m_nRowCount;
		}

		public void Clear()
		{
			m_ppDfaRows = null;
			m_nRowCount = 0;
			m_bContainsGlrCells = false;
		}

		public DfaRow GetAt(int nIndex)
		{
			return m_ppDfaRows[nIndex];
		}

		public bool ContainsGlrCells()
		{
			return m_bContainsGlrCells;
		}

		public int Init(int[] pStream)
		{
			int nOffs = 0;
			int nPos = 0;

			Clear();

			int dfaTableVersion = pStream[nOffs + nPos++];
			// Both limits are 4. Version 4 is read with GLR continuation flags, lower versions are
			// read without them, and higher versions are rejected.
			bool bUseGlrFormat = (dfaTableVersion >= GLR_DFA_TABLE_VER);

			if (dfaTableVersion <= m_nDfaTableVersion) {

				// reserved items
				nPos += RESERVED_ITEMS_COUNT;

				// jump over dummy token
				nPos ++;

				// get item count of valid token set that was used to generate DFA ("resolve TokToken conflicts")
				m_nValidTokenCountForResolve = pStream[nOffs + nPos++];

				// initialize
				m_nRowCount = pStream[nOffs + nPos++];
				if (m_nRowCount > 0) {
					m_ppDfaRows = new DfaRow[m_nRowCount];
					for (int i = 0; i < m_nRowCount; i++) {
						DfaRow dfaRow = new DfaRow();
						dfaRow.UseGlrFormat(bUseGlrFormat);
						nPos += dfaRow.Init(pStream, nOffs + nPos);

						m_ppDfaRows[i] = dfaRow;
						if (dfaRow.ContainsGlrCells()) {
							m_bContainsGlrCells = true;
						}
					}
				}
			}
			else {
				// A rejected table has no rows and reports zero ints consumed.
				Clear();
				nPos = 0;
			}

			return nPos;
		}

		public int ResolveTokTokConflicts
		{
			get{return m_nValidTokenCountForResolve;}
			set{m_nValidTokenCountForResolve = value;}
		}

		private DfaRow[] m_ppDfaRows;
		private int m_nRowCount;
		private int m_nDfaTableVersion;

		private int m_nValidTokenCountForResolve;
		private bool m_bContainsGlrCells;

		private const int DFA_TABLE_VER = 4;
		private const int GLR_DFA_TABLE_VER = 4;
		private const int RESERVED_ITEMS_COUNT = 8;
	}
	#endregion
}
