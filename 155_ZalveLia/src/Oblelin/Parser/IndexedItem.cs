using System;

namespace Oblelin.Parser
{
    /// <summary>
    /// Holds an integer index; -1 means no index was given.
    /// </summary>
    class IndexedItem
    {
        // even if user didn't specify index some reasonable value is set internally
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
            get
            {
                return m_nIndex;
            }

            set
            {
                m_nIndex = value;
            }
        }

        //--------------------------------------------------------
        // Fields:
        //--------------------------------------------------------
        private int m_nIndex;
    }
}
