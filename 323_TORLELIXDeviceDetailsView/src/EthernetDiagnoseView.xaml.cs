/*
 * Code-behind for the Ethernet diagnose user control; its constructor only loads the XAML-defined
 * layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Interaction logic for EthernetDiagnoseView.xaml
    /// </summary>
    public partial class EthernetDiagnoseView : UserControl
    {
        public EthernetDiagnoseView()
        {
            InitializeComponent();
        }
    }
}
