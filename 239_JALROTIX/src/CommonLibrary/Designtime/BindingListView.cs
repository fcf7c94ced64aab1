using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace JALROTIX.CommonLibrary.Designtime
{
    /// <summary>
    /// The editors' grid rows (tags, alarms): a binding list that the grid can sort by any column's property,
    /// keeping equal values in their order.
    /// </summary>
    public class BindingListView<T> : BindingList<T>
    {
        private bool m_IsSorted;
        private PropertyDescriptor m_SortProperty;
        private ListSortDirection m_SortDirection;

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return m_IsSorted; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return m_SortProperty; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return m_SortDirection; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // Enumerable's ordering is stable: rows with equal values keep their order.
            var rows = direction == ListSortDirection.Ascending
                ? Items.OrderBy(row => prop.GetValue(row), ValueComparer.Instance).ToList()
                : Items.OrderByDescending(row => prop.GetValue(row), ValueComparer.Instance).ToList();
            Items.Clear();
            rows.ForEach(Items.Add);
            m_SortProperty = prop;
            m_SortDirection = direction;
            m_IsSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            m_IsSorted = false;
            m_SortProperty = null;
        }

        /// <summary>
        /// Text compares without case, other values by their own order.
        /// </summary>
        private class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                return x is string || y is string
                    ? CaseInsensitiveComparer.DefaultInvariant.Compare(x as string, y as string)
                    : Comparer.DefaultInvariant.Compare(x, y);
            }
        }
    }
}
