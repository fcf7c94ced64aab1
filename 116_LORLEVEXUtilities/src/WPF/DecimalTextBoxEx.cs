/*
 * Handler signature that takes a sender and DecimalChangedEventArgs and returns nothing.
 */
namespace LORLEVEX.Utilities.WPF
{
    public delegate void DecimalChangedEventHandler(object o, DecimalChangedEventArgs args);
}
