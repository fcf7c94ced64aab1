using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.DeviceDetailsView {
    /// <summary>
    /// Interaction logic for GeneralConfigView.xaml
    /// </summary>
    public partial class GeneralConfigView : UserControl {
        public GeneralConfigView() {
            InitializeComponent();
        }

        /// <summary>
        /// Validation as specified in the requirement file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtDeviceName_PreviewKeyDown(object sender, KeyEventArgs e) {
            // Only Delete and Backspace are checked; other ways of clearing the text, such as cut,
            // are not caught here.
            if (e.Key == Key.Delete || e.Key == Key.Back) {
                TextBox txtbox = sender as TextBox;
                if (txtbox != null) {
                    //Check all the text typed are deleted
                    if (txtbox.Text.Length == txtbox.SelectionLength || txtbox.Text.Length == 1) {
                        MessageBox.Show(ConfigViewsRex.EmptyDeviceNameMessage,
                            GeneralRes.MessageBoxTitle,
                            MessageBoxButton.OK,
                            MessageBoxImage.Warning);
                        //Revert the previous value and don't update the Source
                        e.Handled = true;
                    }
                }
            }
        }
    }
}
