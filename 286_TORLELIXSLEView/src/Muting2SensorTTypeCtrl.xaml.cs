/*
 * Code-behind for a WPF user control that only loads its XAML layout and has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Muting2SensorTTypeCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class Muting2SensorTTypeCtrl : UserControl
    {
        public Muting2SensorTTypeCtrl()
        {
            InitializeComponent();
        }
    }
}
