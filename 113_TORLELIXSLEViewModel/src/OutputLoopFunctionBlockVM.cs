/*
 * An Output Loop block that behaves like SMFFunctionBlockVmV7, except that each input terminal it
 * creates is a SOFStatusInputTerminalVM bound to the editor VM.
 */
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// ViewModel of Output Loop function block
    /// </summary>
    public class OutputLoopFunctionBlockVM : SMFFunctionBlockVmV7
    {
        public OutputLoopFunctionBlockVM(ToolboxItemData data, int instanceId, VMBase parent)
            : base(data, instanceId, parent)
        {

        }

        public override InputTerminalVM CreateInputTerminal()
        {
            return new SOFStatusInputTerminalVM(EditorVM);
        }
    }
}
