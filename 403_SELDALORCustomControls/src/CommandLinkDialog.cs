using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace SELDALOR.CustomControls
{
    /// <summary>
    /// A modal dialog that puts a message above a column of command links; picking a link closes
    /// it with that item in SelectedItem, closing it any other way leaves SelectedItem null.
    /// </summary>
    public class CommandLinkDialog : Window
    {
        public string Message { get; set; }

        public string ExtendedMessage { get; set; }

        /// <summary>The help topic of the dialog.</summary>
        public string HelpTopic { get; set; }

        public CommandLinkItem SelectedItem { get; private set; }

        public void ShowDialogWindow(System.Windows.Forms.IWin32Window owner, IEnumerable<CommandLinkItem> items)
        {
            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            foreach (string text in new[] { Message, ExtendedMessage })
            {
                if (!string.IsNullOrEmpty(text))
                {
                    panel.Children.Add(new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) });
                }
            }
            foreach (CommandLinkItem item in items)
            {
                CommandLinkItem choice = item;
                Button link = new Button { Content = choice.Text, IsEnabled = choice.IsAvailable, Margin = new Thickness(0, 4, 0, 0), HorizontalContentAlignment = HorizontalAlignment.Left };
                link.Click += (sender, e) => { SelectedItem = choice; Close(); };
                panel.Children.Add(link);
            }
            Content = panel;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;
            if (owner != null)
            {
                new System.Windows.Interop.WindowInteropHelper(this).Owner = owner.Handle;
            }
            SelectedItem = null;
            ShowDialog();
        }
    }
}
