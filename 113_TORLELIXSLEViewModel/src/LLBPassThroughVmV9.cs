/*
 * Makes the LLB pass-through create V9 input and output pin view models; all other behaviour comes
 * from LLBPassThroughVM.
 */
using TORLELIX.Logger;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// LLBPassThrough inheritance from <see cref="LLBPassThroughVM"/> class
    /// </summary>
    [GsrLogger(GsrModuleEnum.ViewModel)]
    public class LLBPassThroughVmV9 : LLBPassThroughVM
    {
        public LLBPassThroughVmV9(int instanceId, VMBase parent) : base(instanceId, parent) { }

        /// <summary>
        /// Each pin factory returns a V9 pin bound to this block; the V10 subclass replaces this
        /// pair.
        /// </summary>
        protected override InputPinVM CreateInputPinVm(string inputPinLabel)
        {
            return new InputPinVmV9(this, inputPinLabel);
        }

        protected override OutputPinVM CreateOutputPinVm(string outputPinLabel)
        {
            return new OutputPinVmV9(this, outputPinLabel);
        }
    }
}
