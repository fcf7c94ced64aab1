/*
 * Adds a Mask attached property to TextBox controls that filters and reformats typed and pasted
 * text so it stays a valid integer, float, byte, ushort, uint or safety relay name. Setting a mask
 * other than Any subscribes static handlers to the box, and key, focus and text-change handlers
 * toggle one static flag that gates PreviewTextInput. Each typed symbol is screened by
 * IsSymbolValid, then the resulting text is built and, for numeric masks, checked with
 * ValidateValue. Leading zeros are stripped and the text is written back with the caret moved.
 * Pastes are validated the same way, and the built-in paste is always cancelled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using TORLELIX.DeviceDetailsViewModel;
using TORLELIX.Utility;

namespace TORLELIX.DeviceDetailsView.Helpers
{
    /// <summary>
    /// Helper class for adding Different masks to TextBox.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Pattern does not allow changes as instructed by Jordan K.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Pattern does not allow changes as instructed by Jordan K.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Pattern does not allow changes as instructed by Jordan K.")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "GSR", Justification = "Pattern does not allow changes as instructed by Jordan K.")]
    [SuppressMessage("Microsoft.Naming", "CA1712:DoNotPrefixEnumValuesWithTypeName", Justification = "Pattern does not allow changes as instructed by Jordan K.")]
    public class GSRMaskTextBox
    {
        #region Variables and Constants
        /// <summary>
        /// The property is registered with only a change callback, so every mask change goes
        /// through MaskChangedCallback, which rewires the handlers and revalidates the text.
        /// </summary>
        public static readonly DependencyProperty MaskProperty = DependencyProperty.RegisterAttached("Mask", typeof(MaskType), typeof(GSRMaskTextBox), new FrameworkPropertyMetadata(MaskChangedCallback));
        /// <summary>
        /// A single static flag shared by every masked TextBox; TextChanged clears it and key-down,
        /// key-up or focus sets it again, so only one composed input per key press is handled.
        /// </summary>
        private static bool IsPreviewTextInputRequired = true;
        /// <summary>
        /// Upper bound on safety relay name length, enforced both when typing and when pasting.
        /// </summary>
        public const int SafetyRelayNameMaxCharsLength = 32;
        #endregion

        #region Mask Properties
        /// <summary>
        /// Get Mask
        /// </summary>
        /// <param name="obj">object</param>
        /// <returns>value</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Pattern does not allow changes as instructed by Jordan K.")]
        public static MaskType GetMask(DependencyObject obj)
        {
            return (MaskType)obj.GetValue(MaskProperty);
        }

        /// <summary>
        /// SetMask
        /// </summary>
        /// <param name="obj">objetc</param>
        /// <param name="value">value</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public static void SetMask(DependencyObject obj, MaskType value)
        {
            obj.SetValue(MaskProperty, value);
        }
        #endregion

        /// <summary>
        /// Mask changed call back function
        /// </summary>
        /// <param name="d">dependency object</param>
        /// <param name="e">Event args</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Pattern does not allow changes as instructed by Jordan K.")]
        private static void MaskChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Handlers attached for the previous mask are removed before any new ones are attached.
            if (d is TextBox)
            {
                (d as TextBox).PreviewTextInput -= new TextCompositionEventHandler(TextBox_PreviewTextInput);
                (d as TextBox).PreviewKeyDown -= new KeyEventHandler(TextBox_PreviewKeyDown);
                (d as TextBox).PreviewKeyUp -= new KeyEventHandler(TextBox_PreviewKeyUp);
                (d as TextBox).TextChanged -= new TextChangedEventHandler(TextBox_TextChanged);
                (d as TextBox).GotFocus -= new RoutedEventHandler(TextBox_GotFocus);
                (d as TextBox).LostKeyboardFocus -= new KeyboardFocusChangedEventHandler(TextBox_LostKeyboardFocus);
                DataObject.RemovePastingHandler(d, TextBoxPastingEventHandler);
            }

            TextBox TB = (d as TextBox);
            // A non-TextBox target keeps the value but gets no handlers and no validation.
            if (null == TB)
            {
                return;
            }

            // With Any the handlers stay detached, so the box takes input unfiltered.
            if ((MaskType)e.NewValue != MaskType.Any)
            {
                TB.PreviewTextInput += new TextCompositionEventHandler(TextBox_PreviewTextInput);
                TB.PreviewKeyDown += new KeyEventHandler(TextBox_PreviewKeyDown);
                TB.PreviewKeyUp += new KeyEventHandler(TextBox_PreviewKeyUp);
                TB.TextChanged += new TextChangedEventHandler(TextBox_TextChanged);
                TB.GotFocus += new RoutedEventHandler(TextBox_GotFocus);
                TB.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(TextBox_LostKeyboardFocus);
                DataObject.AddPastingHandler(TB, TextBoxPastingEventHandler);
            }

            // Existing text is reformatted at once. For example, switching to Integer turns ' 007
            // ' into '7', and text that fails to parse becomes empty.
            ValidateTextBox(TB);
        }

        /// <summary>
        /// Validates the value of the textbox based on mask property
        /// </summary>
        /// <param name="thisTextbox">this textbox value</param>
        private static void ValidateTextBox(TextBox thisTextbox)
        {
            if (GetMask(thisTextbox) != MaskType.Any)
            {
                thisTextbox.Text = ValidateValue(GetMask(thisTextbox), thisTextbox.Text);
            }
        }

        /// <summary>
        /// Occurs when the keyboard is no longer focused on this textbox
        /// </summary>
        /// <param name="sender">Object reference</param>
        /// <param name="e">Event args</param>
        private static void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
			TextBox textBox = sender as TextBox;
            // Pushes the bound Text value to its source when focus leaves the box; a box with no
            // binding is left alone.
            BindingExpression bindingExpr = BindingOperations.GetBindingExpression(textBox, TextBox.TextProperty);
            if (null != bindingExpr)
            {
                bindingExpr.UpdateSource();
            }
        }

        /// <summary>
        /// Cipy paste event handler
        /// </summary>
        /// <param name="sender">Text box</param>
        /// <param name="e">Event args</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static void TextBoxPastingEventHandler(object sender, DataObjectPastingEventArgs e)
        {
			TextBox textBox = sender as TextBox;
            // Only string clipboard data is read; any other format gives null, which the
            // concatenation below treats as empty text.
            string ClipboardData = e.DataObject.GetData(typeof(string)) as string;
            int currentCaretPosition = textBox.CaretIndex;
            string newValue = textBox.Text;
            // A selection is removed first, and the paste goes where the selection started, just
            // as typed input does.
            if (textBox.SelectionLength > 0)
            {
                newValue = newValue.Substring(0, textBox.SelectionStart) + newValue.Substring(textBox.SelectionStart + textBox.SelectionLength);
                currentCaretPosition = textBox.SelectionStart;
            }

            // For example, text '12' with the caret at 2 and clipboard '34' gives '1234'.
            string resultingString = newValue.Substring(0, currentCaretPosition) + ClipboardData + newValue.Substring(currentCaretPosition, newValue.Length - currentCaretPosition);
            // Numeric masks reparse and reformat the whole result. A result that fails parsing
            // comes back empty, so the paste is dropped and the text is unchanged.
            resultingString = ValidateValue(GetMask(textBox), resultingString);

            if (!string.IsNullOrEmpty(resultingString))
            {
                //To restrict more than 32 characters
                if (GetMask(textBox) == MaskType.SafytyRelayName
                     && (resultingString.Length > SafetyRelayNameMaxCharsLength || resultingString.Length < 1 || !ValidationUtils.IsSafetyRelayNameValid(resultingString)))
                {
                    // Reached for a relay name over SafetyRelayNameMaxCharsLength characters, an
                    // empty one, or one rejected by ValidationUtils; the text is left as it was.
                    e.CancelCommand();
                    e.Handled = true;
                    return;
                }
                textBox.Text = resultingString;
                // A Single result containing 'E' has been reformatted, so its length need not
                // match the input and the caret goes to the end. Otherwise the caret lands right
                // after the pasted characters, at 4 in the '1234' example.
                if (GetMask(textBox) == MaskType.Single && textBox.Text.Contains("E"))
                {
                    textBox.CaretIndex = textBox.Text.Length;
                }
                else
                {
                    textBox.CaretIndex = currentCaretPosition + (ClipboardData ?? string.Empty).Length;
                }
            }
            // The built-in paste is always cancelled because any accepted text was already written
            // above; without this it would be inserted a second time.
            e.CancelCommand();
            e.Handled = true;
        }

        /// <summary>
        /// Preview key down
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">Key arguments</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Pattern does not allow changes as instructed by Jordan K.")]
        private static void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
			TextBox textBox = sender as TextBox;

            // Each key press re-arms the shared flag so the next PreviewTextInput is processed.
            IsPreviewTextInputRequired = true;
            e.Handled = false;
            MaskType currentMask = GetMask(textBox);
            switch (currentMask)
            {
                case MaskType.Integer:
                case MaskType.Single:
                case MaskType.SafytyRelayName:
                case MaskType.Byte:
                case MaskType.UShort:
                case MaskType.UInt:
                    // For the numeric and relay-name masks the Space key is marked handled here,
                    // so the box does not act on it.
                    if (e.Key == Key.Space)
                    {
                        e.Handled = true;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Preview key up
        /// </summary>
        /// <param name="sender">Object reference</param>
        /// <param name="e">Key event args</param>
        private static void TextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Releasing a key re-arms the flag as well.
            IsPreviewTextInputRequired = true;
        }

        /// <summary>
        /// Text changed
        /// </summary>
        /// <param name="sender">Object reference</param>
        /// <param name="e">Text change event args</param>
        private static void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Setting the text inside PreviewTextInput raises this event, which suppresses further
            // text input until the next key-down, key-up or focus.
            IsPreviewTextInputRequired = false;
			ViewModelBase.NotifyControlTextChange<TextBox>(sender, TextBox.TextProperty);
        }

        /// <summary>
        /// Occurs when this textbox recived text input afetr error validation
        /// </summary>
        /// <param name="sender">Object reference</param>
        /// <param name="e">TextComposition Arguments</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Pattern does not allow changes as instructed by Jordan K.")]
        private static void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Input arriving while the flag is cleared is handled without changing the text.
            if (!IsPreviewTextInputRequired)
            {
                e.Handled = true;
                return;
            }
			TextBox textBox = sender as TextBox;
            // IsSymbolValid screens only the typed symbol; the resulting text is checked further
            // below.
            bool isVlidToContinue = IsSymbolValid(GetMask(textBox), e.Text);
            MaskType currentMask = GetMask(textBox);
            e.Handled = !isVlidToContinue;
            if (isVlidToContinue)
            {
                int currentCaretPosition = textBox.CaretIndex;
                string newText = textBox.Text;
                bool isValidToMove = false;
                int SelectionLength = 0;

                // The selection is deleted first and input goes where it started. For example,
                // '1234' with '23' selected and '9' typed gives '194', caret 2.
                if (textBox.SelectionLength > 0)
                {
                    newText = newText.Substring(0, textBox.SelectionStart) + newText.Substring(textBox.SelectionStart + textBox.SelectionLength);
                    currentCaretPosition = textBox.SelectionStart;
                }

                if (e.Text == NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
                {
                    int decimalpointindex = newText.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
                    // A second separator is refused.
                    if (decimalpointindex > 0)
                    {
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        // A separator typed at the start gets a leading zero, and one typed after
                        // a lone leading minus gets a zero between them. For example, '-5' with
                        // the caret at 1 becomes '-05', caret 2, and then '-0.5' after insertion.
                        if (currentCaretPosition == 0)
                        {
                            newText = 0 + newText;
                            currentCaretPosition++;
                        }
                        else if (currentCaretPosition == 1 && String.Concat(string.Empty, newText[0]) == NumberFormatInfo.CurrentInfo.NegativeSign)
                        {
                            newText = NumberFormatInfo.CurrentInfo.NegativeSign + 0 + newText.Substring(1);
                            currentCaretPosition++;
                        }

                        // At the end of the text the separator comes with a trailing zero, which
                        // is selected. For example, '12' becomes '12.0' with the '0' selected, so
                        // the next digit replaces it; isValidToMove skips the normal insertion.
                        if (currentCaretPosition == newText.Length)
                        {
                            SelectionLength = 1;
                            isValidToMove = true;
                            newText = newText + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                            currentCaretPosition++;
                        }
                    }
                }

                else if (e.Text == NumberFormatInfo.CurrentInfo.NegativeSign && currentMask != MaskType.SafytyRelayName)
                {
                    // The minus sign toggles rather than inserts, wherever the caret is: '-5'
                    // becomes '5' and '5' becomes '-5'.
                    isValidToMove = true;
                    if (textBox.Text.Contains(NumberFormatInfo.CurrentInfo.NegativeSign))
                    {
                        newText = newText.Replace(NumberFormatInfo.CurrentInfo.NegativeSign, string.Empty);
                        if (currentCaretPosition != 0)
                            currentCaretPosition--;
                    }
                    else
                    {
                        newText = NumberFormatInfo.CurrentInfo.NegativeSign + textBox.Text;
                        currentCaretPosition++;
                    }
                }
                else if (currentMask == MaskType.Single || currentMask == MaskType.Integer || currentMask == MaskType.Byte || currentMask == MaskType.UShort || currentMask == MaskType.UInt)
                {
                    // Numeric masks check the text as it would be after insertion. For example,
                    // Byte '25' with '6' typed gives '256', which fails to parse and is refused.
                    string sample = newText.Substring(0, currentCaretPosition) + e.Text + newText.Substring(currentCaretPosition, newText.Length - currentCaretPosition);
                    if (string.IsNullOrEmpty(ValidateValue(currentMask, sample)))
                    {
                        e.Handled = true;
                        return;
                    }
                }
                else if (currentMask == MaskType.SafytyRelayName && newText.Length >= SafetyRelayNameMaxCharsLength)
                {
                    // A relay name already at the limit of SafetyRelayNameMaxCharsLength
                    // characters takes no more typed characters.
                    e.Handled = true;
                    return;
                }

                if (!isValidToMove)
                {
                    // Inserts the symbol at the caret; for example, '0' with the caret at 1 and
                    // '5' typed gives '05', caret 2.
                    newText = newText.Substring(0, currentCaretPosition) + e.Text + (currentCaretPosition < newText.Length ? newText.Substring(currentCaretPosition) : string.Empty);
                    currentCaretPosition++;
                }
                
                // Leading zeros are stripped unless the separator follows them. For example, '05'
                // becomes '5' with the caret moved back to 1, while '0.5' is kept.
                while (newText.Length > 1 && newText[0] == '0')
                {
                    if (String.Concat(string.Empty, newText[1]) != NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
                    {
                        newText = newText.Substring(1);
                        if (currentCaretPosition > 0)
                            currentCaretPosition--;
                    }
                    else
                        break;
                }
                // The same applies after a minus sign: '-07' becomes '-7', caret 3 to 2, while
                // '-0.5' is kept.
                while (newText.Length > 2 && String.Concat(string.Empty, newText[0]) == NumberFormatInfo.CurrentInfo.NegativeSign && newText[1] == '0' && String.Concat(string.Empty, newText[2]) != NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)
                {//Added this condition only for double
                    newText = NumberFormatInfo.CurrentInfo.NegativeSign + newText.Substring(2);
                    if (currentCaretPosition > 1)
                        currentCaretPosition--;
                }

                // Keeps the caret inside the text after any shortening.
                if (currentCaretPosition > newText.Length)
                {
                    currentCaretPosition = newText.Length;
                }

                // The text is written directly and the event is marked handled, so the box does
                // not insert the symbol a second time.
                textBox.Text = newText;
                textBox.CaretIndex = currentCaretPosition;
                textBox.SelectionStart = currentCaretPosition;
                textBox.SelectionLength = SelectionLength;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Occurs when this textbox gets keyboard focus
        /// </summary>
        /// <param name="sender">Object refrence</param>
        /// <param name="e">Event Args</param>
        private static void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Gaining focus re-arms the shared flag, as key events do.
            IsPreviewTextInputRequired = true;
        }

        /// <summary>
        /// To validate the current value of the Textbox based on mask
        /// </summary>
        /// <param name="mask">Type of the mask</param>
        /// <param name="value">Textboc value</param>
        /// <returns>validated value</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", MessageId = "TORLELIX.DeviceDetailsView.Helpers.GSRMaskTextBox.ValidateValue(TORLELIX.DeviceDetailsView.Helpers.MaskType,System.String)", Justification = "Pattern does not allow changes as instructed by Jordan K.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static string ValidateValue(MaskType mask, string value)
        {
            // Null or empty input gives empty text for every mask.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // Surrounding whitespace is dropped before parsing, and it is also dropped from the
            // text returned for masks without a numeric case.
            value = value.Trim();

            switch (mask)
            {
                // Each numeric case returns the parsed value's own string form, so '007' comes
                // back as '7'. A parse failure or out-of-range value falls through to empty text.
                case MaskType.Integer:
                    int currentInterger = 0;
                    if (int.TryParse(value, out currentInterger))
                    {
                        return currentInterger.ToString();
                    }
                    break;
                case MaskType.Single:
                    float currentSingle = 0;
                    if (float.TryParse(value, out currentSingle))
                    {
                        NumericValueConverter converter = new NumericValueConverter();
                        // The float parse only decides whether the value is accepted; the returned
                        // text comes from NumericValueConverter.ConvertBack applied to the trimmed
                        // input.
                        return converter.ConvertBack(value, typeof(float), null, CultureInfo.CurrentCulture).ToString();
                    }
                    break;
                case MaskType.Byte:
                    Byte currentByte = 0;
                    if (Byte.TryParse(value, out currentByte))
                    {
                        return currentByte.ToString();
                    }
                    break;
                case MaskType.UShort:
                    ushort currentUShort = 0;
                    if (ushort.TryParse(value, out currentUShort))
                    {
                        return currentUShort.ToString();
                    }
                    break;
                case MaskType.UInt:
                    uint currentUInt = 0;
                    if (uint.TryParse(value, out currentUInt))
                    {
                        return currentUInt.ToString();
                    }
                    break;
                default:
                    // Any other mask, including relay names, passes through trimmed and unparsed.
                    return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// To Check whether the character is a valid symbol as per the maks
        /// </summary>
        /// <param name="mask">mask type</param>
        /// <param name="str">character</param>
        /// <returns>Valid Character?</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Pattern does not allow changes as instructed by Jordan K.")]
        private static bool IsSymbolValid(MaskType mask, string str)
        {
            switch (mask)
            {
                // Any allows every symbol. Integer also allows the minus sign, Single allows the
                // separator and the minus sign, and relay names defer to ValidationUtils.
                case MaskType.Any:
                    return true;
                case MaskType.Integer:
                    if (str == NumberFormatInfo.CurrentInfo.NegativeSign)
                    {
                        return true;
                    }
                    break;
                case MaskType.Single:
                    if (str == NumberFormatInfo.CurrentInfo.NumberDecimalSeparator || str == NumberFormatInfo.CurrentInfo.NegativeSign)
                    {
                        return true;
                    }
                    break;
                case MaskType.SafytyRelayName:
                    if (ValidationUtils.IsSafetyRelayNameValid(str))
                    {
                        return true;
                    }
                    break;
                default:
                    break;
            }

            // Numeric masks accept only text made wholly of digits; an empty string passes because
            // the loop never runs.
            if (mask.Equals(MaskType.Integer) || mask.Equals(MaskType.Single) || mask.Equals(MaskType.Byte) || mask.Equals(MaskType.UShort) || mask.Equals(MaskType.UInt))
            {
                foreach (char currentChar in str)
                {
                    if (!char.IsDigit(currentChar))
                    {
                        return false;
                    }
                }
                return true;
            }
            // Any other case is refused, including a relay-name symbol that ValidationUtils
            // rejects.
            return false;
        }
    }
}
