/*
 * Filters TextBox input through the MaskType attached property. Setting the property detaches the
 * handlers, reattaches key, text-change, focus, paste and text-input handlers unless the mask is
 * Any, and then normalises the current text. Typed text is checked symbol by symbol, pasted text
 * is merged into the current text and validated as a whole, and a static flag shared by all masked
 * boxes gates text input between key and text-change events.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using NORSAREX.Base;

namespace NORSAREX.WpfBase.Helpers
{
    /// <summary>
    /// Any leaves input unfiltered; DeviceName trims values, blocks Space and accepts only text
    /// that DeviceNameValidator approves.
    /// </summary>
    public enum MaskType
    {
        Any,
        DeviceName
    }
    public class Mask
    {
        /// <summary>
        /// The metadata gives no default value, so the property starts at Any and the callback runs
        /// only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty MaskTypeProperty =
            DependencyProperty.RegisterAttached("MaskType", typeof(MaskType), typeof(Mask), new FrameworkPropertyMetadata(
            new PropertyChangedCallback(MaskChangedCallback)));

        private static MaskType GetMaskType(DependencyObject obj)
        {
            return (MaskType)obj.GetValue(MaskTypeProperty);
        }

        public static void SetMaskType(DependencyObject obj, MaskType value)
        {
            obj.SetValue(MaskTypeProperty, value);
        }

        /// <summary>
        /// Shared by all masked boxes. TextChanged clears it, so a second text input before the
        /// next key press or focus change is dropped; key-down, key-up and focus set it again.
        /// </summary>
        protected static bool IsPreviewTextInputRequired = true;

        private static void MaskChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var oldTextBox = d as TextBox;
            if (oldTextBox != null)
            {
                var thisTextbox = oldTextBox;
                // Unhooking first keeps handlers from stacking when the mask is set again on the
                // same box; both text-input routes are detached.
                thisTextbox.PreviewTextInput -= TextBox_PreviewTextInput;
                thisTextbox.PreviewKeyDown -= TextBox_PreviewKeyDown;
                thisTextbox.PreviewKeyUp -= TextBox_PreviewKeyUp;
                thisTextbox.TextChanged -= TextBox_TextChanged;
                thisTextbox.GotFocus -= TextBox_GotFocus;
                DataObject.RemovePastingHandler(thisTextbox, TextBoxPastingEventHandler);
                System.Windows.Input.TextCompositionManager.RemovePreviewTextInputStartHandler(thisTextbox, TextBox_PreviewTextInput);
            }


            var textBox = d as TextBox;
            if (textBox == null) return;

            // Only a mask other than Any gets handlers, so switching back to Any leaves the box
            // unfiltered.
            if ((MaskType)e.NewValue != MaskType.Any)
            {
                textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
                textBox.PreviewKeyUp += TextBox_PreviewKeyUp;
                textBox.TextChanged += TextBox_TextChanged;
                textBox.GotFocus += TextBox_GotFocus;
                DataObject.AddPastingHandler(textBox, TextBoxPastingEventHandler);
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputStartHandler(textBox, TextBox_PreviewTextInput);
            }

            ValidateTextBox(textBox);
        }

        private static void ValidateTextBox(TextBox thisTextbox)
        {
            thisTextbox.Text = ValidateValue(GetMaskType(thisTextbox), thisTextbox.Text);
        }


        private static void TextBoxPastingEventHandler(object sender, DataObjectPastingEventArgs e)
        {
            var thisTextbox = sender as TextBox;

            if (thisTextbox == null) return;
            // Without string data the handler returns before cancelling, so the default paste goes
            // ahead.
            var clipboard = e.DataObject.GetData(typeof(string)) as string;
            if (clipboard == null) return;

            var caretIndex = thisTextbox.CaretIndex;
            var txt = thisTextbox.Text;
            // Any selection is removed first and the insertion point moves to its start. Example:
            // text "abcd" with "bc" selected becomes "ad" with caret 1; pasting "XY" gives "aXYd"
            // and the caret ends at 3.
            if (thisTextbox.SelectionLength > 0)
            {
                txt = txt.Substring(0, thisTextbox.SelectionStart) +
                      txt.Substring(thisTextbox.SelectionStart + thisTextbox.SelectionLength);
                caretIndex = thisTextbox.SelectionStart;
            }

            var str = txt.Substring(0, caretIndex) + clipboard + txt.Substring(caretIndex, txt.Length - caretIndex);

            str = ValidateValue(GetMaskType(thisTextbox), str);

            // If validation leaves nothing, for example a whitespace-only DeviceName result, the
            // text stays unchanged, but the paste is still cancelled below.
            if (!string.IsNullOrEmpty(str))
            {
                if ((GetMaskType(thisTextbox) == MaskType.DeviceName) && !DeviceNameValidator.IsDeviceNameValid(str))
                {
                    e.CancelCommand();
                    e.Handled = true;
                    return;
                }

                thisTextbox.Text = str;
                thisTextbox.CaretIndex = caretIndex + clipboard.Length;
            }

            // The paste is always cancelled here because this handler has either written the
            // merged text itself or rejected it.
            e.CancelCommand();
            e.Handled = true;
        }


        private static void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var thisTextbox = sender as TextBox;
            if (thisTextbox == null) return;

            IsPreviewTextInputRequired = true;
            e.Handled = false;
            var mask = GetMaskType(thisTextbox);
            switch (mask)
            {
                case MaskType.DeviceName:
                    // For DeviceName the Space key is swallowed here, before any text input is
                    // produced from it.
                    if (e.Key == Key.Space) e.Handled = true;
                    break;
                default:
                    break;
            }
        }

        private static void TextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            IsPreviewTextInputRequired = true;
        }

        private static void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            IsPreviewTextInputRequired = false;
        }

        private static void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Input that arrives while the shared flag is cleared is swallowed without checking
            // the mask.
            if (!IsPreviewTextInputRequired)
            {
                e.Handled = true;
                return;
            }

            var thisTextbox = sender as TextBox;
            if (thisTextbox == null) return;

            // Only the newly typed text is checked, not the resulting whole text; a rejected
            // symbol is marked handled so it never reaches the box.
            var allow = IsSymbolValid(GetMaskType(thisTextbox), e.Text);
            e.Handled = !allow;
        }

        private static void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            IsPreviewTextInputRequired = true;
        }

        #region Validation

        private static string ValidateValue(MaskType mask, string value)
        {
            // Null or empty input becomes an empty string for every mask; only DeviceName values
            // are trimmed, so "  dev1 " becomes "dev1".
            if (String.IsNullOrEmpty(value)) return String.Empty;
            if (mask != MaskType.DeviceName) return value;

            return value.Trim();
        }

        private static bool IsSymbolValid(MaskType mask, string str)
        {
            switch (mask)
            {
                case MaskType.Any:
                    return true;

                case MaskType.DeviceName:
                    if (DeviceNameValidator.IsDeviceNameValid(str)) return true;
                    break;
            }

            return false;
        }
        #endregion
    }
}
