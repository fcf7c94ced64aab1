/*
 * Provides two attached boolean properties for TextBox: EnterUpdate makes the Enter key move focus
 * onward and push the Text binding to its source, and FocusKeyboard pushes the binding whenever
 * the box loses keyboard focus. Each change callback adds its static handler when the value
 * becomes true and removes it when it goes from true to false; other element types are ignored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace ZalveLia.Workbench.Wpf.Controls
{
    public class TextHelper
    {
        #region EnterUpdate

        public static readonly DependencyProperty EnterUpdateProperty =
            DependencyProperty.RegisterAttached("EnterUpdate", typeof(bool), typeof(TextHelper),
            new UIPropertyMetadata(false, OnEnterUpdateChanged));

        public static bool GetEnterUpdate(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnterUpdateProperty);
        }

        public static void SetEnterUpdate(DependencyObject obj, bool value)
        {
            obj.SetValue(EnterUpdateProperty, value);
        }


        static void OnEnterUpdateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tb = d as TextBox;
            // On any element other than a TextBox the value is stored but has no effect.
            if (tb == null)
            {
                return;
            }
            // The callback fires only on an actual change, so the handler is never subscribed
            // twice to the same box.
            if (GetEnterUpdate(d))
            {
                tb.PreviewKeyDown += TextBoxPreviewKeyDown;
            }
            else if ((bool)e.OldValue)
            {
                tb.PreviewKeyDown -= TextBoxPreviewKeyDown;
            }
        }

        static void TextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key.Return and Key.Enter share a value, so this catches Enter; other keys pass
            // through untouched.
            if (e.Key != Key.Return)
            {
                return;
            }

            var request = new TraversalRequest(FocusNavigationDirection.Next);
            // Focus moves to the next element in tab order from whatever currently has keyboard
            // focus.
            var keyboardelt = Keyboard.FocusedElement as UIElement;
            if (keyboardelt != null)
            {
                keyboardelt.MoveFocus(request);
            }

            var tb = sender as TextBox;
            if (tb != null)
            {
                // An explicit UpdateSource writes the text to the source whatever the binding's
                // UpdateSourceTrigger; a box with no Text binding skips this.
                var be = tb.GetBindingExpression(TextBox.TextProperty);
                if (be != null)
                {
                    be.UpdateSource();
                }
            }
            // Marks Enter handled so the TextBox and later key handlers do not act on it too.
            e.Handled = true;
        }

        #endregion

        #region FocusKeyboard

        public static readonly DependencyProperty FocusKeyboardProperty =
          DependencyProperty.RegisterAttached("FocusKeyboard", typeof(bool), typeof(TextHelper),
          new UIPropertyMetadata(false, OnFocusKeyboardChanged));

        public static bool GetFocusKeyboard(DependencyObject obj)
        {
            return (bool)obj.GetValue(FocusKeyboardProperty);
        }

        public static void SetFocusKeyboard(DependencyObject obj, bool value)
        {
            obj.SetValue(FocusKeyboardProperty, value);
        }


        private static void OnFocusKeyboardChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tb = d as TextBox;
            if (tb == null)
            {
                return;
            }
            if (GetFocusKeyboard(d))
            {
                tb.LostKeyboardFocus += TextBoxLostFocusKeyboard;
            }
            else if ((bool)e.OldValue)
            {
                tb.LostKeyboardFocus -= TextBoxLostFocusKeyboard;
            }
        }

        static void TextBoxLostFocusKeyboard(object sender, KeyboardFocusChangedEventArgs keyboardFocusChangedEventArgs)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                var be = tb.GetBindingExpression(TextBox.TextProperty);
                if (be != null)
                {
                    be.UpdateSource();
                }
            }
            // Handling the event stops handlers further along its route unless they listen for
            // handled events.
            keyboardFocusChangedEventArgs.Handled = true;

        }

        #endregion
    }
}
