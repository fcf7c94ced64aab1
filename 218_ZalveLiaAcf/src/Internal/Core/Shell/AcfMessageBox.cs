using System.Windows;
using Forms = System.Windows.Forms;

namespace ZalveLia.Acf.Internal.Core.Shell
{
    /// <summary>
    /// The shell's message box (SAcfMessageBox): a modal box over the active window. The WPF
    /// values have the numbers of their Windows Forms counterparts.
    /// </summary>
    public class AcfMessageBox : IAcfMessageBox
    {
        public MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, string.Empty);
        }

        public MessageBoxResult Show(string messageBoxText, string caption)
        {
            return Show(messageBoxText, caption, MessageBoxButton.OK);
        }

        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return Show(messageBoxText, caption, button, MessageBoxImage.None);
        }

        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return Show(messageBoxText, caption, button, icon, MessageBoxResult.None);
        }

        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return Show(messageBoxText, caption, button, icon, defaultResult, MessageBoxOptions.None);
        }

        /// <summary>
        /// The default result picks the button that gives it: the second of OK/Cancel and Yes/No
        /// (Cancel, No), the second or third of Yes/No/Cancel; else the first.
        /// </summary>
        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, MessageBoxOptions options)
        {
            var defaultButton = Forms.MessageBoxDefaultButton.Button1;
            if (defaultResult == MessageBoxResult.Cancel && button == MessageBoxButton.YesNoCancel)
            {
                defaultButton = Forms.MessageBoxDefaultButton.Button3;
            }
            else if ((defaultResult == MessageBoxResult.Cancel && button == MessageBoxButton.OKCancel)
                || (defaultResult == MessageBoxResult.No && button != MessageBoxButton.OK && button != MessageBoxButton.OKCancel))
            {
                defaultButton = Forms.MessageBoxDefaultButton.Button2;
            }
            return (MessageBoxResult)Forms.MessageBox.Show(messageBoxText, caption, (Forms.MessageBoxButtons)button,
                (Forms.MessageBoxIcon)icon, defaultButton, (Forms.MessageBoxOptions)options);
        }
    }
}
