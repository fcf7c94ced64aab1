/*
 * A toggle button whose toggling on click can be switched off through LockToggle.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace LORLEVEX.Utilities.WPF
{
    public class LockableToggleButton : ToggleButton
    {
        public static readonly DependencyProperty LockToggleProperty =
    DependencyProperty.Register("LockToggle", typeof(bool), typeof(LockableToggleButton), new UIPropertyMetadata(false));

        /// <summary>
        /// OnToggle is ToggleButton's click path, so skipping it while LockToggle is true keeps
        /// IsChecked unchanged on click; setting IsChecked from code or a binding still changes it.
        /// </summary>
        protected override void OnToggle()
        {
            if (!LockToggle)
            {
                base.OnToggle();
            }
        }

        public bool LockToggle
        {
            get
            {
                return (bool)GetValue(LockToggleProperty);
            }
            set
            {
                SetValue(LockToggleProperty, value);
            }
        }
    }
}
