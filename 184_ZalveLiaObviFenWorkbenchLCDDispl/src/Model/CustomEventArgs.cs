/*
 * Event arguments carrying one item of any type, set once at construction and read-only
 * afterwards.
 */
using System;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Model
{
    public class CustomEventArgs<T> : EventArgs
    {
        private readonly T _item;

        public CustomEventArgs(T item)
        {
         _item = item;   
        }

        public T Item
        {
            get { return _item; }
        }
    }
}
