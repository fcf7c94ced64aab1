using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

namespace LORLEVEX.WpfViews.WpfUtilities
{
    /// <summary>
    /// Handlers the drop-downs of the device pages share: a closed drop-down keeps its value under
    /// the arrow keys and the mouse wheel, and a pick is committed as the list closes.
    /// </summary>
    public static class ReusableEventHandlers
    {
        public static void DisableComboBoxArrowButtons(ComboBox comboBox)
        {
            comboBox.PreviewKeyDown += (sender, e) =>
            {
                if (!comboBox.IsDropDownOpen && (e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Right))
                {
                    e.Handled = true;
                }
            };
        }

        public static void DisableMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!((ComboBox)sender).IsDropDownOpen)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The open list takes the keyboard, so the pick is made in it.
        /// </summary>
        public static void ImmediateCommitDropDownOpened(object sender, EventArgs e)
        {
            ((ComboBox)sender).Focus();
        }

        /// <summary>
        /// Pushes the picked value to the bound source at once, without waiting for the focus to
        /// leave the drop-down.
        /// </summary>
        public static void ImmediateCommitDropDownClosed(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            BindingOperations.GetBindingExpression(comboBox, Selector.SelectedItemProperty)?.UpdateSource();
            BindingOperations.GetBindingExpression(comboBox, Selector.SelectedValueProperty)?.UpdateSource();
            BindingOperations.GetBindingExpression(comboBox, ComboBox.TextProperty)?.UpdateSource();
        }
    }
}
