/*
 * Output pin that shows a context menu only on LLA and LLB blocks and takes its inversion support
 * from the owning function block. It also accepts a pending connection from the first input of the
 * next instance in the same lane.
 */
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    // Output pin view model for Sipadan Plus (V9).
    public class OutputPinVmV9 : OutputPinVM
    {
        public OutputPinVmV9(VMBase parent, string outputPinLabel) : base(parent, outputPinLabel)
        {
            DisplayContextMenu = parent is LLAFunctionBlockVM || parent is LLBFunctionBlockVM;
        }

        // Only function blocks that allow output inversion are invertable.
        public override bool Invertable
        {
            get
            {
                FunctionBlockVM parentFunct = VMParent as FunctionBlockVM;
                return parentFunct != null && parentFunct.CanInvertOutput;
            }
        }

        public override bool CheckPendingConnection()
        {
            var startPin = EditorVM.GetFirstPendingPin();
            if (startPin != null)
            {
                var fbStart = startPin.VMParent as FunctionBlockVM;
                var fbEnd = VMParent as FunctionBlockVM;
                // The start block must allow nested input and share this block's lane; otherwise
                // the base check decides.
                if (fbStart!= null && fbEnd != null && fbStart.CanNestInput && fbStart.FunctionLane == fbEnd.FunctionLane)
                {
                    bool isPassThrough = (fbEnd is LLAPassThroughVM) || (fbEnd is LLBPassThroughVM);
                    // Accepted when this block is not a pass-through and the pending pin is input
                    // 0 of the next instance, for example input 0 of instance 4 onto an output of
                    // instance 3.
                    if( startPin is InputPinVM &&
                        !isPassThrough && 
                        fbStart.InstanceID == fbEnd.InstanceID+1 &&
                        fbStart.InputPinVMs.IndexOf(startPin as InputPinVM) == 0)
                    {
                        return true;
                    }
                }
            }

            return base.CheckPendingConnection();
        }
    }
}
