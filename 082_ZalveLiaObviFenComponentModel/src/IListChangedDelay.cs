/*
 * Exposes a list-change sender and its ListChangedEventArgs as one read-only pair.
 */
namespace ZalveLia.ObviFen.ComponentModel
{
    using System.ComponentModel;

    public interface IListChangedDelay
    {
        object Sender { get; }
        ListChangedEventArgs Args { get; }
    }
}
