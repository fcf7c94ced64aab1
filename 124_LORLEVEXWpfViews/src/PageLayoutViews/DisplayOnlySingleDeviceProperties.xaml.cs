/*
 * Single-device status card that binds the given status view model. It enables that view model's
 * updates when loaded and disables them when unloaded.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.Properties;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    /// <summary>
    /// Interaction logic for DisplayOnlySingleDeviceProperties.xaml
    /// </summary>
    public partial class DeviceStatusCardView : UserControl
    {
        public DeviceStatusCardView(WpfViews.PageLayoutViewModels.IDeviceStatusViewModel deviceStatusViewModel)
        {
            // The view model is assigned before InitializeComponent so XAML bindings resolve
            // against it at once.
            DataContext = deviceStatusViewModel;
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ((WpfViews.PageLayoutViewModels.IDeviceStatusViewModel)DataContext).EnableUpdates();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ((WpfViews.PageLayoutViewModels.IDeviceStatusViewModel)DataContext).DisableUpdates();
        }
    }
}
