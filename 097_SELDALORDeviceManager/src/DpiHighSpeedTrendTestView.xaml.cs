/*
 * Code-behind that sets the view model as DataContext and passes port selections and the apply
 * button's text to it. It starts the model's polling when the control is loaded and stops it when
 * the control is unloaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace SELDALOR.DeviceManager
{
    public partial class DpiHighSpeedTrendTestView : UserControl
    {
        DpiHighSpeedTrendTestViewModel m_viewModel;
        
        public DpiHighSpeedTrendTestView(DpiHighSpeedTrendTestViewModel vm)
        {
            m_viewModel = vm;
            // DataContext is set before InitializeComponent, so bindings in the markup already
            // find the view model.
            DataContext = m_viewModel;
            InitializeComponent();
        }

        void PortCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            byte selectedPort = 0;
            if(sender is ComboBox)
            {
                var cbx = sender as ComboBox;
                selectedPort = (byte)cbx.SelectedItem;
            }
            m_viewModel.SelectedPort = selectedPort;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_viewModel.StartUpdates();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            m_viewModel.StopUpdates();
        }

        void ActiveModeApplyBtn_Click(object sender, RoutedEventArgs e)
        {
            m_viewModel.ActiveMode = ActiveModeText.Text;
        }

    }
}
