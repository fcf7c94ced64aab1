/*
 * Declares a single check of whether an item comes before, under a caller-chosen sort order.
 */
namespace TorvaZa.FactoryTalk.FTACommon
{
    public interface ICustomSort<TItem, TSortOrder> where TItem : class
    {
        bool ComesBefore(TItem item, TSortOrder sortOrder);
    }
}
