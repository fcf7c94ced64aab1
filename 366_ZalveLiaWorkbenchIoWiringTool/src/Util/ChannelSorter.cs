/*
 * Orders channel view models for a sorted view. The column key is chosen by SortBy and the
 * direction by SortDirection. Text keys go through an alphanumeric comparer, and ties are broken
 * by each channel's Order. The final sign is flipped when sorting descending.
 */
using System;
using ZalveLia.Workbench.DotNetUtilities;
using ZalveLia.Workbench.IoWiringTool.ViewModel;
using ZalveLia.Workbench.Wpf.Core;

namespace ZalveLia.Workbench.IoWiringTool.Util
{
    public class ChannelSorter : CustomSorter<IChannelViewModel>
    {
        public static ChannelSorter Instance = new ChannelSorter();
        private readonly AlphanumComparator _alphaNumComparator = new AlphanumComparator();

        private ChannelSorter()
        { }

        public override int Compare(IChannelViewModel a, IChannelViewModel b)
        {
            int result = 0;
            // A SortBy value that matches no case leaves result at 0, so the channels fall back to
            // ordering by Order alone.
            switch (this.SortBy)
            {
                case "LogicalValue":
                    // A null value becomes an empty string, so unset values are compared as empty
                    // text instead of causing an exception.
                    string stringA = a.LogicalValue != null ? a.LogicalValue.ToString() : String.Empty;
                    string stringB = b.LogicalValue != null ? b.LogicalValue.ToString() : String.Empty;
                    result = _alphaNumComparator.Compare(stringA, stringB);
                    break;
                case "PhysicalValue":
                    string stringC = a.PhysicalValue != null ? a.PhysicalValue.ToString() : String.Empty;
                    string stringD = b.PhysicalValue != null ? b.PhysicalValue.ToString() : String.Empty;
                    result = _alphaNumComparator.Compare(stringC, stringD);
                    break;
                case "LockValue":
                    // In ascending order, unlocked channels come before locked ones.
                    if (a.IsLocked == b.IsLocked)
                    {
                        result = 0;
                    }
                    if (a.IsLocked && !b.IsLocked)
                    {
                        result = 1;
                    }
                    if (!a.IsLocked && b.IsLocked)
                    {
                        result = -1;
                    }
                    break;
                case "WiredValue":
                    // In ascending order, wired channels come first. When both or neither are
                    // wired, result stays 0 and the Order tie-break decides.
                    if (a.WiredVariable == null && b.WiredVariable != null)
                    {
                        result = 1;
                    }
                    if (a.WiredVariable != null && b.WiredVariable == null)
                    {
                        result = -1;
                    }
                    break;
                case "Comment":
                    // A wired channel is sorted by its wired variable's comment; an unwired one is
                    // sorted by its direct variable's comment.
                    string commentA = a.WiredVariable == null ? a.DirectVariable.Comment : a.WiredVariable.Comment;
                    string commentB = b.WiredVariable == null ? b.DirectVariable.Comment : b.WiredVariable.Comment;
                    result = commentA.CompareTo(commentB);
                    break;
            }
            // Example: a.Order 5, b.Order 2 with equal keys gives result 3, which puts b first
            // when ascending. Descending turns it into -3, so a comes first, and the tie-break is
            // reversed too.
            int orderSign = SortDirection == System.ComponentModel.ListSortDirection.Ascending ? 1 : -1;
            if (result == 0)
            {
                result = a.Order - b.Order;
            }
            return result * orderSign;
        }
    }
}
