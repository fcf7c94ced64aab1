/*
 * Code-behind for a muting advanced-settings view that only builds its XAML content and passes the
 * parent control to the base class; the parameterless constructor passes null as that parent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using TORLELIX.Logger;
using TORLELIX.SLE.ViewModel;
using TORLELIX.ModelInterface;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for MutingAdvancedSettingsCtrlV10.xaml
    /// </summary>
    public partial class MutingAdvancedSettingsCtrlV10 : ParamsConfigUIBase
    {
        #region Constructor

        public MutingAdvancedSettingsCtrlV10()
            : this(null)
        {
        }
        public MutingAdvancedSettingsCtrlV10(FunctionBlockCtrl parentCtrl)
            : base(parentCtrl)
        {
            InitializeComponent();
        }

        #endregion
    }
}
