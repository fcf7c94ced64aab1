namespace TorvaZa.FactoryTalk.FTACommon
{
    /// <summary>
    /// Declares a type that has an order 
    /// and a method that compares it some other item.
    /// </summary>
    /// <typeparam name="TItem">Type being sorted</typeparam>
    /// <typeparam name="TSortOrder">Type of sort options to be expected of TItem</typeparam>
    public interface ICustomSort<TItem, TSortOrder> where TItem:class
    {
        /// <summary>
        /// True when this instance should sort ahead of the given item under the given sort order.
        /// </summary>
        bool ComesBefore(TItem item, TSortOrder sortOrder);
    }
}
