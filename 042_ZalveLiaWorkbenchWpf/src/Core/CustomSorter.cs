using System.ComponentModel;

namespace ZalveLia.Workbench.Wpf.Core
{
    /// <summary>
    /// A sorter of the rows of one type, for a <see cref="Controls.SortableListView"/>: the list sets the member
    /// and the direction, and compares its items through <see cref="Compare(T, T)"/>.
    /// </summary>
    public abstract class CustomSorter<T> : ICustomSorter
    {
        public string SortBy { get; set; }

        public ListSortDirection SortDirection { get; set; }

        public abstract int Compare(T a, T b);

        int System.Collections.IComparer.Compare(object x, object y)
        {
            return Compare((T)x, (T)y);
        }
    }
}
