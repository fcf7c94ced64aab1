using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TORLELIX.Vsx.Globalization;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.ViewModel;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for InputsCountConfigCtrl.xaml
    /// </summary>
    public partial class InputsCountConfigCtrl : ParamsConfigUIBase
    {
        public InputsCountConfigCtrl() : this(null)
        {
        }

        public InputsCountConfigCtrl(FunctionBlockCtrl parentCtrl)
            : base(parentCtrl)
        {
            InitializeComponent();

        }

        /// <summary>
        /// The source is written only from here, so the model does not change until a change has
        /// been accepted.
        /// </summary>
        private void InputsCountComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int? selInpCount = null;
            int? prevInpCount = null;

            // Get previous and current selected input count
            if(e.AddedItems.Count > 0)
                 selInpCount = (int)e.AddedItems[0];
            if(e.RemovedItems.Count > 0)
                 prevInpCount = (int)e.RemovedItems[0];

            // Check if both inputs are provided
            if(selInpCount.HasValue && prevInpCount.HasValue)
            {
                // Get binding expression for selection changed event i.e. selectedValueProperty
                BindingExpression bindingExpression = this.InputsCountComboBox.GetBindingExpression(ComboBox.SelectedValueProperty);

                // decreasing count
                if (prevInpCount > selInpCount)
                {
                    string msg = SafetyLogicEditorViewRes.DeleteInputPinsConfirmString;
                    MessageBoxResult msgResult = MessageBox.Show(string.Format(msg,
                                                                               prevInpCount.ToString(),
                                                                               selInpCount.ToString(),
                                                                               (prevInpCount - selInpCount).ToString(),
                                                                               selInpCount.ToString()),
                                                                 GeneralRes.MessageBoxTitle,
                                                                 MessageBoxButton.YesNo,
                                                                 MessageBoxImage.Warning);

                    // if user selects "No" task is cancelled and selectedValueProperty is updated with the target value
                    if (msgResult != MessageBoxResult.Yes)
                    {
                        // Pulls the unchanged model value back into the combo box, which undoes
                        // the selection on screen.
                        bindingExpression.UpdateTarget();
                    }
                    // if user selects "Yes"
                    else
                    {
                        // update source and continue
                        bindingExpression.UpdateSource();
                    }
                }
                // increasing count
                else
                {
                    // update source and continue
                    bindingExpression.UpdateSource();
                }
            }
        }
    }
}
