/*
 * Exposes a read-only flag that implementing types can read and set.
 */
namespace LORLEVEX.WpfViews.BaseTypes
{
    public interface IReadOnly
    {
        bool IsReadOnly
        {
            get; set;
        }
    }
}
