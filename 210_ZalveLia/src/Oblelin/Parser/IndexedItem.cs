/*
 * Base class that gives an object an integer Index, which is -1 when no index is passed.
 */
using System;

namespace Oblelin.Parser
{
	#region class IndexedItem
	internal class IndexedItem
	{
		public IndexedItem()
		{
			m_nIndex = -1;
		}

		public IndexedItem(int nIndex)
		{
			m_nIndex = nIndex;
		}

		public int Index
		{
			get{return m_nIndex;}
			set{m_nIndex= value;}
		}

		private int m_nIndex;
	}
	#endregion
}
