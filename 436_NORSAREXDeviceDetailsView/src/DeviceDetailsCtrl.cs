using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using NORSAREX.Device.Interfaces;

namespace NORSAREX.DeviceDetailsView
{
    /// <summary>
    /// The device window's content: the header (connection path and online commands) above the
    /// configuration pages.
    /// </summary>
    public class DeviceDetailsCtrl : UserControl, IDeviceDetailsCtrl
    {
        private readonly LcDeviceConfigView configView_;

        public DeviceDetailsCtrl(int windowId)
        {
            var viewModel = new DeviceDetailsVM(windowId);
            ViewModle = viewModel;
            configView_ = new LcDeviceConfigView(windowId);
            DataContext = viewModel.WorkspaceHeaderVM;

            var header = new StackPanel { Orientation = Orientation.Horizontal };
            var path = new TextBox { MinWidth = 200 };
            path.SetBinding(TextBox.TextProperty, new Binding("ConnectionPath") { Mode = BindingMode.TwoWay });
            header.Children.Add(path);
            header.Children.Add(CommandButton("Connect", "DeviceStatusVM.ConnectCmd"));
            header.Children.Add(CommandButton("Upload", "DeviceStatusVM.UploadCmd"));
            header.Children.Add(CommandButton("Disconnect", "DeviceStatusVM.DisconnectCmd"));
            header.Children.Add(CommandButton("Diagnose", "DiagnoseCmd"));
            header.Children.Add(CommandButton("Parameters", "ParameterCmd"));

            var layout = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            layout.Children.Add(header);
            layout.Children.Add(configView_);
            Content = layout;
        }

        private static Button CommandButton(string text, string commandPath)
        {
            var button = new Button { Content = text, Margin = new Thickness(4, 0, 0, 0) };
            button.SetBinding(Button.CommandProperty, new Binding(commandPath));
            return button;
        }

        public IDeviceDetailsVM ViewModle { get; private set; }

        public ILcDeviceConfigView ConfigureView
        {
            get { return configView_; }
        }

        public void Cleanup()
        {
            ViewModle.Cleanup();
            configView_.Cleanup();
        }
    }
}
