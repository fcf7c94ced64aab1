/*
 * WPF user control whose two button handlers each create a new Windows Forms form holding one text
 * box, owned by the window from Win32WindowWrapper.CurrentProcessWindow.
 */
namespace SELDALOR.DeviceManager.Pages.View
{
    using LORLEVEX.Utilities.WinForms;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StdDrive_MakeModal.xaml
    /// </summary>
    public partial class StdDrive_MakeModal : UserControl
    {
        public StdDrive_MakeModal()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.Form forms = new System.Windows.Forms.Form();
            forms.Controls.Add(new System.Windows.Forms.TextBox());
            // ShowDialog shows the form modally and blocks this handler until the form closes.
            forms.ShowDialog(Win32WindowWrapper.CurrentProcessWindow);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.Form forms = new System.Windows.Forms.Form();
            forms.Controls.Add(new System.Windows.Forms.TextBox());
            // Show returns at once and leaves the form open alongside the owner window.
            forms.Show(Win32WindowWrapper.CurrentProcessWindow);
        }
    }
}
