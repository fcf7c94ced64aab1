/*
 * Pairs a parse-table cell with the position and length of the token it matched, and adds an error
 * position and row. Copy and the copy constructor copy references, so the cell and the row are
 * shared.
 */
namespace Oblelin.Parser
{
	#region class DfaInfo
	internal class DfaInfo
	{
		public DfaInfo()
		{
			m_pDfaCell = null;
			m_nTokenPos = -1;
			m_nTokenLen = 0;
			m_nErrPos = -1;
			m_pErrRow = null;
		}

		public DfaInfo(DfaCell pDfaCell, int nTokenPos, int nTokenLen)
		{
			m_pDfaCell = pDfaCell;
			m_nTokenPos = nTokenPos;
			m_nTokenLen = nTokenLen;
			m_nErrPos = -1;
			m_pErrRow = null;
		}

		public DfaInfo(DfaInfo di)
		{
			Copy(di);
		}

		public void Copy(DfaInfo source)
		{
			m_pDfaCell = source.m_pDfaCell;
			m_nTokenPos = source.m_nTokenPos;
			m_nTokenLen = source.m_nTokenLen;
			m_nErrPos = source.m_nErrPos;
			m_pErrRow = source.m_pErrRow;
		}

		public DfaCell m_pDfaCell;
		public int m_nTokenPos;
		public int m_nTokenLen;
		public int m_nErrPos;
		public DfaRow m_pErrRow;
	}
	
	#endregion
}
