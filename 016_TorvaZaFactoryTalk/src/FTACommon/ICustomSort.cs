namespace TorvaZa.FactoryTalk.FTACommon
{
    /// <summary>
    /// Allows an item to decide whether it sorts before another item in a given sort order.
    /// </summary>
    public interface ICustomSort<TItem, TSortOrder> where TItem : class
    {
        /// <summary>
        /// Returns true when this item should sort ahead of the given item under the given sort
        /// order.
        /// </summary>
        bool ComesBefore(TItem item, TSortOrder sortOrder);
    }
}
