using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NORSAREX.WpfBase
{
    /// <summary>
    /// A TextBox that moves focus to the next element when Return is pressed and AcceptsReturn is
    /// false; with AcceptsReturn true, Return still inserts a new line.
    /// </summary>
    public class AdvancedTextBox : TextBox
    {
        static AdvancedTextBox()
        {
            // Registered once per type as a class handler, so every instance gets the Return
            // handling without subscribing per instance.
            EventManager.RegisterClassHandler(typeof(AdvancedTextBox), PreviewKeyDownEvent,
                                              new KeyEventHandler(TextBox_OnPreviewKeyDown));
        }

        /// <summary>
        /// TextBox supports AcceptReturn property. How ever, if the textbox does not accept return the 'return' key focus shifting
        /// is not happening. Following methods fix this issue.
        /// </summary>
        private static void TextBox_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;

            if (textBox == null) return;

            // Only a single-line box is affected; a multi-line box keeps Return for its own text.
            if (e.Key == Key.Return && !textBox.AcceptsReturn)
            {
                MoveToNextUIElement(e);
            }
        }

        private static void MoveToNextUIElement(RoutedEventArgs e)
        {
            // Creating a FocusNavigationDirection object and setting it to a
            // local field that contains the direction selected.
            var focusDirection = FocusNavigationDirection.Next;

            // MoveFocus takes a TraveralReqest as its argument.
            var request = new TraversalRequest(focusDirection);

            // Gets the element with keyboard focus.
            var elementWithFocus = Keyboard.FocusedElement as UIElement;

            // Change keyboard focus.
            if (elementWithFocus != null)
            {
                // The key event stays unhandled when focus cannot move, for example at the last
                // element, so Return still reaches later handlers.
                if (elementWithFocus.MoveFocus(request))
                {
                    e.Handled = true;
                }
            }
        }
    }
}
