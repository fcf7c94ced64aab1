/*
 * Card that binds a device status view model and keeps its updates running only while the control
 * is loaded, enabling them on Loaded and disabling them on Unloaded.
 */
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.WpfViews.Properties;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.BaseTypes;

namespace LORLEVEX.WpfViews.PageLayoutViews
{
    /// <summary>
    /// Interaction logic for DisplayOnlyMultipleDeviceProperties.xaml
    /// </summary>
    public partial class MultiDeviceStatusCardView : UserControl
    {
        public MultiDeviceStatusCardView(WpfViews.PageLayoutViewModels.IDeviceStatusViewModel deviceStatusViewModel)
        {
            // The DataContext is set before InitializeComponent, so bindings made during
            // initialization already see the view model.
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
