/*
 * Supplies a custom message dialog with a title, text, help link, button set and type icon. The
 * constructor maps the WPF MessageBoxImage to a 32×32 system icon and converts it into an
 * ImageSource for binding. Each Show property turns one bit of the Buttons flags into a
 * visibility.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
    public class MessageBoxViewModel : IMessageBoxViewModel
    {
        public MessageBoxViewModel(string windowTitle, string msgContent, SimMessageBoxButton buttons, MessageBoxImage boxImage, string helpUri)
        {
            WindowTitle = windowTitle;
            MsgContent = msgContent;
            HelpUri = helpUri;
            Buttons = buttons;

            System.Drawing.Icon icon;
            // Hand also matches MessageBoxImage.Error and Stop, Exclamation matches Warning, and
            // Asterisk matches Information, because those enum names share values. None and any
            // other value fall back to the information icon.
            switch (boxImage)
            {
                case MessageBoxImage.Hand:
                    icon = new System.Drawing.Icon(System.Drawing.SystemIcons.Error, 32, 32);
                    break;
                case MessageBoxImage.Exclamation:
                    icon = new System.Drawing.Icon(System.Drawing.SystemIcons.Warning, 32, 32);
                    break;
                case MessageBoxImage.Asterisk:
                    icon = new System.Drawing.Icon(System.Drawing.SystemIcons.Information, 32, 32);
                    break;
                case MessageBoxImage.Question:
                    icon = new System.Drawing.Icon(System.Drawing.SystemIcons.Question, 32, 32);
                    break;
                default:
                    icon = new System.Drawing.Icon(System.Drawing.SystemIcons.Information, 32, 32);
                    break;
            }

            // Converts the icon's native handle into a WPF bitmap at its own size, since WPF image
            // bindings need an ImageSource rather than a System.Drawing icon.
            TypeImage = Imaging.CreateBitmapSourceFromHIcon(icon.Handle,
                Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        public Visibility ShowYes
        {
            // Each Show property tests a single flag. Buttons = Yes | No therefore shows Yes and
            // No and collapses Ok, Cancel and Help.
            get { return (Buttons & SimMessageBoxButton.Yes) != 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility ShowNo
        {
            get { return (Buttons & SimMessageBoxButton.No) != 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility ShowOk
        {
            get { return (Buttons & SimMessageBoxButton.Ok) != 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility ShowCancel
        {
            get { return (Buttons & SimMessageBoxButton.Cancel) != 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility ShowHelp
        {
            // Help visibility depends only on the flag, not on whether HelpUri has a value.
            get { return (Buttons & SimMessageBoxButton.Help) != 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Title of dialog
        /// </summary>
        public string WindowTitle { get; private set; }

        /// <summary>
        /// Message content
        /// </summary>
        public string MsgContent { get; private set; }

        /// <summary>
        /// Help document link
        /// </summary>
        public string HelpUri { get; private set; }

        /// <summary>
        /// Buttons on dialog, using bit operation to compose various buttons
        /// e.g. SimMessageBoxButton.Yes | SimMessageBoxButton.No
        /// </summary>
        public SimMessageBoxButton Buttons { get; private set; }

        /// <summary>
        /// Image of message type
        /// </summary>
        public ImageSource TypeImage { get; private set; }
    }
}
