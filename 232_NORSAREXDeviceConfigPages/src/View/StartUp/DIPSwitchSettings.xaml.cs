using System.Windows;
using NORSAREX.DeviceConfigPages.ViewModel.StartUp;

namespace NORSAREX.DeviceConfigPages.View.StartUp
{
    /// <summary>
    /// Interaction logic for DIPSwitchSettings.xaml
    /// </summary>
    public partial class DIPSwitchSettings
    {
        /// <summary>
        /// Constructor of DIPSwitchSettings for initialize component.
        /// </summary>
        public DIPSwitchSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handle DipSwitchSettingCheckBox Click for update Dip Switch Setting
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DipSwitchSettingCheckBox_OnClick(object sender, RoutedEventArgs e)
        {
            // DataContext may not be set yet or may be another type; the click is then ignored.
            DIPSwitchSettingsVM viewModel = DataContext as DIPSwitchSettingsVM;
            if (viewModel == null) return;
            // Both check box columns share this handler, so any click refreshes the whole DIP
            // switch state.
            viewModel.UpdateDipSwitchSettings();
        }
    }
}
