/*
 * Code-behind for a parameter configuration panel that only loads its XAML, handing the owning
 * function-block control to ParamsConfigUIBase; the parameterless constructor passes null as that
 * parent.
 */
using TORLELIX.CustomControls;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.View.Helpers;
using TORLELIX.SLE.ViewModel;
using TORLELIX.Vsx.Globalization;
using System.Windows;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for AdvanceSettingsCtrl.xaml
    /// </summary>
    public partial class AdvanceSettingsCtrl : ParamsConfigUIBase
    {
        public AdvanceSettingsCtrl()
            : this(null)
        {
        }
        public AdvanceSettingsCtrl(FunctionBlockCtrl parentCtrl) : base(parentCtrl)
        {
            this.InitializeComponent();
        }
    }
}
