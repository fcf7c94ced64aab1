/*
 * Fills a message window from constructor arguments: the caption is always set, while the message,
 * file link, product name, serial number and icon are each shown only when supplied, and their
 * controls are collapsed when the value is null or empty. Every shorter constructor forwards to
 * the seven-argument one, passing nulls and eIcon.None for what it omits. A supplied file path is
 * kept in fileSpec, shown as the hyperlink text, and enables the explore command, which opens
 * Explorer with that file selected and then closes the window.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Drawing;

namespace TorvaZa.EasyActivate
{
    public partial class EAMessageBox
    {
        /// <summary>
        /// Null or empty disables the explore command.
        /// </summary>
        private string fileSpec;
        
        /// <summary>
        /// None hides the icon; each other value selects a system icon.
        /// </summary>
        public enum eIcon
        {
            None,
            Error,
            Warning,
            Information
        };
    
        public EAMessageBox(Window owner, string caption)
            : this(owner, caption, null, null, null, null, eIcon.None)
        {
        }

        public EAMessageBox(Window owner, string caption, string message)
            : this(owner, caption, message, null, null, null, eIcon.None)
        {
        }

        public EAMessageBox(Window owner, string caption, string fileSpec, string productName, string serialNumber)
            : this(owner, caption, null, fileSpec, productName, serialNumber, eIcon.None)
        {
        }

        public EAMessageBox(Window owner, string caption, string message, eIcon icon)
            : this(owner, caption, message, null, null, null, icon)
        {
        }

        public EAMessageBox(Window owner, string caption, string message, string fileSpec, string productName, string serialNumber, eIcon icon)
        {
            // Bindings in the markup resolve against this instance.
            DataContext = this;
            Owner = owner;

            // Creates the named controls used below, so it must run before any of them is touched.
            InitializeComponent();

            _caption.Text = caption;

            if (string.IsNullOrEmpty(message))
            {
                _message.Visibility = Visibility.Collapsed;
            }
            else
            {
                _message.Text = message;
            }

            if (string.IsNullOrEmpty(fileSpec))
            {
                _fileHyperlinkBlock.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.fileSpec = fileSpec;

                // Replaces any inline content from the markup with the path text.
                _fileHyperlink.Inlines.Clear();
                _fileHyperlink.Inlines.Add(fileSpec);
            }

            if (string.IsNullOrEmpty(productName))
            {
                // Label and value are collapsed together, so no empty label is left behind.
                _productNameLabel.Visibility = Visibility.Collapsed;
                _productName.Visibility = Visibility.Collapsed;
            }
            else
            {
                _productName.Text = productName;
            }

            if (string.IsNullOrEmpty(serialNumber))
            {
                _serialNumberLabel.Visibility = Visibility.Collapsed;
                _serialNumber.Visibility = Visibility.Collapsed;
            }
            else
            {
                _serialNumber.Text = serialNumber;
            }

            SetIconVisibility(icon);
        }

        private void SetIconVisibility(eIcon icon)
        {
            if (icon == eIcon.None)
            {
                _icon.Visibility = Visibility.Collapsed;
            }
            else
            {
                Icon icon2 = null;

                switch (icon)
                {
                    case eIcon.Error:
                        icon2 = SystemIcons.Error;
                        break;
                    case eIcon.Warning:
                        icon2 = SystemIcons.Warning;
                        break;
                    // Covers Information and any value other than None, Error and Warning.
                    default:
                        icon2 = SystemIcons.Information;
                        break;
                }

                // Converts the GDI icon handle into a WPF image source at the icon's own size.
                _icon.Source = Imaging.CreateBitmapSourceFromHIcon(icon2.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
        }

        private void OnClose(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ExploreLicenseFileCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is enabled only when a file path was supplied.
            e.CanExecute = !string.IsNullOrEmpty(this.fileSpec);
        }

        private void ExploreLicenseFileExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(this.fileSpec))
            {
                return;
            }

            // For a fileSpec of a.lic this gives /Select, "a.lic", which makes Explorer open the
            // containing folder with the file selected.
            string arguments = string.Format("/Select, \"{0}\"", this.fileSpec);
            ProcessStartInfo startInfo = new ProcessStartInfo("Explorer.exe", arguments);
            Process.Start(startInfo);
            e.Handled = true;

            Close();
        }
    }
}
