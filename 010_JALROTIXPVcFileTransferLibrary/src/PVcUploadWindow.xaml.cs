/*
 * Modal window that lets the user pick one entry from ApplicationList. After it closes,
 * SelectedApplication holds the choice on OK or null on Cancel.
 */
using JALROTIX.PVcFileTransferLibrary.ViewModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace JALROTIX.PVcFileTransferLibrary
{
    /// <summary>
    /// Interaction logic for PVcUploadWindow.xaml
    /// </summary>
    public partial class PVcUploadWindow : Window
    {        
        public PVcUploadWindow()
        {
            InitializeComponent();
            // Bindings resolve against this window's own properties, which are plain
            // auto-properties without change notification.
            DataContext = this;
            SelectedApplication = null;
        }

        public List<ApplicationInformation> ApplicationList { get; set; }

        public ApplicationInformation SelectedApplication { get; set; }

        void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            SelectedApplication = null;
            Close();
        }
    }
}
