/*
 * Attaches to a TextBox and routes every text edit through the subclass's ValidateOnTextChanged
 * and every focus loss through ValidateOnUpdateSource, replacing the text with whatever they
 * return. It keeps two fallbacks: previewText, the last usable value typed, and originText, the
 * value when focus arrived or the last committed value. KeyDown records the caret before an edit
 * so it can be put back after a rejected keystroke, and Enter moves focus on to force a commit.
 * Pasting is blocked, so typing is the only way text gets in.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Ccw.Simulator
{
    /// <summary>
    /// Base implement to validate values for usability. 
    /// Note: All sub-classes should override methods, but not private methods of this class for working.
    /// </summary>
    public abstract class InputBaseBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.TextChanged += this.OnTextChanged;
            this.AssociatedObject.LostFocus += this.OnLostFocus;
            this.AssociatedObject.KeyDown += this.OnKeyDown;
            this.AssociatedObject.GotFocus += this.OnGotFocus;
            this.AssociatedObject.MouseDoubleClick += this.OnMouseDoubleClick;
            // Every handler added here is removed in OnDetaching in the same order.
            DataObject.AddPastingHandler(this.AssociatedObject, this.TextBoxPastingEventHandler);
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            AssociatedObject.Select(0, AssociatedObject.Text.Length);
        }

        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Captured on entry so a bad value on leaving can fall back to what the box held
            // before editing.
            this.originText = this.AssociatedObject.Text;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (this.AssociatedObject.IsReadOnly)
            {
                e.Handled = true;
                return;
            }

            // KeyDown comes before the text changes, so this is the caret position before the
            // keystroke; OnTextChanged restores it when validation rewrites the text.
            this.previewCaretIndex = this.AssociatedObject.CaretIndex;

            if (e.Key.Equals(Key.Return))
            {
                // Moving focus raises LostFocus, so Enter commits the value through UpdateSource.
                this.AssociatedObject.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        private string previewText = "";
        private string originText = "";
        private int previewCaretIndex = -1;

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            if (this.AssociatedObject.IsReadOnly)
            {
                e.Handled = true;
                return;
            }

            this.UpdateSource();
        }

        private void UpdateSource()
        {
            var validateText = this.ValidateOnUpdateSource(this.AssociatedObject.Text, this.originText);

            // The committed result becomes the new fallback for the next commit.
            this.originText = validateText;
            this.AssociatedObject.Text = validateText;

            var bindingExpression = this.AssociatedObject.GetBindingExpression(TextBox.TextProperty);

            if (bindingExpression != null)
            {
                // Pushes the validated text to the bound source; with no binding only the text
                // changes.
                bindingExpression.UpdateSource();
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var validateText = this.ValidateOnTextChanged(this.AssociatedObject.Text, this.previewText);

            // An empty or "-" result is shown but not kept, so an unfinished entry never becomes
            // the fallback.
            if (validateText.Length != 0 && !validateText.Equals("-"))
            {
                this.previewText = validateText;
            }

            var oldText = this.AssociatedObject.Text;
            // Example with UShortOnlyBehavior: typing "a" after "12" gives "12a", which fails to
            // parse, so "12" is written back.
            this.AssociatedObject.Text = validateText;

            // Assigning Text moves the caret, so it is put back only when the text actually
            // changed and a position was recorded.
            if (!oldText.Equals(validateText) && this.previewCaretIndex >= 0)
            {
                this.AssociatedObject.CaretIndex = this.previewCaretIndex;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.TextChanged -= this.OnTextChanged;
            this.AssociatedObject.LostFocus -= this.OnLostFocus;
            this.AssociatedObject.KeyDown -= this.OnKeyDown;
            this.AssociatedObject.GotFocus -= this.OnGotFocus;
            this.AssociatedObject.MouseDoubleClick -= this.OnMouseDoubleClick;
            DataObject.RemovePastingHandler(this.AssociatedObject, this.TextBoxPastingEventHandler);
        }

        private void TextBoxPastingEventHandler(object sender, DataObjectPastingEventArgs e)
        {
            // Cancelling every paste keeps unvalidated text out of the box.
            e.CancelCommand();
            e.Handled = true;
        }

        public abstract string ValidateOnTextChanged(string value, string previewValue);

        public abstract string ValidateOnUpdateSource(string value, string previewValue);
    }
}
