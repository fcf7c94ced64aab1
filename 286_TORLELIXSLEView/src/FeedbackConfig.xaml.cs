/*
 * Configuration panel for a feedback function block that hands one parameters view model to itself
 * and to its two embedded child panels.
 */
using TORLELIX.SLE.ViewModel;
using System.Windows;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for FeedbackConfig.xaml
    /// </summary>
    public partial class FeedbackConfig : ParamsConfigUIBase
    {
        public FeedbackConfig()
            : this(null)
        {
        }
        public FeedbackConfig(FunctionBlockCtrl parentCtrl): base(parentCtrl)
        {
            this.InitializeComponent();
        }

        #region mutation 

        /// <summary>
        /// The base class and both named child controls receive the same view model instance, so
        /// they all edit the same parameters.
        /// </summary>
        public override void InjectDependencies(FBParamsConfigVMBase vm)
        {
            base.InjectDependencies(vm);
            InputsCountConfigCtrl1.InjectDependencies(vm);
            AdvanceSettingsCtrl1.InjectDependencies(vm);
        }
        #endregion
    }
}
