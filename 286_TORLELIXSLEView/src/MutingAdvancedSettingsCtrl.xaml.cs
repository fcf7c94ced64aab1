/*
 * Code-behind for a parameter panel whose constructor hands the owning function-block control, or
 * null from the parameterless form, to ParamsConfigUIBase and loads the XAML.
 */
using TORLELIX.SLE.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// MutingAdvancedSettingsCtrl.xaml 的交互逻辑
    /// </summary>
    public partial class MutingAdvancedSettingsCtrl : ParamsConfigUIBase
    {        
        public MutingAdvancedSettingsCtrl() : this(null)
        { 
        }
        public MutingAdvancedSettingsCtrl(FunctionBlockCtrl parentCtrl)
            : base(parentCtrl)
        {
            InitializeComponent();
        }
    }
}
