/*
 * Edits the Documentation text of an IAcfDocumentedPart data context as rich text. Content is read
 * from the element when the control loads or its DataContext changes, and again whenever the
 * element reports a Documentation change. It is written back as RTF when the control loses
 * keyboard focus. The _isChangedInternal flag is shared by the read, write and notification paths
 * so that the control's own writes do not trigger a reload. Init builds the FlowDocument once,
 * whichever of Loaded or DataContextChanged arrives first.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Workbench.Controls
{
    public class RichTextDescription
        : System.Windows.Controls.RichTextBox
    {
        /// <summary>
        /// True while the control itself is loading the document or setting Documentation, so that
        /// Element_PropertyChanged ignores the notifications these writes raise.
        /// </summary>
        bool _isChangedInternal;
        /// <summary>
        /// Guards Init so that the document is built only once, whichever event arrives first.
        /// </summary>
        bool _isInit;

        public RichTextDescription()
        {
            this.Loaded += this.RichTextDescription_Loaded;
            this.Unloaded += this.RichTextDescription_Unloaded;
            this.DataContextChanged += this.RichTextDescription_DataContextChanged;
            // A resource reference rather than a direct lookup, so the menu resolves from ambient
            // resources and follows later changes to them.
            this.SetResourceReference(System.Windows.FrameworkElement.ContextMenuProperty, "TextContextMenu");
        }

        void RichTextDescription_Loaded(object sender, RoutedEventArgs e)
        {
            if (this._isInit == false)
            {
                this.Init();
            }
            var element = this.DataContext as IAcfDocumentedPart;
            if (element != null)
            {
                // Removing before adding keeps one subscription when Loaded fires again, or when
                // DataContextChanged has already subscribed the same element.
                element.PropertyChanged -= this.Element_PropertyChanged;
                element.PropertyChanged += this.Element_PropertyChanged;
                this.ReadDocumentation();
            }
        }

        void Init()
        {
            this._isInit = true;
            this._isChangedInternal = true;
            // Replaces the default document with one holding a single zero-margin paragraph; the
            // flag keeps this swap from counting as an edit.
            this.Document = new FlowDocument();            
            this.Document.FontFamily = new FontFamily("Arial");
            this.Document.FontSize = 12;
            var paragraph = new Paragraph();
            paragraph.Margin = new Thickness(0);
            this.Document.Blocks.Add(paragraph);
            this._isChangedInternal = false;
            // PageWidth follows the ActualWidth of the element found by this control's Name, so
            // text wraps at the control's current width instead of the document's own page width.
            var binding = new Binding();
            binding.ElementName = this.Name;
            binding.Path = new PropertyPath(FrameworkElement.ActualWidthProperty.Name);
            binding.Mode = BindingMode.OneWay;
            this.Document.SetBinding(FlowDocument.PageWidthProperty, binding);
        }

        void RichTextDescription_Unloaded(object sender, RoutedEventArgs e)
        {
            var element = this.DataContext as IAcfDocumentedPart;
            if (element == null)
            {
                return;
            }
            // Only the element current at unload is detached; a later Loaded attaches it again.
            element.PropertyChanged -= this.Element_PropertyChanged;
        }

        void RichTextDescription_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this._isInit == false)
            {
                this.Init();
            }
            // Detaching the previous element stops its Documentation changes from overwriting
            // content that now belongs to the new element.
            var oldElement = e.OldValue as IAcfDocumentedPart;
            if (oldElement != null)
            {
                oldElement.PropertyChanged -= this.Element_PropertyChanged;
            }

            var newElement = e.NewValue as IAcfDocumentedPart;
            // A null or non-documented context leaves the current document content as it is.
            if (newElement == null)
                return;

            newElement.PropertyChanged += this.Element_PropertyChanged;
            this.ReadDocumentation();
        }

        void Element_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this._isChangedInternal)
            {
                return;
            }
            // Only a Documentation change reloads; other property changes on the element leave the
            // edited content alone.
            if (e.PropertyName == "Documentation")
            {
                try
                {
                    this._isChangedInternal = true;
                    this.ReadDocumentation();
                }
                finally
                {
                    this._isChangedInternal = false;
                }
            }
        }

        /// <summary>
        /// Losing focus is the commit point for edits; a failure is reported through the shell
        /// service from the DataContext, which the cast requires to implement
        /// IAcfServiceProviderElement.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            try
            {
                base.OnLostKeyboardFocus(e);
                this.WriteDocumentation();
            }
            catch (Exception error)
            {
                var element = (IAcfServiceProviderElement) this.DataContext;
                var shell = (IAcfUIShell) element.GetService(typeof (SAcfUIShell));
                shell.ReportError(string.Empty, error, this.GetType(), string.Empty);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Escape moves focus to the parent, which raises OnLostKeyboardFocus and therefore
            // commits the edit.
            if (this.Parent is UIElement && e.Key == Key.Escape)
            {
                ((UIElement) this.Parent).Focus();
            }
        }

        void ReadDocumentation()
        {
            var element = this.DataContext as IAcfDocumentedPart;
            if (element == null)
            {
                return;
            }
            try
            {
                this._isChangedInternal = true;
                var document = this.Document;
                var range = new TextRange(document.ContentStart, document.ContentEnd);
                // Clears formatting left from earlier content before new content is loaded.
                range.ClearAllProperties();
                // Only text beginning with {\rtf is parsed as RTF, from its UTF-8 bytes; anything
                // else, including an empty string, is shown as plain text.
                if (range.CanLoad(DataFormats.Rtf) && element.Documentation.StartsWith(@"{\rtf"))
                {
                    using (var memory = new MemoryStream(Encoding.UTF8.GetBytes(element.Documentation)))
                    {
                        try
                        {
                            range.Load(memory, DataFormats.Rtf);
                        }
                        catch (ArgumentException)
                        {
                            range.Text = element.Documentation;
                        }
                    }
                }
                else
                {
                    range.Text = element.Documentation;
                }
            }
            finally
            {
                this._isChangedInternal = false;
            }
        }

        void WriteDocumentation()
        {
            // A read-only control never writes back to the element.
            if (this.IsReadOnly)
            {
                return;
            }
            var element = this.DataContext as IAcfDocumentedPart;
            if (element == null)
            {
                return;
            }
            var document = this.Document;
            var range = new TextRange(document.ContentStart, document.ContentEnd);
            // This case happens when loaded
            if (range.IsEmpty && element.Documentation == string.Empty)
            {
                return;
            }
            if (range.CanSave(DataFormats.Rtf))
            {
                using (var memory = new MemoryStream())
                {
                    range.Save(memory, DataFormats.Rtf);
                    memory.Seek(0, SeekOrigin.Begin);
                    try
                    {
                        // Set before the assignment so that the element's own Documentation
                        // notification does not reload the document mid-write.
                        this._isChangedInternal = true;
                        element.Documentation = Encoding.UTF8.GetString(memory.ToArray());
                    }
                    finally // handle exceptions thrown by property (e.g., element is not editable in a particular context)
                    {
                        // Compares the element's stored Documentation with the RTF bytes just
                        // saved. If the setter threw or stored a different value, they differ and
                        // the document is reloaded so that it shows what the element holds. For
                        // example, a rejected setter leaves the old text, whose byte length or
                        // content differs from the new RTF.
                        var elementBytes = Encoding.UTF8.GetBytes(element.Documentation);
                        memory.Seek(0, SeekOrigin.Begin);
                        var memoryBytes = memory.ToArray();
                        var isEquals = false;
                        if (elementBytes.Length == memoryBytes.Length)
                        {
                            var i = 0;
                            // i reaches the array length only when no byte differs.
                            for (; i < elementBytes.Length; i++)
                            {
                                if (elementBytes[i] != memoryBytes[i])
                                {
                                    break;
                                }
                            }
                            if (i == elementBytes.Length)
                            {
                                isEquals = true;
                            }
                        }
                        if (isEquals == false)
                        {
                            this.ReadDocumentation();
                        }
                        this._isChangedInternal = false;
                    }
                }
            }
            if (range.CanSave(DataFormats.Xaml))
            {
                using (var memory = new MemoryStream())
                {
                    range.Save(memory, DataFormats.Xaml);
                    memory.Seek(0, SeekOrigin.Begin);
                    Encoding.UTF8.GetString(memory.ToArray());
                }
            }
        }
    }
}
