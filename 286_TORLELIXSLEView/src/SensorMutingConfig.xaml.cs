/*
 * Sensor muting panel that, after the base call, forwards the injected view model to its embedded
 * advanced-settings child so both work on the same object.
 */
using System.Windows;
using System.Windows.Controls;
using TORLELIX.SLE.ViewModel;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// SensorMutingConfig.xaml 的交互逻辑
    /// </summary>
    public partial class SensorMutingConfig : ParamsConfigUIBase
    {       

        public SensorMutingConfig() : this(null)
        {   
        }
        public SensorMutingConfig(FunctionBlockCtrl parentCtrl):base(parentCtrl)
        {
            InitializeComponent();
        }

        public override void InjectDependencies(FBParamsConfigVMBase vm)
        {
            base.InjectDependencies(vm);
            this.AdvanceSettingsCtrl1.InjectDependencies(vm);
        }
    }

    
}
