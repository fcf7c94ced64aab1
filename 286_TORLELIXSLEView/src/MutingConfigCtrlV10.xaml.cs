/*
 * Code-behind for the muting configuration view, which hosts two nested settings controls. When a
 * view model is injected, it goes first to the base class and then to each nested control, so all
 * three work on the same view model.
 */
using System.Windows;
using System.Windows.Controls;
using TORLELIX.Logger;
using TORLELIX.SLE.ViewModel;
using TORLELIX.ModelInterface;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for MutingConfigCtrlV10.xaml
    /// </summary>
    public partial class MutingConfigCtrlV10 : ParamsConfigUIBase
    {
        #region Constructor
        public MutingConfigCtrlV10() :this(null)
        {
        }

        public MutingConfigCtrlV10(FunctionBlockCtrl parentCtrl):base (parentCtrl)
        {
            InitializeComponent();            
        }          
        #endregion
        #region MVVM
        public override void InjectDependencies(FBParamsConfigVMBase vm)
        {
            base.InjectDependencies(vm);
            OverrideSettingsCtrl.InjectDependencies(vm);
            MutingAdvancedSettingsCtrl.InjectDependencies(vm);
        }
        #endregion
    }
}
