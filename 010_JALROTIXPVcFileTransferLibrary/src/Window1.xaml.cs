/*
 * Dialog that collects a device IP address, bindable through a dependency property, and reports a
 * download request by closing with DialogResult true.
 */
using System.Windows;

namespace JALROTIX.PVcFileTransferLibrary
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        public static readonly DependencyProperty IPAddressProperty = 
            DependencyProperty.Register("IPAddress", typeof(string), typeof(Window1), new UIPropertyMetadata("169.254.254.2"));

        public string IPAddress
        {
           get { return (string)GetValue(IPAddressProperty); }
           set { SetValue(IPAddressProperty, value); }
        }

        public Window1()
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
            InitializeComponent();
        }

        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult makes ShowDialog return true; it throws
            // InvalidOperationException if the window wasn't shown with ShowDialog.
            DialogResult = true;
            Close();
        }

        private void pvcFirmwareLabel_Click(object sender, RoutedEventArgs e)
        {
            // Process.Start hands the web address to the system's default handler.
            System.Diagnostics.Process.Start("http://downloads.example/terminals/firmware");
        }
    }
}
