using System.Windows;
using System.Windows.Controls;

namespace ZalveLia.Workbench.Wpf.Extensions
{
    /// <summary>
    /// A message box with a check box under its text ("do not ask again"): after ShowDialog, Result is the
    /// button pressed (Cancel or No when the window is closed otherwise) and IsChecked the check box.
    /// </summary>
    public class MessageBoxCheck : Window
    {
        private readonly CheckBox _checkBox;

        public MessageBoxCheck(string message, string caption, string checkBoxText, bool isChecked, MessageBoxButton buttons, MessageBoxImage image)
        {
            Title = caption;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Result = buttons == MessageBoxButton.YesNo ? MessageBoxResult.No : MessageBoxResult.Cancel;

            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 400 });
            _checkBox = new CheckBox { Content = checkBoxText, IsChecked = isChecked, Margin = new Thickness(0, 12, 0, 12) };
            panel.Children.Add(_checkBox);
            var buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            switch (buttons)
            {
                case MessageBoxButton.OK:
                    AddButton(buttonPanel, "OK", MessageBoxResult.OK);
                    break;
                case MessageBoxButton.OKCancel:
                    AddButton(buttonPanel, "OK", MessageBoxResult.OK);
                    AddButton(buttonPanel, "Cancel", MessageBoxResult.Cancel);
                    break;
                case MessageBoxButton.YesNo:
                    AddButton(buttonPanel, "Yes", MessageBoxResult.Yes);
                    AddButton(buttonPanel, "No", MessageBoxResult.No);
                    break;
                default:
                    AddButton(buttonPanel, "Yes", MessageBoxResult.Yes);
                    AddButton(buttonPanel, "No", MessageBoxResult.No);
                    AddButton(buttonPanel, "Cancel", MessageBoxResult.Cancel);
                    break;
            }

            panel.Children.Add(buttonPanel);
            Content = panel;
        }

        public MessageBoxResult Result { get; private set; }

        public bool IsChecked
        {
            get { return _checkBox.IsChecked == true; }
        }

        private void AddButton(Panel panel, string text, MessageBoxResult result)
        {
            var button = new Button { Content = text, MinWidth = 75, Margin = new Thickness(6, 0, 0, 0) };
            button.Click += (sender, e) =>
            {
                Result = result;
                DialogResult = true;
            };
            panel.Children.Add(button);
        }
    }
}
