/*
 * Growable array of DfaInfo records whose slots are preallocated and reused. RemoveAll and
 * SetCount only move the count, and the Copy methods fill the existing slots in place. Add, by
 * contrast, stores the caller's own object in the next slot. Capacity starts at 10000 and grows by
 * 10000 each time Add finds the array full.
 */
namespace Oblelin.Parser
{
	#region class DfaInfoArray
	internal class DfaInfoArray
	{
		public DfaInfoArray()
		{
			m_pDfaInfoArr = new DfaInfo[INITIAL_DFA_INFO_ARR_SIZE];
			m_bMaxBufSize = INITIAL_DFA_INFO_ARR_SIZE;
			for (int i = 0; i < m_bMaxBufSize; i++) {
				m_pDfaInfoArr[i] = new DfaInfo();
			}
			m_nCount = 0;
		}

		public DfaInfoArray(DfaInfoArray arr)
		{
			m_pDfaInfoArr = null;
			m_bMaxBufSize = 0;
			m_nCount = 0;

			Copy(arr);
		}

		public int GetCount()
		{
			return m_nCount;
		}

		public void SetCount(int nCount)
		{
			m_nCount = nCount;
			return;
		}

		public void SetMaxSize(int nSize)
		{
			// Must have a array size greater or equal to nCount
			if (nSize < m_nCount) {
				nSize = m_nCount;
			}

			if (m_pDfaInfoArr != null) {
				if (m_bMaxBufSize < nSize) {
					DfaInfo[] pNewDfaInfoArr = new DfaInfo[nSize];
					for (int i = 0; i < nSize; i++) {
						// Existing entries are cloned into the larger array and the new tail gets
						// fresh empty records, so no slot below the capacity is null.
						pNewDfaInfoArr[i] = (i < m_bMaxBufSize) ? new DfaInfo(m_pDfaInfoArr[i]) : new DfaInfo();
					}
					
					m_pDfaInfoArr = pNewDfaInfoArr;
					m_bMaxBufSize = nSize;
				}
			}
			else {
				m_pDfaInfoArr = new DfaInfo[nSize];
				for (int i = 0; i < nSize; i++) {
					m_pDfaInfoArr[i] = new DfaInfo();
				}

				m_bMaxBufSize = nSize;
			}
		}

		public void Add(DfaInfo di)
		{
			if (m_bMaxBufSize <= m_nCount) {
				SetMaxSize(m_bMaxBufSize + DFA_INFO_ARR_SIZE_INCREMENT);
			}

			m_pDfaInfoArr[m_nCount++] = di;
		}

		public DfaInfo GetAt(int nIndex)
		{
			return m_pDfaInfoArr[nIndex];
		}

		public void RemoveAll()
		{
			m_nCount = 0;
		}

		public void Copy(DfaInfoArray source)
		{
			// The count is taken from the source first, and an empty source copies nothing.
			// Otherwise the capacity is raised to at least the source's capacity, so every source
			// slot has a target slot.
			if ((m_nCount = source.m_nCount) > 0) {
				SetMaxSize(source.m_bMaxBufSize);

				for (int i = 0; i < source.m_bMaxBufSize; i++) {
					m_pDfaInfoArr[i].Copy(source.m_pDfaInfoArr[i]);
				}
			}
		}

		public void Copy(DfaInfoArray source, int nStartPos, int nCount)
		{
			if (source.m_nCount > 0) {
				this.SetMaxSize(source.m_bMaxBufSize);

				// Entries keep their positions. The count only grows to cover the copied range, so
				// a count of 3 with start 5 and length 2 becomes 7.
				for (int i = nStartPos; i < nStartPos + nCount; i++) {
					m_pDfaInfoArr[i].Copy(source.m_pDfaInfoArr[i]);
				}

				if (m_nCount < (nStartPos + nCount)) {
					m_nCount = nStartPos + nCount;
				}
			}
		}

		private const int INITIAL_DFA_INFO_ARR_SIZE = 10000;
		private const int DFA_INFO_ARR_SIZE_INCREMENT = 10000;

		private DfaInfo[] m_pDfaInfoArr;
		private int m_bMaxBufSize;
		private int m_nCount;
	}
	#endregion
}
