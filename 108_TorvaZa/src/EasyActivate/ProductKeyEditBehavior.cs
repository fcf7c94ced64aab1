using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace TorvaZa.EasyActivate
{
    /// <summary>
    /// Formats a product key as it is typed or pasted: uppercase, allowed characters only, at most
    /// 10 key characters, and a dash after the fifth.
    /// </summary>
    public class ProductKeyEditBehavior
        : Behavior<TextBox>
    {
        private TextBox AssociatedTextBox
        {
            get
            {
                return AssociatedObject as TextBox;
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            if (AssociatedTextBox == null)
            {
                return;
            }

            DataObject.AddPastingHandler(AssociatedTextBox, OnProductKeyPaste);
            AssociatedTextBox.PreviewTextInput += OnTextInput;
            AssociatedTextBox.PreviewKeyDown += OnPreviewKeyDown;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            if (AssociatedTextBox == null)
            {
                return;
            }

            DataObject.RemovePastingHandler(AssociatedTextBox, OnProductKeyPaste);
            AssociatedTextBox.PreviewTextInput -= OnTextInput;
            AssociatedTextBox.PreviewKeyDown -= OnPreviewKeyDown;
        }

        // This handles our clipboard logic.
        private static void OnProductKeyPaste(object sender, DataObjectPastingEventArgs e)
        {
            TextBox textBox = e.Source as TextBox;
            if (textBox == null)
            {
                return;
            }

            // If the data object has data of the specified format.
            bool isText = e.SourceDataObject.GetDataPresent(DataFormats.Text, true);
            if (!isText)
            {
                return;
            }

            // Get the pasted data.  If it's not a string, or not unicode, return.
            string clipboardValue = e.SourceDataObject.GetData(DataFormats.Text) as string;
            if (clipboardValue == null)
            {
                return;
            }

            // Handle the pasted value as though each key was typed, inserting separator characters
            // between four-character blocks.  This ensures that unallowed characters are pruned out.
            ProcessTextInput(textBox, clipboardValue);
            // Cancels the normal paste, because ProcessTextInput has already written the filtered
            // text into the box.
            e.CancelCommand();
            e.Handled = true;
        }

        private static void OnTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = e.Source as TextBox;
            if( textBox == null )
            {
                return;
            }

            ProcessTextInput(textBox, e.Text);
            // Marks input handled so the TextBox does not insert the raw characters on top of the
            // processed text.
            e.Handled = true;
        }

        /// <summary>
        /// This function processes additional text (typed keys, clipboard pasted text, etc.)
        /// including inserting dashes at the appropriate locations, truncating the length, and
        /// stripping invalid characters.
        /// </summary>
        public static void ProcessTextInput(TextBox textBox, string rawText)
        {
            // SelectionStart is tracked as an index into the text without dashes while building,
            // then shifted back past the dash at the end.
            int selectionStart = textBox.SelectionStart;
            string text = rawText.ToUpperInvariant();

            // Insert the supplied text leaving out the dash characters.
            StringBuilder existingTextBuilder = new StringBuilder(textBox.Text.ToUpperInvariant());

            // Clear out state existing if there's a selection.
            if (textBox.SelectionLength > 0)
            {
                existingTextBuilder.Remove(selectionStart, textBox.SelectionLength);
            }

            // Strip any pre-existing separator characters.
            for (int iter = 0; iter < existingTextBuilder.Length; iter++)
            {
                if ('-' == existingTextBuilder[iter])
                {
                    existingTextBuilder.Remove(iter, 1);
                    // Only dashes before the caret move it left.
                    if (selectionStart > iter)
                    {
                        selectionStart--;
                    }
                }
            }

            // Strip any dashes, and insert the rest appropriately by character.
            foreach (char c in text)
            {
                // Allowed characters leave out 0, 1, 5, I, O and S; anything else, including
                // dashes and spaces, is dropped.
                if ("2346789ABCDEFGHJKLMNPQRTUVWXYZ".Contains(c))
                {
                    // With Insert toggled on the caret character is overwritten, growing the text
                    // by one when the caret is at the end.
                    if (Keyboard.IsKeyToggled(Key.Insert))
                    {
                        // Overwriting, so always replace an existing character with (possibly) a new one.
                        existingTextBuilder.Length = Math.Max(existingTextBuilder.Length, selectionStart + 1);
                        existingTextBuilder[selectionStart] = c;
                    }
                    else
                    {
                        existingTextBuilder.Insert(selectionStart, c);
                    }

                    selectionStart++;
                }
            }

            // Truncate the sequence.
            existingTextBuilder.Length = Math.Min(existingTextBuilder.Length, 10);

            // Insert the pretty dash.
            if (existingTextBuilder.Length >= 5)
            {
                // Example: "ABCDEFGH" becomes "ABCDE-FGH", and a caret at 6 moves to 7; exactly
                // five characters gives "ABCDE-".
                existingTextBuilder.Insert(5, '-');
                if (selectionStart >= 5)
                {
                    selectionStart++;
                }
            }

            textBox.Text = existingTextBuilder.ToString();
            // Setting Text resets the caret, so it is restored afterwards.
            textBox.SelectionStart = selectionStart;
        }

        private static void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Intercept backspace/delete keys to make the dash behave somewhat naturally when you
            // backspace or delete into and past it.
            try
            {
                if (!(e.Source is TextBox textBox))
                {
                    return;
                }

                int selectionStart = textBox.SelectionStart;

                switch (e.Key)
                {
                    case Key.Back:
                        // Backspace just after the dash only moves the caret before it, so the
                        // next backspace removes the preceding character.
                        if (selectionStart > 0 && '-' == textBox.Text[selectionStart - 1] && textBox.SelectionStart > 0)
                        {
                            textBox.SelectionStart -= 1;
                            e.Handled = true;
                        }

                        break;

                    case Key.Delete:
                        // Delete before the dash steps over it and is not handled, so the
                        // character after the dash is deleted.
                        if (selectionStart < textBox.Text.Length && '-' == textBox.Text[selectionStart])
                        {
                            textBox.SelectionStart += 1;
                        }

                        break;
                }
            }
            catch
            {
                // Never let the above logic throw.
            }
        }
    }
}
