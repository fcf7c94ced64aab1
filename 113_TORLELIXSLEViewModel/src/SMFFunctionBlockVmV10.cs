/*
 * Provides the V10 variant of the SMF block, which differs only in the objects its factory methods
 * create. It returns V10 terminal and pin types. Each new output pin's InstanceID is the block's
 * InstanceID plus the number of output pins at creation time. For example, a block with ID 20
 * gives 20, 21 and 22 if each pin is added before the next is created.
 */
#region using declarations
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Model;
using TORLELIX.Utility;
using System.Windows;
using System.Windows.Controls;

#endregion using declarations

namespace TORLELIX.SLE.ViewModel
{
  /// <summary>
  /// SMF in GSR V10 enhancement
  /// </summary>
  public class SMFFunctionBlockVmV10 : SMFFunctionBlockVmV7
  {
    #region [public SMFFunctionBlockVmV10 ...]
    public SMFFunctionBlockVmV10(ToolboxItemData data, int instanceID, VMBase parent)
      : base(data, instanceID, parent)
    {
    }

    public override InputTerminalVM CreateInputTerminal()
    {
      //S10
      return new InputTerminalVmV10(EditorVM);
    }

    protected override InputPinVM CreateInputPinVm(string inputPinLabel)
    {
      return new InputPinVmV10(this, inputPinLabel);
    }

    protected override OutputPinVM CreateOutputPinVm(string outputPinLabel)
    {
      return new OutputPinVmV10(this, outputPinLabel) { InstanceID = InstanceID + OutputPinVMs.Count };
    }
    #endregion private SMFFunctionBlockVmV10 ...]
  }
}
