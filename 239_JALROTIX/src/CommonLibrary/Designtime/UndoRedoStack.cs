/*
 * Keeps a size-capped last-in, first-out list. Push appends and, once the count passes the cap,
 * drops the oldest entry at index 0; with cap 3, pushing a, b, c, d leaves b, c, d. Pop returns
 * default(T) when empty. SetSize trims nothing, and each later Push removes at most one item.
 */
namespace JALROTIX.CommonLibrary.Designtime
{
    using System.Collections.Generic;

    public class UndoRedoStack<T>
    {
        private readonly List<T> items = new List<T>();

        private int m_MaxSize;

        public UndoRedoStack(int nSize)
        {
            m_MaxSize = nSize;
        }

        public int Count
        {
            get
            {
                return items.Count;
            }
        }


        public void SetSize(int nSize)
        {
            m_MaxSize = nSize;
        }

        public void Push(T item)
        {
            items.Add(item);
            if (items.Count > m_MaxSize)
            {
                items.RemoveAt(0);
            }
        }

        public T Pop()
        {

            if (items.Count > 0)
            {
                T top = items[items.Count - 1];
                items.RemoveAt(items.Count - 1);
                return top;
            }
            else
            {
                return default(T);
            }
        }

        public void Clear()
        {
            items.Clear();
        }

    }
}
