using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Tells the user which files were missing when an element was read back from its export file:
    /// the message above, the list of the missing files, and an OK button.
    /// </summary>
    public class MissingFileDialog : Window
    {
        public MissingFileDialog(string message, IEnumerable<string> missingFiles)
        {
            Title = message;
            Width = 480;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;

            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) });
            panel.Children.Add(new ListBox { ItemsSource = new List<string>(missingFiles), MaxHeight = 240 });
            var ok = new Button { Content = "OK", IsDefault = true, IsCancel = true, Width = 75, Margin = new Thickness(0, 8, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (sender, args) => Close();
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
