/*
 * Configuration panel made of two child panels; when a view model is injected, the base handles it
 * first and then the same object goes to each child.
 */
using TORLELIX.SLE.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// MutingConfigCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class MutingConfigCtrl : ParamsConfigUIBase
    {
        public MutingConfigCtrl() : this(null)
        {                 
        }
        public MutingConfigCtrl(FunctionBlockCtrl parentCtrl)
            : base(parentCtrl)
        {
            InitializeComponent();
        }
        public override void InjectDependencies(FBParamsConfigVMBase vm)
        {
            base.InjectDependencies(vm);
            // Both children receive the identical view model instance this panel got, not a copy
            // or sub-object.
            OverrideSettingsCtrl.InjectDependencies(vm);
            MutingAdvancedSettingsCtrl.InjectDependencies(vm);
        }
    }
}
