/*
 * Provides a Mask attached property that limits what a WPF TextBox accepts to text that parses as
 * a chosen numeric type, or to an IEC 61131 style name. Setting the mask attaches static event
 * handlers. PreviewTextInput and the paste handler build the text an edit would produce and check
 * or normalize it through ValidateValue. They then write Text, caret and selection themselves and
 * cancel the default edit. One static flag, shared by all masked boxes, is cleared on TextChanged
 * and set again by key and focus events to gate PreviewTextInput. The decimal separator and minus
 * sign follow the current culture, and losing keyboard focus pushes Text to its binding.
 */
namespace ModuleProfileToolBase
{
    public class CCWMaskTextBox
    {
        /// <summary>
        /// Maximum length of an IEC61131Name value. Typing stops being accepted once the text
        /// reaches 40 characters, and a paste whose result is over 40 is refused.
        /// </summary>
        public const int IEAC61131MaxCharsLength = 40;

        /// <summary>
        /// Attached property read and written through GetMask and SetMask. Each change runs
        /// MaskChangedCallback, which rewires the TextBox handlers and re-validates its current
        /// text.
        /// </summary>
        public static readonly System.Windows.DependencyProperty MaskProperty =
            System.Windows.DependencyProperty.RegisterAttached("Mask", typeof(MaskType), typeof(CCWMaskTextBox), new System.Windows.FrameworkPropertyMetadata(MaskChangedCallback));
        /// <summary>
        /// Shared by every masked TextBox: cleared by TextChanged and set again by PreviewKeyDown,
        /// PreviewKeyUp or GotFocus, so input arriving after a text change without a new key press
        /// is swallowed.
        /// </summary>
        static private bool IsPreviewTextInputRequired = true;

        public static MaskType GetMask(System.Windows.DependencyObject obj)
        {
            return (MaskType)obj.GetValue(MaskProperty);
        }

        public static void SetMask(System.Windows.DependencyObject obj, MaskType value)
        {
            obj.SetValue(MaskProperty, value);
        }


        /// <summary>
        /// Handlers attached for the previous mask are removed from the TextBox before any new
        /// ones are attached.
        /// </summary>
        static void MaskChangedCallback(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Removing with -= does nothing when no handler was attached, so this also runs on the
            // first assignment. Without it, each mask change would attach another copy of every
            // handler.
            if (d is System.Windows.Controls.TextBox)
            {
                ((System.Windows.Controls.TextBox)d).PreviewTextInput -= TextBox_PreviewTextInput;
                ((System.Windows.Controls.TextBox)d).PreviewKeyDown -= TextBox_PreviewKeyDown;
                ((System.Windows.Controls.TextBox)d).PreviewKeyUp -= TextBox_PreviewKeyUp;
                ((System.Windows.Controls.TextBox)d).TextChanged -= TextBox_TextChanged;
                ((System.Windows.Controls.TextBox)d).GotFocus -= TextBox_GotFocus;
                ((System.Windows.Controls.TextBox)d).LostKeyboardFocus -= TextBox_LostKeyboardFocus;

                System.Windows.DataObject.RemovePastingHandler(d, TextBoxPastingEventHandler);
            }

            // A target that is not a TextBox keeps the property value but gets no behavior.
            System.Windows.Controls.TextBox _this = d as System.Windows.Controls.TextBox;
            if (_this == null)
            {
                return;
            }

            // With Any the handlers stay detached, so the box accepts free text again.
            if ((MaskType)e.NewValue != MaskType.Any)
            {
                _this.PreviewTextInput += TextBox_PreviewTextInput;
                _this.PreviewKeyDown += TextBox_PreviewKeyDown;
                _this.PreviewKeyUp += TextBox_PreviewKeyUp;
                _this.TextChanged += TextBox_TextChanged;
                _this.GotFocus += TextBox_GotFocus;
                _this.LostKeyboardFocus += TextBox_LostKeyboardFocus;
                System.Windows.DataObject.AddPastingHandler((System.Windows.DependencyObject)_this, TextBoxPastingEventHandler);
            }

            // Existing text is normalized at once; for example, switching to Byte turns " 042"
            // into "42" and "300" into an empty string.
            ValidateTextBox(_this);
        }

        static private void ValidateTextBox(System.Windows.Controls.TextBox _this)
        {
            // Any is skipped, so free text is never trimmed or cleared.
            if (GetMask(_this) != MaskType.Any)
            {
                _this.Text = ValidateValue(GetMask(_this), _this.Text);
            }
        }

        static void TextBox_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // Pushes Text to the binding source when focus leaves, so the value is committed even
            // when the binding's trigger would otherwise wait. A box with no binding gets null
            // here and is skipped.
            var bindingEpr = System.Windows.Data.BindingOperations.GetBindingExpression(sender as System.Windows.Controls.TextBox, System.Windows.Controls.TextBox.TextProperty);
            if (null != bindingEpr)
            {
                bindingEpr.UpdateSource();
            }
        }

        static void TextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Every text change clears the shared flag until the next key or focus event sets it
            // again, including the changes these handlers make themselves.
            IsPreviewTextInputRequired = false;
        }

        /// <summary>
        /// Builds the text the paste would produce, normalizes it with ValidateValue, and then
        /// either writes it itself or refuses it. The built-in paste is cancelled at the end in
        /// every case.
        /// </summary>
        static void TextBoxPastingEventHandler(object sender, System.Windows.DataObjectPastingEventArgs e)
        {
            System.Windows.Controls.TextBox _this = sender as System.Windows.Controls.TextBox;
            // Clipboard data that is not text gives null, which the concatenation below treats as
            // empty.
            string pastedString = e.DataObject.GetData(typeof(string)) as string;
            int caretIndex = _this.CaretIndex;
            string newText = _this.Text;

            // A selection is replaced by the paste: "1234" with "23" selected and "9" pasted
            // becomes "14" with the caret at 1, then "194" with the caret at 2.
            if (_this.SelectionLength > 0)
            {
                newText = newText.Substring(0, _this.SelectionStart) + newText.Substring(_this.SelectionStart + _this.SelectionLength);
                caretIndex = _this.SelectionStart;
            }

            string finalText = newText.Substring(0, caretIndex) + pastedString +
                                                newText.Substring(caretIndex, newText.Length - caretIndex);

            // Text that does not parse for the mask comes back empty, and then nothing is written.
            finalText = ValidateValue(CCWMaskTextBox.GetMask(_this), finalText);

            if (!string.IsNullOrEmpty(finalText))
            {
                if (CCWMaskTextBox.GetMask(_this) == MaskType.IEC61131Name)
                {
                    // A name is refused when the result exceeds 40 characters, or when the trimmed
                    // pasted part holds anything other than ASCII letters, digits, underscore or
                    // backspace.
                    if (finalText.Length > IEAC61131MaxCharsLength
                        || (pastedString != null && !System.Text.RegularExpressions.Regex.IsMatch(pastedString.Trim(), @"^[a-zA-Z0-9_\x08]*\z")))
                    {
                        e.CancelCommand();
                        e.Handled = true;
                        return;
                    }
                }

                _this.Text = finalText;
                // ValidateValue re-formats Single and Double text, which may come back in exponent
                // form. The pasted offset then no longer matches, so the caret goes to the end.
                if (CCWMaskTextBox.GetMask(_this) == MaskType.Single || CCWMaskTextBox.GetMask(_this) == MaskType.Double)
                {
                    if (_this.Text.Contains("E"))
                    {
                        _this.CaretIndex = _this.Text.Length;
                    }
                    else
                    {
                        _this.CaretIndex = caretIndex + (pastedString ?? string.Empty).Length;
                    }
                }
                else
                {
                    // The caret lands right after the pasted characters.
                    _this.CaretIndex = caretIndex + (pastedString ?? string.Empty).Length;
                }
            }

            // The success path is cancelled too, because the text was already assigned above and
            // the built-in paste would insert it a second time.
            e.CancelCommand();
            e.Handled = true;
        }

        static void TextBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var textBox = sender as System.Windows.Controls.TextBox;

            // A real key press re-enables PreviewTextInput after a programmatic TextChanged
            // cleared it.
            IsPreviewTextInputRequired = true;
            e.Handled = false;
            var mask = CCWMaskTextBox.GetMask(textBox);

            // Every mask that attaches handlers is listed, so for all of them Space is swallowed
            // at key-down and never reaches the text.
            if ((mask == MaskType.Integer ||
                mask == MaskType.UShort ||
                mask == MaskType.UInt ||
                mask == MaskType.IEC61131Name ||
                mask == MaskType.Byte ||
                mask == MaskType.UInt64 ||
                mask == MaskType.UInt64 ||
                mask == MaskType.Single ||
                mask == MaskType.Short ||
                mask == MaskType.Double ||
                mask == MaskType.Int64 ||
                mask == MaskType.SByte) && e.Key == System.Windows.Input.Key.Space)
            {
                e.Handled = true;
            }
        }

        static void TextBox_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Key-up sets the flag again, as key-down does.
            IsPreviewTextInputRequired = true;
        }

        /// <summary>
        /// Handles every typed character itself. It builds the resulting text, writes Text, caret
        /// and selection, and marks the event handled so the TextBox never inserts the character on
        /// its own.
        /// </summary>
        static void TextBox_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Input that arrives after a text change, with no key or focus event in between, is
            // dropped.
            if (IsPreviewTextInputRequired == false)
            {
                e.Handled = true;
                return;
            }

            var _this = sender as System.Windows.Controls.TextBox;

            //Safety Preventing Future Errors - 
            //If number Format or negative Sign differs from US on Programming Or RunTime, 
            //Should Change the Reference to Static NumberFormatInfo.NumberDecimalSeparator; and NumberFormatInfo.NegativeSignSymbol
            bool symbolValid = IsSymbolValid(CCWMaskTextBox.GetMask(_this), e.Text);
            // Characters the mask can never hold, such as letters in a number or a minus in UInt,
            // are rejected here before any text is built.
            e.Handled = !symbolValid;

            if (!symbolValid)
            {
                return;
            }

            int caretIndex = _this.CaretIndex;
            string newText = _this.Text;

            var invertCaret = false;
            var selectionLength = 0;

            //Step 1 - Remove selected text
            if (_this.SelectionLength > 0)
            {
                newText = newText.Substring(0, _this.SelectionStart) + newText.Substring(_this.SelectionStart + _this.SelectionLength);
                caretIndex = _this.SelectionStart;
            }

            //Step 2 - insert text
            if (e.Text == System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
            {
                // A second separator is refused; "1.5" plus "." changes nothing.
                if (newText.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) > 0)
                {
                    e.Handled = true;
                    return;
                }

                // A separator typed at the start gets a leading zero: "5" with the caret at 0
                // becomes "05" with the caret at 1, and the insert below turns it into "0.5".
                if (caretIndex == 0)
                {
                    newText = "0" + newText;
                    caretIndex = caretIndex + 1;
                }
                else if (caretIndex == 1)
                {
                    // After a lone leading minus, the zero goes between the sign and the digits:
                    // "-5" with the caret at 1 becomes "-05", then "-0.5".
                    if (string.Empty + newText[0] == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign)
                    {
                        newText = System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign + "0" + newText.Substring(1);
                        caretIndex = caretIndex + 1;
                    }
                }
                // A separator at the end comes with a trailing 0 that is left selected. "12"
                // becomes "12.0" with the caret at 3 and the "0" selected, so the next digit
                // overwrites it; invertCaret skips the normal insert.
                if (caretIndex == newText.Length)
                {
                    selectionLength = 1;
                    invertCaret = true;

                    newText = newText + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                    caretIndex = caretIndex + 1;
                }
            }
            else if (e.Text == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign)
            {
                // The minus sign toggles instead of being inserted, wherever the caret is. "12"
                // becomes "-12" and "-12" becomes "12", with the caret shifted by one so it stays
                // on the same digit.
                invertCaret = true;

                if (_this.Text.Contains(System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign))
                {
                    newText = newText.Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign, string.Empty);
                    if (caretIndex != 0)
                    {
                        caretIndex = caretIndex - 1;
                    }
                }
                else
                {
                    newText = System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign + _this.Text;
                    caretIndex = caretIndex + 1;
                }
            }
            else
            {
                // For numeric masks the candidate text must parse for the mask, so range limits
                // apply while typing. With Byte, "25" plus "6" gives "256", which fails and is
                // refused.
                switch (CCWMaskTextBox.GetMask(_this))
                {
                    case MaskType.Integer:
                    case MaskType.Single:
                    case MaskType.SByte:
                    case MaskType.Double:
                    case MaskType.Short:
                    case MaskType.Int64:
                    case MaskType.Byte:
                    case MaskType.UShort:
                    case MaskType.UInt:
                    case MaskType.UInt64:
                        var finalText = newText.Substring(0, caretIndex) + e.Text +
                                           newText.Substring(caretIndex, newText.Length - caretIndex);
                        if (string.IsNullOrEmpty(ValidateValue(CCWMaskTextBox.GetMask(_this), finalText)))
                        {
                            e.Handled = true;
                            return;
                        }
                        break;
                    case MaskType.IEC61131Name:
                        // Checked after any selection is removed, so replacing selected characters
                        // still works at the limit.
                        if (newText.Length >= IEAC61131MaxCharsLength)
                        {
                            e.Handled = true;
                            return;
                        }
                        break;
                }
            }

            // Ordinary characters, and a separator typed in the middle of the text, are inserted
            // at the caret here.
            if (invertCaret == false)
            {
                newText = newText.Substring(0, caretIndex) + e.Text + (caretIndex < newText.Length ? newText.Substring(caretIndex) : string.Empty);
                caretIndex = caretIndex + 1;
            }

            //Step 3 - Fix onvalid leading zeroes
            if (newText.Length > 1)
            {
                // If string is 00.xx
                if (newText[0] == '0')
                {
                    // Leading zeros are stripped unless the zero comes right before the separator.
                    // Typing "5" after "0" gives "05", which is reduced to "5" with the caret at
                    // 1.
                    if (string.Empty + newText[1] != System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
                    {
                        while (newText.Length > 1 && newText[0] == '0' && string.Empty + newText[1] != System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
                        {
                            newText = newText.Substring(1);
                            if (caretIndex > 0)
                            {
                                caretIndex--;
                            }
                        }
                    }
                }
            }

            //Step 4 - Fix onvalid leading zeroes after negative
            if (newText.Length > 2)
            {
                // If string is -00.x
                if (string.Empty + newText[0] == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign)
                {
                    if (newText[1] == '0')
                    {
                        // The same stripping applies after a minus: "-0" plus "7" gives "-07",
                        // reduced to "-7" with the caret at 2. The caret never moves in front of
                        // the sign.
                        if (string.Empty + newText[2] != System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
                        {
                            while (newText.Length > 2 && string.Empty + newText[0] == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign && newText[1] == '0' && string.Empty + newText[2] != System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
                            {
                                newText = System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign + newText.Substring(2);
                                if (caretIndex > 1)
                                {
                                    caretIndex--;
                                }
                            }
                        }
                    }
                }
            }

            // Stripping can shorten the text to less than the caret position, so the caret is
            // clamped to the length.
            if (caretIndex > newText.Length)
            {
                caretIndex = newText.Length;
            }

            // Writing Text raises TextChanged, which clears the shared flag, so any further
            // PreviewTextInput before the next key or focus event is swallowed.
            _this.Text = newText;
            _this.CaretIndex = caretIndex;
            _this.SelectionStart = caretIndex;
            // Zero, except in the trailing ".0" case, where it selects that zero.
            _this.SelectionLength = selectionLength;
            // Marking the event handled stops the TextBox from inserting the character again on
            // top of the text just set.
            e.Handled = true;
        }

        // When the textBox gets focus, PreviewTextInput will be re-enabled.
        static void TextBox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            IsPreviewTextInputRequired = true;
        }

        /// <summary>
        /// Parses the trimmed text as the mask's type and returns its canonical form, or an empty
        /// string when it does not parse or is out of range. For example, Integer " 007" gives "7"
        /// and Byte "300" gives "". Parsing uses the current culture.
        /// </summary>
        static string ValidateValue(MaskType mask, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            value = value.Trim();
            switch (mask)
            {
                case MaskType.Integer:
                    int resultInt = 0;
                    if (int.TryParse(value, out resultInt))
                    {
                        return resultInt.ToString();
                    }
                    return string.Empty;

                case MaskType.Single:
                    float resultFloat = 0;
                    // Single and Double are normalized through NumericValueConverter.ConvertBack,
                    // which rounds a Single to 7 significant digits, and the result is printed
                    // back with ToString.
                    if (float.TryParse(value, out resultFloat))
                    {
                        NumericValueConverter NumericValueConverter = new NumericValueConverter();
                        return NumericValueConverter.ConvertBack(value, typeof(float), null, System.Globalization.CultureInfo.CurrentCulture).ToString();
                    }
                    return string.Empty;

                case MaskType.Double:
                    double resultdouble = 0;
                    if (double.TryParse(value, out resultdouble))
                    {
                        NumericValueConverter NumericValueConverter = new NumericValueConverter();
                        return NumericValueConverter.ConvertBack(value, typeof(double), null, System.Globalization.CultureInfo.CurrentCulture).ToString();
                    }

                    return string.Empty;

                case MaskType.Byte:
                    byte resultByte = 0;
                    if (byte.TryParse(value, out resultByte))
                    {
                        return resultByte.ToString();
                    }
                    return string.Empty;

                case MaskType.SByte:
                    sbyte resultSbyte = 0;
                    if (sbyte.TryParse(value, out resultSbyte))
                    {
                        return resultSbyte.ToString();
                    }
                    return string.Empty;

                case MaskType.Short:
                    short resultShort = 0;
                    if (short.TryParse(value, out resultShort))
                    {
                        return resultShort.ToString();
                    }
                    return string.Empty;

                case MaskType.UShort:
                    ushort resultUShort = 0;
                    if (ushort.TryParse(value, out resultUShort))
                    {
                        return resultUShort.ToString();
                    }
                    return string.Empty;

                case MaskType.UInt:
                    uint resultUInt = 0;
                    if (uint.TryParse(value, out resultUInt))
                    {
                        return resultUInt.ToString();
                    }
                    return string.Empty;

                case MaskType.Int64:
                    long resultLong = 0;
                    if (System.Int64.TryParse(value, out resultLong))
                    {
                        return resultLong.ToString();
                    }
                    return string.Empty;
                case MaskType.UInt64:
                    ulong resultULong = 0;
                    if (System.UInt64.TryParse(value, out resultULong))
                    {
                        return resultULong.ToString();
                    }
                    return string.Empty;
                // Any and IEC61131Name are returned trimmed but otherwise unchanged.
                default:
                    return value;
            }
        }

        // Checks if the symbol is valid for a certain mask type
        static bool IsSymbolValid(MaskType mask, string str)
        {
            // Signed masks accept the minus sign, and Single and Double also accept the decimal
            // separator. Everything else falls through to the digit check below.
            switch (mask)
            {
                case MaskType.Any:
                    return true;
                case MaskType.Integer:
                case MaskType.SByte:
                case MaskType.Short:
                case MaskType.Int64:
                    if (str == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign)
                    {
                        return true;
                    }
                    break;
                case MaskType.Single:
                case MaskType.Double:
                    if (str == System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator || str == System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign)
                    {
                        return true;
                    }
                    break;

                // A name character that passes returns true. Any other character falls through
                // and, because IEC61131Name is not numeric, ends at false.
                case MaskType.IEC61131Name:
                    if (IsIEC61131Valid(str))
                    {
                        return true;
                    }
                    break;
            }

            // Numeric masks accept text made only of digits, where char.IsDigit counts any Unicode
            // decimal digit. An empty string also passes.
            if (mask.Equals(MaskType.SByte)
                || mask.Equals(MaskType.Byte)
                || mask.Equals(MaskType.Short)
                || mask.Equals(MaskType.UShort)
                || mask.Equals(MaskType.Integer)
                || mask.Equals(MaskType.UInt)
                || mask.Equals(MaskType.Int64)
                || mask.Equals(MaskType.UInt64)
                || mask.Equals(MaskType.Single)
                || mask.Equals(MaskType.Double))
            {
                foreach (char c in str)
                {
                    if (!char.IsDigit(c))
                    {
                        return false;
                    }
                }

                return true;
            }
            // Reached only by an IEC61131Name character that failed the name check.
            return false;
        }

        static bool IsIEC61131Valid(string str)
        {
            // The pattern is not anchored, so true means the text contains at least one ASCII
            // letter, digit, underscore or backspace character.
            return System.Text.RegularExpressions.Regex.IsMatch(str, @"[a-zA-Z0-9_\x08]");
        }
    }
}
