using TorvaZa.FactoryTalk.FTACommon;
using TorvaZa.FactoryTalk.FTAManager.View;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.FactoryTalk.FTAManager.Presenter
{
    /// <summary>
    /// Mirrors a sorted item list onto a view control, keeping both in the same order so an index
    /// in one is valid in the other.
    /// </summary>
    public class ListPresentationModel<TItem, TSortOrder>
        where TItem : class, ICustomSort<TItem, TSortOrder>
        where TSortOrder : struct
    {
        private TSortOrder sortOrder;
        private IListFacade<TItem> control;
        private List<TItem> items = new List<TItem>();
        private List<TItem> untouchedItems = new List<TItem>();

        public ListPresentationModel(IListFacade<TItem> control, TSortOrder defaultSortOrder)
        {
            this.control = control;
            sortOrder = defaultSortOrder;
        }

        public void Clear()
        {
            items.Clear();
            control.Clear();
        }

        /// <summary>
        /// Snapshot of current items; whatever is not updated before EndUpdates is removed then.
        /// </summary>
        public void BeginUpdates() // call before BeginUpdates()...EndUpdates() based updates that don't affect updates outside of the BeginUpdates()-EndUpdates() bracket.
        {
            untouchedItems.Clear();
            untouchedItems.AddRange(items);
        }

        // Generally most useful on a sorted list.  
        // Caller supplies both an item to insert/replace and the predicate to determine whether or not an existing item matches the item to replace.
        public void UpdateWithPredicate(TItem item, Predicate<TItem> updateMatch)
        {
            // Updated items keep their index, so an update that changes an item's sort position
            // leaves it where it was.
            int i = items.FindIndex(updateMatch);

            if (i >= 0)
            {
                // Only the control is changed; the entry in items stays the old object, so later
                // predicates are tested against it.
                control.UpdateAtIndex(i, item);

                // Matched against the old entry itself, so the entry the predicate found is no
                // longer listed for removal at EndUpdates.
                int untouchedUpdateMatch = untouchedItems.FindIndex(untouched => ReferenceEquals(untouched, items[i]));

                // don't resort this item; the update should have handled the sort already.
                // Remove it from the conditional-removal list, too.
                if (untouchedUpdateMatch >= 0)
                {
                    untouchedItems.RemoveAt(untouchedUpdateMatch);
                }
            }
            else
            {
                // Linear scan: the new item goes before the first existing item it ComesBefore, or
                // at the end. With no match among five items, i ends at 5.
                i = 0;

                // find where new item would go in the existing list.
                foreach (TItem existingItem in items)
                {
                    if (item.ComesBefore(existingItem, sortOrder))
                    {
                        break;
                    }

                    ++i;
                }

                // shift items to accommodate the new item as determined by located channel.
                items.Insert(i, item);

                // shove new item into the list.
                control.InsertAtIndex(i, item);
            }
        }

        // Generally most useful on a sorted list.  
        // Caller supplies only an item to insert/replace, and that item must implement its own item-based Equals.
        public void Update(TItem item)
        {
            UpdateWithPredicate(item, (TItem loopItem) => { return item.Equals(loopItem); });
        }

        /// <summary>
        /// Index is looked up again for each item because every removal shifts later indices down
        /// by one.
        /// </summary>
        public void EndUpdates() // remove anything that wasn't inserted or updated since the last BeginUpdates()
        {
            foreach (TItem item in untouchedItems)
            {
                int index = items.FindIndex(item.Equals);

                if (index >= 0)
                {
                    items.RemoveAt(index);
                    // Removing from items and control at the same index keeps the two aligned.
                    control.RemoveAtIndex(index);
                }
            }
        }
    }
}
