/*
 * Edits the Documentation string of the IAcfDocumentedPart found in DataContext inside a rich text
 * box. Text that starts with {\rtf is loaded as RTF and anything else as plain text; edits go back
 * as RTF on every text change and when focus is lost. Init builds the FlowDocument once, on
 * whichever of Loaded or DataContextChanged comes first. The PropertyChanged subscription to the
 * part follows DataContext changes and Loaded/Unloaded. _isChangedInternal breaks the loop between
 * the two directions: a load does not write back, and a write does not reload.
 */
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Workbench.DeviceView.Controls
{
    public class RichTextDescription : RichTextBox
    {
        /// <summary>
        /// True while the control fills its own document or pushes text to the part; OnTextChanged
        /// and Element_PropertyChanged check it so a load and a write never trigger each other.
        /// </summary>
        private bool _isChangedInternal;
        /// <summary>
        /// Makes sure Init runs only once, whichever of Loaded or DataContextChanged fires first.
        /// </summary>
        private bool _isInit;

        public RichTextDescription()
        {
            Loaded += RichTextDescription_Loaded;
            Unloaded += RichTextDescription_Unloaded;
            DataContextChanged += RichTextDescription_DataContextChanged;

            // Resolved by resource key, so the menu is whatever "TextContextMenu" resolves to in
            // the surrounding resources and follows later changes to it.
            SetResourceReference(ContextMenuProperty, "TextContextMenu");
        }

        private void RichTextDescription_Loaded(object sender, RoutedEventArgs e)
        {
            if (!_isInit)
                Init();

            var part = DataContext as IAcfDocumentedPart;
            if (part == null)
                return;

            // Removing before adding leaves a single subscription when Loaded fires again or
            // DataContextChanged already subscribed the same part.
            part.PropertyChanged -= Element_PropertyChanged;
            part.PropertyChanged += Element_PropertyChanged;
            ReadDocumentation();
        }

        private void Init()
        {
            _isInit = true;
            // Replacing the Document raises TextChanged, and the flag keeps that empty document
            // from being written back to a part.
            _isChangedInternal = true;

            Document = new FlowDocument
                {
                    FontFamily = new System.Windows.Media.FontFamily("Arial"),
                    FontSize = 12
                };

            var paragraph = new Paragraph
                {
                    Margin = new Thickness(0.0)
                };
            Document.Blocks.Add(paragraph);

            _isChangedInternal = false;

            // PageWidth follows the control's ActualWidth, so text wraps at the visible width.
            var binding = new Binding
                {
                    ElementName = Name,
                    Path = new PropertyPath(ActualWidthProperty.Name),
                    Mode = BindingMode.OneWay
                };
            Document.SetBinding(FlowDocument.PageWidthProperty, binding);
        }

        private void RichTextDescription_Unloaded(object sender, RoutedEventArgs e)
        {
            // Only unsubscribes; a later Loaded subscribes again.
            var part = DataContext as IAcfDocumentedPart;
            if (part == null)
                return;
            part.PropertyChanged -= Element_PropertyChanged;
        }

        private void RichTextDescription_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!_isInit)
                Init();

            // The previous part must stop driving this control before the new one is attached.
            var oldPart = e.OldValue as IAcfDocumentedPart;
            if (oldPart != null)
                oldPart.PropertyChanged -= Element_PropertyChanged;

            var newPart = e.NewValue as IAcfDocumentedPart;
            if (newPart == null)
                return;

            newPart.PropertyChanged += Element_PropertyChanged;
            ReadDocumentation();
        }

        private void Element_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_isChangedInternal)
                return;

            // Only a Documentation change reloads the box; other property changes are ignored.
            if (e.PropertyName == "Documentation")
            {
                _isChangedInternal = true;
                ReadDocumentation();
                _isChangedInternal = false;
            }
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            // Commits the edited content to the part when focus leaves the box.
            WriteDocumentation();
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Escape hands focus to the parent element; if focus really moves, OnLostKeyboardFocus
            // runs and the text is written.
            if (Parent is UIElement && e.Key == Key.Escape)
                ((UIElement) Parent).Focus();
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // prevent not executed rendering (keep this lines in code)
            var flowDocument = Document;
            var textRange = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
            var text = textRange.Text;

            // A user edit is written at once, so each keystroke regenerates the RTF string on the
            // part.
            if (!_isChangedInternal)
                WriteDocumentation();
        }

        private void ReadDocumentation()
        {
            var part = DataContext as IAcfDocumentedPart;
            if (part == null)
                return;

            try
            {
                _isChangedInternal = true;
                var flowDocument = Document;
                var textRange = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
                // Drops formatting left by the previous content, so plain text loaded next does
                // not inherit it.
                textRange.ClearAllProperties();
                // For example, "{\rtf1 ...}" takes the RTF branch, while "Pump speed limit" is set
                // as plain text.
                if (textRange.CanLoad(DataFormats.Rtf) && part.Documentation.StartsWith(@"{\rtf"))
                {
                    // The RTF string is turned into UTF-8 bytes so TextRange.Load can read it from
                    // a stream.
                    using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(part.Documentation)))
                    {
                        try
                        {
                            textRange.Load(stream, DataFormats.Rtf);
                        }
                        catch (System.ArgumentException)
                        {
                            // If the RTF parser rejects the content, the raw string is shown as
                            // plain text instead of failing.
                            textRange.Text = part.Documentation;
                        }
                    }
                }
                else
                {
                    textRange.Text = part.Documentation;
                }
            }
            finally
            {
                // Resets in finally, so an exception during the load cannot leave writes disabled.
                _isChangedInternal = false;
            }
        }

        private void WriteDocumentation()
        {
            // A read-only box never changes the part.
            if (IsReadOnly)
                return;

            var part = DataContext as IAcfDocumentedPart;
            if (part == null)
                return;

            var flowDocument = Document;
            var textRange = new TextRange(flowDocument.ContentStart, flowDocument.ContentEnd);
            // Skips the write when both sides are empty, so an untouched empty box does not turn
            // an empty Documentation into an RTF document that holds only header markup.
            if (textRange.IsEmpty && part.Documentation == string.Empty)
                return;

            // The whole document is saved as RTF and that string becomes Documentation, so text
            // loaded as plain comes back as RTF after the first edit.
            if (textRange.CanSave(DataFormats.Rtf))
            {
                using (var stream = new MemoryStream())
                {
                    textRange.Save(stream, DataFormats.Rtf);
                    stream.Seek(0, SeekOrigin.Begin);

                    try
                    {
                        // Keeps the part's Documentation notification from reloading into the box
                        // while the user is typing.
                        _isChangedInternal = true;
                        part.Documentation = Encoding.UTF8.GetString(stream.ToArray());
                    }
                    finally
                    {
                        _isChangedInternal = false;
                    }
                }
            }
            
            if (textRange.CanSave(DataFormats.Xaml))
            {
                using (var stream = new MemoryStream())
                {
                    textRange.Save(stream, DataFormats.Xaml);
                    stream.Seek(0, SeekOrigin.Begin);
                    Encoding.UTF8.GetString(stream.ToArray());
                }
            }
        }
    }
}
