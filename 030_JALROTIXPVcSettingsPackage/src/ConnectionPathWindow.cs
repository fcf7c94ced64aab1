using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JALROTIX.PVcSettingsPackage.VM;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// The connection path dialog: the path of the application's terminal, picked from the recent
    /// paths or browsed for (Select), or cleared; the view model stores each change.
    /// </summary>
    public class ConnectionPathWindow : Window
    {
        public ConnectionPathWindow(ConnectionPathViewModel viewModel)
        {
            DataContext = viewModel;
            Title = PVcSettingsPkgStrRes.SetupConnectionWindowTitle;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;

            var path = new ComboBox { IsEditable = true, MinWidth = 300, Margin = new Thickness(4), ItemsSource = viewModel.RecentConnectionPaths };
            path.SetBinding(ComboBox.TextProperty, new Binding("ConnectionPath") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
            var select = new Button { Content = PVcSettingsPkgStrRes.BrowseButtonText, Margin = new Thickness(4), Command = viewModel.SelectConnectionPathCommand };
            var clear = new Button { Content = PVcSettingsPkgStrRes.ConnectionPathClearButtonText, ToolTip = PVcSettingsPkgStrRes.ConnectionPathClearButtonToolTip,
                Margin = new Thickness(4), Command = viewModel.ClearConnectionPathCommand };
            var close = new Button { Content = PVcSettingsPkgStrRes.DataProtectionCloseButton, Margin = new Thickness(4), IsCancel = true, IsDefault = true };
            close.Click += (sender, e) => Close();

            var row = new StackPanel { Orientation = Orientation.Horizontal };
            row.Children.Add(path);
            row.Children.Add(select);
            row.Children.Add(clear);
            var panel = new StackPanel();
            panel.Children.Add(new Label { Content = PVcSettingsPkgStrRes.SetupConnectionWindowSelectedPathLabel });
            panel.Children.Add(row);
            panel.Children.Add(close);
            Content = panel;
        }
    }
}
