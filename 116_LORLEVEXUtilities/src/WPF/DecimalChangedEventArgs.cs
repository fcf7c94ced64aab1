using System.Windows;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Old and new value of a routed decimal value change.
    /// </summary>
    public class DecimalChangedEventArgs : RoutedPropertyChangedEventArgs<decimal>
    {
        public DecimalChangedEventArgs(decimal oldValue, decimal newValue, RoutedEvent routedEvent)
            : base(oldValue, newValue, routedEvent)
        {
        }
    }
}
