using System.Windows;
using System.Windows.Controls;
namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for MuteTypeSelectorCtrl.xaml
    /// </summary>
    public partial class MuteTypeSelectorCtrl
    {
        /// <summary>
        /// The base is UserControl and not ParamsConfigUIBase, so no parent block is passed in.
        /// </summary>
        public MuteTypeSelectorCtrl()
        {
            InitializeComponent();
        }
    }
}
