using System.Collections;
using System.ComponentModel;

namespace ZalveLia.Workbench.Wpf.Core
{
    #region Interface ICustomSorter

    /// <summary>
    /// Interface to indicate and handle a custom substance sorter is required
    /// </summary>
    public interface ICustomSorter : IComparer
    {
        /// <summary>
        /// Name of the member the comparison sorts by.
        /// </summary>
        string SortBy { get; set; }
        
        /// <summary>
        /// Direction applied when comparing with the SortBy member.
        /// </summary>
        ListSortDirection SortDirection { get; set; }
    }

    #endregion
}
