/*
 * Holds DfaCell references in two separate buffers, one for keyword cells and one for all other
 * cells, and presents them as one sequence in which keyword cells come first. SetMaxSize must run
 * before Add, either directly or through the sized constructor, because the buffers start out
 * null. Each buffer can hold up to the capacity by itself, so the set can hold twice that many
 * cells in total.
 */
namespace Oblelin.Parser
{
	#region class DfaCellSet
	internal class DfaCellSet
	{
		public DfaCellSet()
		{
			m_nMaxDfaCellCount = 0;
			m_pKeywordBuffer = null;
			m_pCommonBuffer = null;

			m_nKeywordCount = 0;
			m_nCommonTokenCount = 0;
		}

		public DfaCellSet(int nMaxDfaCellCount)
		{
			m_nMaxDfaCellCount = 0;
			m_pKeywordBuffer = null;
			m_pCommonBuffer = null;

			m_nKeywordCount = 0;
			m_nCommonTokenCount = 0;

			SetMaxSize(nMaxDfaCellCount);
		}

		public void SetMaxSize(int nMaxDfaCellCount)
		{
			// A new buffer is allocated only when the size changes. Asking for the same size again
			// keeps the stored cells, while a different size drops the contents and resets both
			// counts.
			if (m_nMaxDfaCellCount != nMaxDfaCellCount) {
				m_nMaxDfaCellCount = nMaxDfaCellCount;
				m_pCommonBuffer = new DfaCell[m_nMaxDfaCellCount];
				m_pKeywordBuffer = new DfaCell[m_nMaxDfaCellCount];

				m_nKeywordCount = 0;
				m_nCommonTokenCount = 0;
			}
		}

		public int GetMaxSize()
		{
			return m_nMaxDfaCellCount;
		}

		public int GetCount()
		{
			return m_nKeywordCount + m_nCommonTokenCount;
		}

		public void RemoveAll()
		{
			m_nKeywordCount = 0;
			m_nCommonTokenCount = 0;
		}

		public void Add(DfaCell pCell, bool bIsKeyword)
		{
			if (bIsKeyword) {
				m_pKeywordBuffer[m_nKeywordCount++] = pCell;
			} else {
				m_pCommonBuffer[m_nCommonTokenCount++] = pCell;
			}
		}

		public void Add(DfaCell pCell)
		{
			Add(pCell, false);
		}

		public DfaCell GetAt(int nIndex)
		{
			// Indices below the keyword count read the keyword buffer, and higher indices are
			// shifted into the common buffer. For example, with 2 keywords, index 3 reads common
			// slot 1.
			return (nIndex < m_nKeywordCount ? m_pKeywordBuffer[nIndex] : m_pCommonBuffer[nIndex-m_nKeywordCount]);
		}

		public void Copy(DfaCellSet source)
		{
			SetMaxSize(source.m_nMaxDfaCellCount);

			// Only references are copied, so both sets share the same DfaCell objects.
			for (int i = 0; i < m_nMaxDfaCellCount; i++) {
				m_pCommonBuffer[i] = source.m_pCommonBuffer[i];
				m_pKeywordBuffer[i] = source.m_pKeywordBuffer[i];
			}

			m_nKeywordCount = source.m_nKeywordCount;
			m_nCommonTokenCount = source.m_nCommonTokenCount;
		}

		private int m_nMaxDfaCellCount;
		private DfaCell[] m_pKeywordBuffer;
		private int m_nKeywordCount;

		private DfaCell[] m_pCommonBuffer;
		private int m_nCommonTokenCount;
	}
	#endregion
}
