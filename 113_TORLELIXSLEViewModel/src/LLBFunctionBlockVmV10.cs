/*
 * Makes the LLB block create V10 input and output pin view models while keeping all of its V9
 * wiring, definition and parameter logic.
 */
using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// The LLBFunctionBlock inherited from <see cref="LLBFunctionBlockVmV9"/> class.
    /// </summary>
    [GsrLogger(GsrModuleEnum.ViewModel)]
    public class LLBFunctionBlockVmV10 : LLBFunctionBlockVmV9
    {
        public LLBFunctionBlockVmV10(ToolboxItemData data, int instanceId, VMBase parent) : base(data, instanceId, parent) { }

        /// <summary>
        /// Each pin factory returns a V10 pin that is bound to this block and carries the given
        /// label.
        /// </summary>
        protected override InputPinVM CreateInputPinVm(string inputPinLabel)
        {
            return new InputPinVmV10(this, inputPinLabel);
        }

        protected override OutputPinVM CreateOutputPinVm(string outputPinLabel)
        {
            return new OutputPinVmV10(this, outputPinLabel);
        }
    }
}
