using System;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Interaction logic for LogicFunctionWithRestartConfigCtrl.xaml
    /// </summary>
    public partial class LogicFunctionWithRestartConfigCtrl : ParamsConfigUIBase
    {
      public LogicFunctionWithRestartConfigCtrl() : this(null)
      {
        
      }
      
      public LogicFunctionWithRestartConfigCtrl(FunctionBlockCtrl parentCtrl) : base(parentCtrl)
    {
      InitializeComponent();
            // Subscribes on the inner combo box, so every drop-down rebuilds the choices from
            // current data.
            this.RestartComboBox.ioComboBox.DropDownOpened += RestartComboBox_DropDownOpened;
     }

        /// <summary>
        /// The items for the Restart method selection combo box can be 3 types of items:
        /// 1. The input's declaration variable, e.g. the input named "SOFCloseAA2";
        /// 2. The input's variable, e.g, SafetyBlock1's variable "Bit1", "Bit2", stands for the inputs of the SMF 
        /// function block instance that is created in safety configuration zone.
        /// 3. The system input terminal, e.g. the input "SYS_SLE_Y01" that represents the 2<sup>nd</sup> input bit
        /// of an SMF I/O module.
        /// So these items should be updated each time before the combo box drops down. 
        /// This method will reconstruct the items with correct combo items of all these 3 types.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RestartComboBox_DropDownOpened(object sender, EventArgs e)
        {
            // Rebuilt on each opening because inputs and terminals can change between openings.
            this.UpdateBindingTarget(this.RestartComboBox);
        }

    }

}
