/*
 * Container panel holding a test-sources panel and an advanced-settings panel. Injecting a view
 * model lets the base handle it and then passes the same object to both children in turn.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// TestSrcsWithAdvSettingsCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class TestSrcsWithAdvSettingsCtrl : ParamsConfigUIBase
    {
        public TestSrcsWithAdvSettingsCtrl() : this(null)
        { 
        }
        public TestSrcsWithAdvSettingsCtrl(FunctionBlockCtrl parentCtrl)
            : base(parentCtrl)
        {
            InitializeComponent();
        }
        public override void InjectDependencies(TORLELIX.SLE.ViewModel.FBParamsConfigVMBase vm)
        {
            base.InjectDependencies(vm);
            TestSourcesConfigCtrl1.InjectDependencies(vm);
            AdvanceSettingsCtrl1.InjectDependencies(vm);
        }
    }
}
