/*
 * A ComboBox whose text part looks editable but is read-only and has text search off. It reports
 * whether an item is selected through HasSelectedValue, opens the drop-down when its text part is
 * clicked, and moves focus from the text part back to the combo box itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TORLELIX.SLE.View
{
    public class TextCustomizableCombobox:ComboBox
    {
        public TextCustomizableCombobox()
        {
            IsTextSearchEnabled = false;
            IsEditable = true;
            IsReadOnly = true;
            SelectionChanged+=TextCustomizableCombobox_SelectionChanged;
            
        }

        void TextCustomizableCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so for example clearing the selection
            // sets HasSelectedValue to false.
            HasSelectedValue = !(SelectedIndex == -1);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (EditableTextBox != null)
            {
                EditableTextBox.Cursor = Cursors.Arrow;
                EditableTextBox.GotFocus += EditableTextBox_GotFocus;
                EditableTextBox.MouseLeftButtonUp += EditableTextBox_MouseLeftButtonUp;
            }
        }
        public bool HasSelectedValue
        {
            get { return (bool)GetValue(HasSelectValueProperty); }
            set { SetValue(HasSelectValueProperty, value); }
        }

        /// <summary>
        /// Defaults to false, matching the empty selection a new combo box starts with.
        /// </summary>
        public static readonly DependencyProperty 
                HasSelectValueProperty = DependencyProperty.Register(
               "HasSelectValue", typeof(bool), typeof(TextCustomizableCombobox),
               new UIPropertyMetadata(false));


        private TextBox editableTextBox;
        protected TextBox EditableTextBox
        {
            get
            {
                // Template part is looked up and cached on first use; it stays null until a
                // template containing PART_EditableTextBox has been applied.
                if (editableTextBox == null)
                    editableTextBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
                return editableTextBox;
            }
        }


        private void EditableTextBox_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            IsDropDownOpen = true;
        }

        

        private void EditableTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focusable is switched off briefly so the Focus call lands on the combo box instead
            // of back in the text box, then it is restored.
            EditableTextBox.Focusable = false;
            Focus();
            EditableTextBox.Focusable = true;
        }

    }
}
