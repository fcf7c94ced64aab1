/*
 * An IPv4 entry control made of four template text boxes, one per octet, bound to a string Text.
 * Setting Text splits a dotted address into the boxes. Keystrokes are filtered so each box stays a
 * valid octet, and focus moves on dots, spaces, arrows or a full octet. The boxes are joined back
 * into Text only when focus leaves the control or Enter is pressed, and only if all four octets
 * are filled or all are empty.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZalveLia.Workbench.Wpf.Controls
{
    [TemplatePart(Name = "PART_TextBox2", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_TextBox4", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_TextBox1", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_TextBox3", Type = typeof(TextBox))]
    public class IpAddressTextBox : Control
    {
        /// <summary>
        /// Matches one octet from 0 to 255, with leading zeros allowed as in "007". It is used to
        /// reject keystrokes.
        /// </summary>
        private Regex _ipRegex = new Regex(@"\A(2[0-4]\d|25[0-5]|[01]?\d\d?)\z");
        /// <summary>
        /// Like the valid-address check, but each octet may be empty, so partly filled text such as
        /// "10..1." still splits into the boxes.
        /// </summary>
        private Regex _fullIPRegex = new Regex(@"\A(?<First>2[0-4]\d|25[0-5]|[01]?\d\d?|)\.(?<Second>2[0-4]\d|25[0-5]|[01]?\d\d?|)\.(?<Third>2[0-4]\d|25[0-5]|[01]?\d\d?|)\.(?<Fourth>2[0-4]\d|25[0-5]|[01]?\d\d?|)\z");
        /// <summary>
        /// Accepts four non-empty octets or the empty string. The text "..." of four empty boxes is
        /// mapped to the empty string before this test.
        /// </summary>
        private Regex _validIPRegex = new Regex(@"(\A(?<First>2[0-4]\d|25[0-5]|[01]?\d\d?)\.(?<Second>2[0-4]\d|25[0-5]|[01]?\d\d?)\.(?<Third>2[0-4]\d|25[0-5]|[01]?\d\d?)\.(?<Fourth>2[0-4]\d|25[0-5]|[01]?\d\d?)\z)|\A\z");

        private TextBox _text1;
        private TextBox _text2;
        private TextBox _text3;
        private TextBox _text4;

        public IpAddressTextBox() { }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text",
           typeof(string),
           typeof(IpAddressTextBox),
           new UIPropertyMetadata(null, new PropertyChangedCallback(OnTextChanged)));

        public static readonly DependencyProperty IsValidAddressProperty = DependencyProperty.Register("IsValidAddress",
           typeof(bool),
           typeof(IpAddressTextBox),
           new UIPropertyMetadata(true));

        private static void OnTextChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            var ipAddressTextBox = o as IpAddressTextBox;
            ipAddressTextBox?.OnTextChanged((string)e.OldValue, (string)e.NewValue);
        }

        protected virtual void OnTextChanged(string oldValue, string newValue)
        {
            // A null Text, or text that does not match such as "abc", leaves the boxes unchanged.
            Match m = _fullIPRegex.Match(newValue ?? string.Empty);
            // Until the template is applied the boxes do not exist, so the split waits for the
            // call at the end of OnApplyTemplate.
            if (m.Success && _text1 != null) {
                _text1.Text = m.Groups["First"].Value;
                _text2.Text = m.Groups["Second"].Value;
                _text3.Text = m.Groups["Third"].Value;
                _text4.Text = m.Groups["Fourth"].Value;
            }
            else if(newValue != null && string.IsNullOrEmpty(newValue) && _text1 != null) {
                _text1.Text = string.Empty;
                _text2.Text = string.Empty;
                _text3.Text = string.Empty;
                _text4.Text = string.Empty;
            }
        }
        
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool IsValidAddress
        {
            get { return (bool)GetValue(IsValidAddressProperty); }
            set { SetValue(IsValidAddressProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _text1 = GetTemplateChild("PART_TextBox1") as TextBox;
            _text2 = GetTemplateChild("PART_TextBox2") as TextBox;
            _text3 = GetTemplateChild("PART_TextBox3") as TextBox;
            _text4 = GetTemplateChild("PART_TextBox4") as TextBox;

            if (_text1 != null)
                SetEvents(_text1);
            if (_text2 != null)
                SetEvents(_text2);
            if (_text3 != null)
                SetEvents(_text3);
            if (_text4 != null)
                SetEvents(_text4);

            OnTextChanged(string.Empty, Text);
        }

        private void SetEvents(TextBox textBox)
        {
            textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
            textBox.PreviewTextInput += TextBox_PreviewTextInput;
            textBox.TextChanged += TextBox_TextChanged;
            textBox.LostKeyboardFocus += TextBox_LostKeyboardFocus;
        }

        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var focusedElement = Keyboard.FocusedElement;
            // Moving between the four boxes does not count as leaving the control, so nothing is
            // committed then.
            if (_text1 == focusedElement ||
                _text2 == focusedElement ||
                _text3 == focusedElement ||
                _text4 == focusedElement)
            {
                return;
            }

            string text = _text1.Text + "." + _text2.Text + "." + _text3.Text + "." + _text4.Text;
            if (text == "...")
                text = "";

            // Invalid or partly filled text is not written, so the bound value keeps its last
            // valid address.
            if (_validIPRegex.IsMatch(text))
                Text = text;
        }

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var textBox = (TextBox)sender;

            if (e.Key == Key.Right && textBox.SelectionStart == textBox.Text.Length)
            {
                // Pressing Right with the caret at the end goes to the next box, with the caret at
                // its start.
                e.Handled = MoveNext(textBox, false);
            }
            else if (e.Key == Key.Space)
            {
                textBox.SelectedText = string.Empty;
                e.Handled = MoveNext(textBox, true);
            }
            else if ((e.Key == Key.Decimal || e.Key == Key.OemComma || e.Key == Key.OemPeriod) && textBox.Text.Length > 0 && textBox.SelectionLength == 0)
            {
                // A dot, comma or keypad decimal moves on only when the box has text and nothing
                // is selected. Otherwise its character reaches the octet filter and is rejected
                // there.
                e.Handled = MoveNext(textBox, true);
            }
            else if (e.Key == Key.Left && textBox.SelectionStart == 0)
            {
                // Pressing Left with the caret at the start goes to the previous box, with the
                // caret at its end.
                var prevTextBox = GetPreviousTextBox(textBox);
                if (prevTextBox != null)
                {
                    prevTextBox.SelectionLength = 0;
                    prevTextBox.SelectionStart = prevTextBox.Text.Length;
                    prevTextBox.Focus();
                    e.Handled = true;
                }
            }
            else if ((e.Key == Key.Return ||
                      e.Key == Key.Return))
            {
                // Enter commits in the same way as leaving the control.
                string textBoxText = _text1.Text + "." + _text2.Text + "." + _text3.Text + "." + _text4.Text;
                if (textBoxText == "...")
                    textBoxText = "";
                if (_validIPRegex.IsMatch(textBoxText))
                    Text = textBoxText;
            }
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var textBox = (TextBox)sender;

            // Builds the text as it would be once the input replaces the selection. For example,
            // "25" plus "6" gives "256", which is rejected, while "255" passes.
            string text = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength);
            text = text.Insert(textBox.SelectionStart, e.Text);
            if (!_ipRegex.IsMatch(text))
                e.Handled = true;
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = (TextBox)sender;

            string text = _text1.Text + "." + _text2.Text + "." + _text3.Text + "." + _text4.Text;
            if (text == "...")
                text = "";

            // Recomputed on every edit, including the ones made by OnTextChanged, so it also
            // reflects partly typed addresses.
            IsValidAddress = _validIPRegex.IsMatch(text);

            // Moves on after three digits, or after two when the first is 3 or more (e.g. "30"),
            // since any third digit would then exceed 255. The focus test stops boxes filled from
            // Text from jumping.
            if (textBox.IsKeyboardFocused && (textBox.Text.Length >= 3
             || textBox.Text.Length == 2 && textBox.Text[0] >= '3'))
                MoveNext(textBox, true);
        }

        /// <summary>
        /// Returns true whenever the box is one of the four parts, because the order wraps around.
        /// Callers use the result to mark the key handled.
        /// </summary>
        private bool MoveNext(TextBox textBox, bool selectAll)
        {
            var next = GetNextTextBox(textBox);
            if (next != null)
            {
                if (selectAll)
                    next.SelectAll();
                else
                {
                    next.SelectionLength = 0;
                    next.SelectionStart = 0;
                }
                next.Focus();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cycles forward from box 1 to 4 and back to 1. A box that is not a part gives null.
        /// </summary>
        private TextBox GetNextTextBox(TextBox textBox)
        {
            if (textBox == _text1)
                return _text2;
            if (textBox == _text2)
                return _text3;
            if (textBox == _text3)
                return _text4;
            if (textBox == _text4)
                return _text1;
            return null;
        }

        private TextBox GetPreviousTextBox(TextBox textBox)
        {
            if (textBox == _text1)
                return _text4;
            if (textBox == _text2)
                return _text1;
            if (textBox == _text3)
                return _text2;
            if (textBox == _text4)
                return _text3;
            return null;
        }
    }
}
