using System.Windows.Controls;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for Muting2SensorLTypeCtrl.xaml
    /// </summary>
    public partial class Muting2SensorLTypeCtrl : UserControl
    {

        /// <summary>
        /// Layout only; the settings come in through bindings in XAML.
        /// </summary>
        public Muting2SensorLTypeCtrl()
        {
            InitializeComponent();
        }
    }
}
