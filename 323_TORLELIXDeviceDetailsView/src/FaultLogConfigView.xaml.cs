/*
 * Code-behind for the fault log view; the constructor only loads the XAML-defined content, with no
 * other logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Interaction logic for FaultLogConfigView.xaml
    /// </summary>
    public partial class FaultLogConfigView : UserControl
    {
        public FaultLogConfigView()
        {
            InitializeComponent();
        }
    }
}
