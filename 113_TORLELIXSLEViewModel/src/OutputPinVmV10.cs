using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Output pin VM for V10
    /// </summary>
    public class OutputPinVmV10 : OutputPinVmV9
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="parent">The VM parent object.</param>
        /// <param name="outputPinLabel">The output pin label.</param>
        public OutputPinVmV10(VMBase parent, string outputPinLabel) : base(parent, outputPinLabel)
        {
        }

        /// <summary>
        /// 1. Ouput to input only.
        /// 2. Mode selection blocks accept logic lane blocks that are not connected yet and build no circle.
        /// </summary>
        protected override bool CanDrawConnectionWith(IOPinVMBase pinVm)
        {
            if (pinVm == null)
            {
                return false;
            }

            // Two pins of the same kind, such as input to input, never connect.
            if (pinVm.PinType == PinType)
            {
                return false;
            }

            var fbStart = pinVm.VMParent as FunctionBlockVM;
            var fbEnd = VMParent as FunctionBlockVM;

            if (fbStart == null || fbEnd == null)
            {
                return false;
            }

            // Logic lane sources go to a mode selection block only if they are not yet connected
            // to this block and the link closes no loop. All other pairs follow the base rules.
            if (fbStart.FunctionLane == SafetyFunctionLane.LLA || fbStart.FunctionLane == SafetyFunctionLane.LLB)
            {
                if (fbEnd.FunctionCategory == FunctionBlockCategory.ModeSelection)
                {
                    if (this.IsConnectWithFunctionBlock(fbStart))
                    {
                        return false;
                    }

                    if (this.IsWillBuildCircle(this, pinVm as IOPinVMBase))
                    {
                        return false;
                    }

                    return true;
                }
            }

            return base.CanDrawConnectionWith(pinVm);
        }
    }
}
