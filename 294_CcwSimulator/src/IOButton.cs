/*
 * A toggle button whose state change can be blocked and whose Enter key can be swallowed, each by
 * a bindable boolean that defaults to false and binds two-way. OnToggle checks IsReadOnly before
 * letting the base class flip the state, and OnPreviewKeyDown stops Enter before the button reacts
 * to it.
 */
using System.Windows;
using System.Windows.Input;

namespace Ccw.Simulator
{
    public class IOButton : System.Windows.Controls.Primitives.ToggleButton
    {
        private static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(IOButton),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool IsReadOnly
        {
            // The getter is private, so outside code can only set this flag.
            private get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        private static readonly DependencyProperty IsIgnoreEnterKeyProperty =
            DependencyProperty.Register("IsIgnoreEnterKey", typeof(bool), typeof(IOButton),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool IsIgnoreEnterKey
        {
            private get { return (bool)GetValue(IsIgnoreEnterKeyProperty); }
            set { SetValue(IsIgnoreEnterKeyProperty, value); }
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // IsIgnoreEnterKeyがTrueの場合に、Enterキーをスルーする
            if (IsIgnoreEnterKey && e.Key == Key.Return)
            {
                // Marking the tunneling event handled keeps the later KeyDown handlers from
                // running.
                e.Handled = true;
                return;
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnToggle()
        {
            // When read-only, IsChecked stays unchanged even though the click itself still goes
            // through.
            if (!IsReadOnly)
            {
                base.OnToggle();
            }
        }
    }
}
