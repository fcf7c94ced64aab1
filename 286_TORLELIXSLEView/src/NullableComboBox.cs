/*
 * Attached property that, once set to true on a NullableSelectorCtrl, hooks its clear button so
 * that a click empties the selection of the combo box named ioComboBox. Setting it back to false
 * leaves the handler attached, because the change callback acts only on true.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.SLE.View
{
    public class NullableComboBox
    {
        public static readonly DependencyProperty IsNullableProperty =
            DependencyProperty.RegisterAttached("IsNullable", typeof(bool), typeof(NullableComboBox),
            new UIPropertyMetadata(false, OnIsNullableChanged));

        public static bool GetIsNullable(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsNullableProperty);
        }

        public static void SetIsNullable(DependencyObject obj, bool value)
        {
            obj.SetValue(IsNullableProperty, value);
        }

        private static void OnIsNullableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                // Precondition: the target must be a NullableSelectorCtrl. For any other type the
                // cast gives null, and ApplyIsNullable reads a property from it.
                NullableSelectorCtrl comboBox = d as NullableSelectorCtrl;
                ApplyIsNullable(comboBox);
            }
        }

        private static void ApplyIsNullable(NullableSelectorCtrl comboBox)
        {
            Button clearSelectionButton = comboBox.ClearSelectionButton;

            // When the control has no clear button at this point, nothing is hooked.
            if (clearSelectionButton != null)
            {
                // Ensure invocation list does not contain this event handler.
                clearSelectionButton.Click -= ClearButton_Click;
                clearSelectionButton.Click += ClearButton_Click;
            }
        }

        static private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            // The handler is static and shared by every hooked button, so it finds its combo box
            // through the sender. The button's direct parent must be a Grid whose name scope
            // contains ioComboBox.
            Button clearButton = (Button)sender;
            Grid nullableSelectorCtrlGrid = clearButton.Parent as Grid;

            if (nullableSelectorCtrlGrid != null)
            {
                TextCustomizableCombobox comboBox = nullableSelectorCtrlGrid.FindName("ioComboBox") as TextCustomizableCombobox;
                if (comboBox != null)
                {
                    // -1 clears the selection. If the parent is not a Grid or the name is not
                    // found, the selection is left unchanged.
                    comboBox.SelectedIndex = -1;
                }
            }
        }
    }
}
