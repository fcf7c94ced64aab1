/*
 * Input pin behaviour for V9 function blocks. It shows a context menu only on LLA and LLB blocks
 * and allows inversion only under block-level conditions. It also accepts a pending connection as
 * a shortcut that chains a block's output into the first input of the next instance.
 */
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class InputPinVmV9 : InputPinVM
    {
        public InputPinVmV9(VMBase parent, string inputPinLabel)
            : base(parent, inputPinLabel)
        {
            // The context menu is enabled only when the owner is an LLA or LLB function block.
            DisplayContextMenu = parent is LLAFunctionBlockVM || parent is LLBFunctionBlockVM;
        }

        public override bool Invertable
        {
            get
            {
                var fb = VMParent as FunctionBlockVM;
                if (null == fb)
                {
                    return false;
                }

                // Inversion needs an owning function block that both allows inverted inputs and
                // reports a next block as available; any other owner gives false.
                return fb.CanInvertInput && fb.IsNextFbAvailable;
            }
        }

        public override bool CheckPendingConnection()
        {
            IOPinVMBase pinVm = EditorVM.GetFirstPendingPin();
            if (pinVm != null)
            {
                var fromFbVm = pinVm.VMParent as FunctionBlockVM;
                var toFbVm = VMParent as FunctionBlockVM;
                // The shortcut needs both owners to be function blocks in the same lane, with the
                // target allowing nested input.
                if (null != fromFbVm && null != toFbVm && toFbVm.CanNestInput && fromFbVm.FunctionLane == toFbVm.FunctionLane)
                {
                    // The non-short-circuit | evaluates both type checks, but the result is the
                    // same as ||.
                    var isPassThroughVm = fromFbVm is LLAPassThroughVM | fromFbVm is LLBPassThroughVM;
                    // Accepted only for an output pin of a block that is not a pass-through, whose
                    // instance id is one less than this block's. The pin must also be the target's
                    // first input with no lines yet. For example, block 2's output onto block 3's
                    // first input qualifies, but block 2's output onto block 4 falls through to
                    // the base check.
                    if ((pinVm is OutputPinVM) && 
                        !isPassThroughVm && 
                        (toFbVm.InstanceID == fromFbVm.InstanceID + 1) && 
                        toFbVm.InputPinVMs.IndexOf(this) == 0 &&
                        ConnectLines.Count == 0)
                    {
                        return true;
                    }
                }
            }
            return base.CheckPendingConnection();
        }
    }
}
