/*
 * Makes the LLB pass-through create V10 input and output pin view models; everything else is
 * inherited from the V9 pass-through.
 */
using TORLELIX.Logger;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// LLBPassThrough inheritance from <see cref="LLBPassThroughVM"/> class.
    /// </summary>
    [GsrLogger(GsrModuleEnum.ViewModel)]
    public class LLBPassThroughVmV10 : LLBPassThroughVmV9
    {
        public LLBPassThroughVmV10(int instanceId, VMBase parent) : base(instanceId, parent) { }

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
