/*
 * Renumbers the Order values of ordered items in a list so that they rise strictly from a given
 * index to the end, while holding a lock on the caller's sync object. Each step takes the item at
 * the current index, unwrapping a proxy to its remote. It fixes that item's Order against the
 * nearest earlier and later items whose Order is at least firstOrder, then moves on to the next
 * index. Orders below firstOrder are treated as unset, and an item that is not ordered ends the
 * walk.
 */
using System;
using System.Collections;


namespace ZalveLia.ObviFen
{
    public class Isa5OrderedElement
    {
        public static void SetOrder(IList list, int itemIndex, object syncRoot)
        {
            Isa5OrderedElement.SetOrder(list, itemIndex, syncRoot, 1);
        }
        /// <summary>
        /// The lock is held across the whole recursive walk; the overload without firstOrder passes
        /// 1.
        /// </summary>
        public static void SetOrder(IList list, int itemIndex, object syncRoot, int firstOrder)
        {
            lock (syncRoot)
            {
                SetOrderCore(list, itemIndex, firstOrder);
            }
        }
        private static void SetOrderCore(IList list, int itemIndex, int firstOrder)
        {
            IIsa5OrderedElement element = GetOrderedElement(list, itemIndex);
            if (element == null) return;
            int count = list.Count;
            // A list of fewer than two items just gets firstOrder. The last index goes to
            // SetOrderLast and ends the walk, and any other index goes to SetOrderMiddle, which
            // recurses.
            if (count < 2)
            {
                SetOrderPremier(element, firstOrder);
            }
            else if ((itemIndex + 1) >= count)
            {
                SetOrderLast(list, itemIndex, element, firstOrder);
            }
            else
            {
                SetOrderMiddle(list, itemIndex, element, firstOrder);
            }
        }
        /// <summary>
        /// A null entry throws ArgumentException, while a non-null item that is not ordered gives
        /// null.
        /// </summary>
        private static IIsa5OrderedElement GetOrderedElement(IList list, int itemIndex)
        {
            object item = list[itemIndex];
            if (item == null)
            {
                throw new ArgumentException("Null item found in the collection.");
            }
            if (item is IIsa5Proxy)
            {
                item = ((IIsa5Proxy)item).Remote;
            }
            return item as IIsa5OrderedElement;
        }
        /// <summary>
        /// Walks back from itemIndex, skipping unordered items and those below firstOrder, and
        /// returns null if it passes the start without a match.
        /// </summary>
        private static IIsa5OrderedElement FindPreviousOrderedElement(IList list, int itemIndex, int firstOrder)
        {
            IIsa5OrderedElement orderedItem = null;
            do
            {
                orderedItem = GetOrderedElement(list, itemIndex);
                if (orderedItem != null && orderedItem.Order < firstOrder)
                {
                    orderedItem = null;
                }
            }
            while (--itemIndex >= 0 && (orderedItem == null || orderedItem.Order < firstOrder));
            return orderedItem;
        }
        /// <summary>
        /// Walks forward from itemIndex to the first ordered item with Order at least firstOrder,
        /// or returns null at the end of the list.
        /// </summary>
        private static IIsa5OrderedElement FindNextOrderedElement(IList list, int itemIndex, int firstOrder)
        {
            IIsa5OrderedElement orderedItem = null;
            int count = list.Count;
            do
            {
                orderedItem = GetOrderedElement(list, itemIndex);
                if (orderedItem != null && orderedItem.Order < firstOrder)
                {
                    orderedItem = null;
                }
            }
            while (++itemIndex < count && orderedItem == null);
            return orderedItem;
        }
        private static void SetOrderPremier(IIsa5OrderedElement element, int nextOrder)
        {
            element.Order = nextOrder;
        }
        private static void SetOrderMiddle(IList list, int itemIndex, IIsa5OrderedElement element, int firstOrder)
        {
            // The item at index 0 is left unchanged, and the walk simply moves on.
            if (itemIndex > 0)
            {
                IIsa5OrderedElement previousElement = FindPreviousOrderedElement(list, (itemIndex - 1), firstOrder);
                IIsa5OrderedElement nextElement = FindNextOrderedElement(list, (itemIndex + 1), firstOrder);
                int previousOrder = (previousElement == null) ? firstOrder : previousElement.Order;
                int nextOrder = (nextElement == null) ? Int32.MaxValue : nextElement.Order;
                // Order is kept only if it lies strictly between its neighbours, with firstOrder
                // standing in for a missing previous item and Int32.MaxValue for a missing next.
                // With firstOrder 1, previous 3 and next 5, an Order of 7 becomes 4, while an
                // Order of 4 stays.
                if (element.Order <= previousOrder || element.Order >= nextOrder)
                {
                    element.Order = previousOrder + firstOrder;
                }
            }
            // The recursion advances one item per call, so a long list builds a call chain as deep
            // as the remaining items.
            SetOrderCore(list, ++itemIndex, firstOrder);
        }
        private static void SetOrderLast(IList list, int itemIndex, IIsa5OrderedElement element, int firstOrder)
        {
            if (list.Count == 1) return;
            IIsa5OrderedElement previousElement = FindPreviousOrderedElement(list, (itemIndex - 1), firstOrder);
            // With no valid predecessor, the last item takes firstOrder. Otherwise it is raised to
            // one above the previous Order only when it is not already greater, so a previous of 4
            // turns an Order of 2 into 5 and leaves 9 alone.
            if (previousElement == null)
            {
                element.Order = firstOrder;
            }
            else
            {
                int order = previousElement.Order;
                if (element.Order <= order)
                {
                    element.Order = ++order;
                }
            }
        }
    }
}
