/*
 * Makes the LLA pass-through create V10 input and output pin view models; everything else is
 * inherited from the V9 pass-through.
 */
using TORLELIX.Logger;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// LLAPassThrough interitance from <see cref="LLAPassThroughVM"/> class.
    /// </summary>
    [GsrLogger(GsrModuleEnum.ViewModel)]
    public class LLAPassThroughVmV10 : LLAPassThroughVmV9
    {
        public LLAPassThroughVmV10(int instanceId, VMBase parent)
            : base(instanceId, parent)
        { }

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
