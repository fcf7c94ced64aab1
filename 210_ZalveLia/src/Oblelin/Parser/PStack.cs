/*
 * Keeps parser stack items in a growable array. Push appends and grows the array by a fixed step
 * when it is full, Pop only lowers the count, and Top, GetAt and GetBackAt read by position from
 * the bottom or the top. Copy and the copy constructor rebuild the contents from another stack,
 * reusing item objects already in place through their own Copy. Reset and Clear empty the stack,
 * and Reset also drops a grown array back to the default capacity.
 */
namespace Oblelin.Parser
{
    class PStack
    {
        /// <summary>
        /// Capacity added on each growth; Copy takes it from the source.
        /// </summary>
        private int m_nGrowCount;
        private StackItem[] m_pArray;
        private int m_nMaxSize;
        private int m_nSize;
        #region Private constants
        private const int DEF_STACK_SIZE = 32;
        #endregion

        #region a.Constructors

        public PStack()
        {
            m_nSize = 0;
            m_nMaxSize = DEF_STACK_SIZE;
            m_pArray = new StackItem[m_nMaxSize];

            m_nGrowCount = DEF_STACK_SIZE;
        }

        /// <summary>
        /// Reused slots receive the source data through the existing item's Copy, so an item
        /// fetched earlier with Top or GetAt can change. A null slot gets a new StackItem. The
        /// array grows only when the source holds more items than fit.
        /// </summary>
        public void Copy(PStack source)
        {
            // The old items are nulled before growing, so the new array starts empty and each
            // copied position gets a new StackItem instead of a reused one.
            if (m_nMaxSize < source.m_nSize)
            {
                for (int i = 0; i < m_nSize; i++)
                {
                    m_pArray[i] = null;
                }

                SetMaxSize(source.m_nMaxSize);
            }

            m_nSize = source.m_nSize;
            m_nGrowCount = source.m_nGrowCount;

            for (int i = 0; i < m_nSize; i++)
            {
                if (m_pArray[i] == null)
                    m_pArray[i] = new StackItem(source.m_pArray[i]);
                else
                    m_pArray[i].Copy(source.m_pArray[i]);
            }
        }

        /// <summary>
        /// Here m_pArray is null and m_nMaxSize is 0. Copy allocates when the source has items;
        /// otherwise the first Push grows the array from zero by the copied grow count.
        /// </summary>
        public PStack(PStack stack)
        {
            Copy(stack);
        }

        #endregion

        #region Operational methods

        public bool IsEmpty()
        {
            return m_nSize == 0;
        }

        public void Push(StackItem item)
        {
            // Growth is linear: with the default step of 32, the 33rd push raises capacity to 64
            // and the 65th to 96.
            if (m_nSize >= m_nMaxSize)
                SetMaxSize(m_nMaxSize + m_nGrowCount);

            m_pArray[m_nSize] = item;
            m_nSize += 1;
        }

        public void Pop()
        {
            Pop(1); //remove last item
        }

        /// <summary>
        /// Clamped, so Pop(5) on 3 items leaves 0. Popped references stay in the array until they
        /// are overwritten.
        /// </summary>
        public void Pop(int nCount)
        { // remove last nCount items
            m_nSize -= (nCount <= m_nSize ? nCount : m_nSize);
        }

        /// <summary>
        /// Clears pData on each live item (indices below Size); the items themselves stay on the
        /// stack.
        /// </summary>
        public void NullStackData()
        {
            for (int i = 0; i < m_nSize; i++)
                m_pArray[i].pData = null;
        }

        /// <summary>
        /// Works from the top, where i = 0 is Top, so nCount must not exceed Size.
        /// </summary>
        public void ClearStackData(int nCount)
        {
            for (int i = 0; i < nCount; i++)
            {
                GetBackAt(i).ClearData();
            }
        }

        /// <summary>
        /// Requires a non-empty stack; with Size 0 the index is -1 and the array access throws.
        /// </summary>
        public StackItem Top()
        {
            return m_pArray[m_nSize - 1];
        }

        public StackItem GetAt(int nIndex)
        {
            return m_pArray[nIndex];
        }

        /// <summary>
        /// Index 0 is the top: with 3 items, GetBackAt(2) returns the same item as GetAt(0).
        /// </summary>
        public StackItem GetBackAt(int nIndex)
        {
            return m_pArray[m_nSize - 1 - nIndex];
        }

        public int Size()
        {
            return m_nSize;
        }

        /// <summary>
        /// Only a grown array is replaced; at default capacity the array and its item references
        /// are kept and only the count drops.
        /// </summary>
        public void Reset()
        {
            if (m_nMaxSize > DEF_STACK_SIZE)
            {
                m_nMaxSize = DEF_STACK_SIZE;
                m_pArray = new StackItem[m_nMaxSize];
                m_nGrowCount = DEF_STACK_SIZE;
            }

            m_nSize = 0;
        }

        /// <summary>
        /// Only grows; a smaller or equal request is ignored. Live items move to the new array and
        /// their old slots are nulled.
        /// </summary>
        protected void SetMaxSize(int nMaxSize)
        {
            if (nMaxSize > m_nMaxSize)
            {
                StackItem[] arrTmpMem = new StackItem[nMaxSize];

                for (int i = 0; i < m_nSize; i++)
                {
                    arrTmpMem[i] = m_pArray[i];
                    m_pArray[i] = null;
                }
                m_pArray = arrTmpMem;
                m_nMaxSize = nMaxSize;
            }
        }
        #endregion

        /// <summary>
        /// Calls ClearData on every live item before emptying; capacity is unchanged.
        /// </summary>
        protected void Clear()
        {
            if (m_pArray != null)
            {
                ClearStackData(m_nSize);
                m_nSize = 0;
            }
        }
    }
    /// <summary>
    /// Data attached to stack items; FinalRelease is virtual and empty, so any behavior comes from
    /// subclasses.
    /// </summary>
    public class StackData
    {
        public virtual void FinalRelease()
        {
        }
    }
}
