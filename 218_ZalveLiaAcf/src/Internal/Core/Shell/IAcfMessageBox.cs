/*
 * Each overload adds one parameter to the previous one, from text alone up to caption, buttons,
 * icon, default result and options, in the same order as the Show overloads of
 * System.Windows.MessageBox.
 */
using System.Windows;

namespace ZalveLia.Acf.Internal.Core.Shell
{
    /// <summary>
    /// This interface provides a dependency injection version of the System.Windows.MessageBox class.
    /// </summary>
    public interface IAcfMessageBox
    {
        /// <summary>
        /// Returns the MessageBoxResult for the user's choice.
        /// </summary>
        MessageBoxResult Show(string messageBoxText);
        MessageBoxResult Show(string messageBoxText, string caption);
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button);
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options);
    }
}
