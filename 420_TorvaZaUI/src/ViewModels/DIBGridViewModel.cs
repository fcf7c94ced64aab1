using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.Client.Services.Query.AbstractItem;

namespace TorvaZa.UI.ViewModels
{
    /// <summary>
    /// The rows of a browser list (a drill-in shown as a grid): ordered by the values of a column,
    /// which are the rows' string-map values under the column's name.
    /// </summary>
    public class DIBGridViewModel
    {
        public DIBGridViewModel(IDataItemBrowserViewModel dibVM)
        {
            DataItemBrowserViewModel = dibVM;
        }

        public IDataItemBrowserViewModel DataItemBrowserViewModel { get; private set; }

        /// <summary>
        /// The rows in the order of the column's comparer (stable; a missing value sorts as empty).
        /// </summary>
        public IList<DataItemBase> Sort(IEnumerable<DataItemBase> rows, string columnName)
        {
            IComparer comparer = GetComparerForColumn(columnName);
            return rows.OrderBy(r => r.GetStringMapValue(columnName) ?? string.Empty,
                Comparer<string>.Create((a, b) => comparer.Compare(a, b))).ToList();
        }

        /// <summary>
        /// Compares two values of the column; text in the current culture, ignoring case.
        /// </summary>
        protected virtual IComparer GetComparerForColumn(string columnName)
        {
            return StringComparer.CurrentCultureIgnoreCase;
        }
    }
}
