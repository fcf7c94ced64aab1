/*
 * Extends the V9 input pin's rule for whether a connection can be drawn from another pin. It adds
 * a dedicated case for a StatusIn block feeding a block in the SMF or LLA lane, and hands every
 * other case to the V9 rule.
 */
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class InputPinVmV10 : InputPinVmV9
    {
        public InputPinVmV10(VMBase parent, string inputPinLabel)
            : base(parent, inputPinLabel)
        {

        }

        protected override bool CanDrawConnectionWith(IOPinVMBase pinVm)
        {
            // A null pin, a pin of the same type as this one (such as two inputs), or a pin whose
            // owner is not a function block can never be connected.
            if (null == pinVm)
            {
                return false;
            }

            if (pinVm.PinType == PinType)
            {
                return false;
            }

            var fromFB = pinVm.VMParent as FunctionBlockVM;
            var toFB = VMParent as FunctionBlockVM;

            if (null == fromFB || null == toFB)
            {
                return false;
            }

            // For a StatusIn source wired into an SMF or LLA target, only two checks apply: a
            // second wire from the same pin into this block is refused, and so is any link that
            // would form a cycle. The inherited rules are skipped in this case.
            if ((toFB.FunctionLane == SafetyFunctionLane.SMF || toFB.FunctionLane == SafetyFunctionLane.LLA)
                && fromFB.FunctionCategory == FunctionBlockCategory.StatusIn)
            {
                if (pinVm.IsConnectWithFunctionBlock(toFB))
                {
                    return false;
                }

                return !IsWillBuildCircle(this, pinVm);
            }


            return base.CanDrawConnectionWith(pinVm);
        }



    }
}
