/*
 * Code-behind for the rotating circle user control; the constructor just loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    /// <summary>
    /// Interaction logic for RotatingCircle.xaml
    /// </summary>
    public partial class RotatingCircle : UserControl
    {
        public RotatingCircle()
        {
            InitializeComponent();
        }
    }
}
