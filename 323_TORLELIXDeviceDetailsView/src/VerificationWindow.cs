using TORLELIX.Vsx.Globalization;
using System.Windows;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Window for the device verification
    /// </summary>
    public partial class VerificationWindow : Window
    {
        public VerificationWindow()
        {
            InitializeComponent();
            // Setting the owner lets WindowStartupLocation="CenterOwner" in the XAML centre the
            // dialog over the main window and keeps it above that window.
            this.Owner = Application.Current.MainWindow;
        }

        /// <summary>
        /// Handles the Click event of the btnOK Button
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event argument</param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Closing is the only action here, so the checkbox states are never read or returned
            // to the caller.
            this.Close();
        }
    }
}
