using System.Windows;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    /// <summary>
    /// Tells that the controller was put back in program mode; OK keeps the "don't show again"
    /// choice and closes with a true result.
    /// </summary>
    public partial class SwitchModeMessageBox : Window
    {
        private readonly ISwitchModeMessageBoxViewModel viewModel;

        public SwitchModeMessageBox(ISwitchModeMessageBoxViewModel viewModel)
        {
            this.viewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();
        }

        private void Ok_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.SaveBlockPopup();
            DialogResult = true;
        }
    }
}
