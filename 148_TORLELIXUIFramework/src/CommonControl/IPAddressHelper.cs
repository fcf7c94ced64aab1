using System.Windows.Controls;
using System.Windows.Input;

namespace TORLELIX.UIFramework.CommonControl
{
    /// <summary>
    ///  the operation key's direction.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Forward must stay 0, because Focus compares the direction with 0 to place the caret at
        /// the start.
        /// </summary>
        Forward = 0, // the key for cursor moving forward
        Reverse, // the key for cursor moving backward
    }

    /// <summary>
    ///  Mode indicator for the content selection of textbox.
    /// </summary>
    public enum SelectionMode : byte
    {
        UnSelected = 0, // denotes no content selections.
        Selected, // denotes selecting all content.     
    }

    /// <summary>
    /// IP address helper class
    /// </summary>
    public static class IPAddressHelper
    {
        /// <summary>Focuse the textbox control</summary>
        /// <param name="textbox">The textbox control.</param>
        /// <param name="dir">Cursor position in the textbox text</param>
        /// <param name="select">selected mode</param>
        public static void Focus(TextBox textbox, Direction dir, SelectionMode select)
        {
            // The caret and selection are set after Focus so that focusing does not reset them.
            textbox.Focus();

            // if it needs to select all text in textbox
            if (select == SelectionMode.Selected)
            {
                textbox.SelectionStart = 0;
                textbox.SelectionLength = textbox.Text.Length;
            }
            else

                // forward key
            {
                // Moving forward places the caret at the start of the field, and moving back
                // places it at the end.
                textbox.SelectionStart = 0 == dir ? 0 : textbox.Text.Length;
            }
        }

        /// <summary>Treat forward key event for the textbox.</summary>
        /// <param name="currentTextBox">The current text box.</param>
        /// <param name="nextTextBox">The next text box.</param>
        public static bool ForwardOperation(TextBox currentTextBox, TextBox nextTextBox)
        {
            // Ctrl with an arrow key jumps a whole field and selects its text, even at the last
            // field, where the key is just consumed.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (nextTextBox != null)
                {
                    Focus(nextTextBox, Direction.Forward, SelectionMode.Selected);
                }

                return true;
            }

            // If the caret is not at the end, or text is selected, the key is left to the box so
            // it moves within the text.
            if (currentTextBox.SelectionLength != 0//   //  textbox has some selection ongoing
                || currentTextBox.SelectionStart != currentTextBox.Text.Length)
            {
                return false;
            }

            if (nextTextBox != null)
            {
                Focus(nextTextBox, Direction.Forward, SelectionMode.UnSelected);
            }


            // This returns true even when there is no next field, so the key is consumed at the
            // last field.
            return true;
        }

        /// <summary>Treat Reverse key event for the textbox.</summary>
        /// <param name="currentTextBox">The current text box.</param>
        /// <param name="preTextBox">The previous text box.</param>
        public static bool ReverseOperation(TextBox currentTextBox, TextBox preTextBox)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (preTextBox != null)
                {
                    Focus(preTextBox, Direction.Reverse, SelectionMode.Selected);
                }

                return true;
            }

            // Moving back leaves the field only when the caret is at position 0 with no selection.
            if (currentTextBox.SelectionLength != 0//   //  textbox has some selection ongoing
                || currentTextBox.SelectionStart != 0)
            {
                return false;
            }

            if (preTextBox != null)
            {
                Focus(preTextBox, Direction.Reverse, SelectionMode.UnSelected);
            }

            return true;
        }

        /// <summary>Treat Back key event for the textbox.</summary>
        /// <param name="currentTextBox">The current text box.</param>
        public static bool BackspaceOperation(TextBox currentTextBox)
        {
            //  The textbox is not empty
            if (currentTextBox.Text.Length != 0)
            {
                //  textbox has some selection ongoing
                if (currentTextBox.SelectionStart != 0 || currentTextBox.SelectionLength != 0)
                {
                    // Deleting inside the text or over a selection is left to the box's own
                    // backspace handling.
                    return false;
                }
            }

            // Nothing lies before the caret at position 0, so no character is removed; the key is
            // consumed and the caret goes to the end. For an empty box the result is 0.
            currentTextBox.SelectionStart = currentTextBox.Text.Length;
            return true;
        }

        /// <summary>
        /// Determines whether [is enter key] [the specified e].
        /// </summary>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        /// <returns>A boolean value</returns>
        public static bool IsEnterKey(KeyEventArgs e)
        {
            // Both comparisons test Key.Return, so the check is the same as Return alone.
            return e.Key == Key.Return || e.Key == Key.Return;
        }
        /// <summary>Determines whether [is reverse key] [the specified e].
        /// </summary>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        /// <returns>A boolean value</returns>
        public static bool IsReverseKey(KeyEventArgs e)
        {
            return e.Key == Key.Left || e.Key == Key.Up;
        }

        /// <summary>Determines whether [is cede focus key] [the specified e].
        /// </summary>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        /// <param name="textbox">The textbox control.</param>
        /// <returns>A boolean</returns>
        public static bool IsCedeFocusKey(KeyEventArgs e, TextBox textbox)
        {
            //  only following key values can be taken into account.
            if (e.Key != Key.OemPeriod
                && e.Key != Key.Decimal && e.Key != Key.Decimal
                && e.Key != Key.Space)
            {
                return false;
            }

            //  if the textbox is empty or has some selection ongoing, or is the cursor in the first,  
            //  the keypress now can't be regarded as focus cede event.
            if (textbox.Text.Length == 0 || textbox.SelectionLength != 0 || textbox.SelectionStart == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether [is edit key] [the specified e].
        /// </summary>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        /// <returns>A boolean value </returns>
        public static bool IsEditKey(KeyEventArgs e)
        {
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                return true;
            }
            //  backspace key and delete key are always considered as edit keys.

            if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control)
            {
                return false;
            }

            //  if control key is pressed, r the keypress event can be considered as a editing request only if
            //  its key value is shown below.
            return e.Key == Key.C || e.Key == Key.V || e.Key == Key.X;
        }

        /// <summary>Determines whether [is numeric key] [the specified e].
        /// </summary>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        /// <returns>A boolean value </returns>
        public static bool IsNumericKey(KeyEventArgs e)
        {
            //  The values of Key.NumPad0~Key.NumPad9 are 74 to 83.
            if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)
            {
                return true;
            }

            //  if the key is not the Key.NumPad0~Key.NumPad9, it must not be pressed shift key.
            if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
            {
                return false;
            }

            //  filter out the invalid key values.
            return e.Key >= Key.D0 && e.Key <= Key.D9;
        }

        /// <summary>Determines whether [is backspace key] [the specified e].
        /// </summary>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        /// <returns>A boolean value </returns>
        public static bool IsBackspaceKey(KeyEventArgs e)
        {
            return e.Key == Key.Back;
        }

        /// <summary>Determines whether [is forward key] [the specified e].
        /// </summary>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        /// <returns>A boolean value </returns>
        public static bool IsForwardKey(KeyEventArgs e)
        {
            return e.Key == Key.Right || e.Key == Key.Down;
        }
    }
}
