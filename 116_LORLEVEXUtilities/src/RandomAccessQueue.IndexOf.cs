using System.Collections.Generic;

namespace LORLEVEX.Utilities
{
    public partial class RandomAccessQueue<T>
    {
        /// <summary>
        /// Public index of the first entry equal to item, counted from the head of the queue; -1 if none.
        /// </summary>
        public int IndexOf(T item)
        {
            lock (m_lockObject)
            {
                EqualityComparer<T> comparer = EqualityComparer<T>.Default;
                for (int i = 0; i < m_count; i++)
                {
                    if (comparer.Equals(m_array[GetArrayIndexForPublicIndex_Unlocked_Unchecked(i)], item))
                    {
                        return i;
                    }
                }
                return -1;
            }
        }
    }
}
