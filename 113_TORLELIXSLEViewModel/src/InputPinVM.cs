/*
 * Input-side pin: fixes PinType to Input and works on the connect lines whose input end is this
 * pin. It keeps their start points at the anchor, refuses a second incoming line on click, and
 * answers which output pin or block feeds it, directly or through an LLAPassThroughVM.
 */
using System;
using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class InputPinVM : IOPinVMBase
    {

        public InputPinVM(VMBase parent)
            :this(parent,null)
        {

        }
        /// <summary>
        /// The label may be null when the single-argument constructor is used.
        /// </summary>
        public InputPinVM(VMBase parent, string inputPinLabel)
            :base(parent)
        {
            PinType = IOPinType.Input;
            InputPinLabel = inputPinLabel;
        }


        private string inputPinLabel_;
        public string InputPinLabel
        {
            get
            {
                return inputPinLabel_;
            }
            set
            {
                inputPinLabel_ = value;
                OnPropertyChanged("InputPinLabel");
            }
        }

        public override double AnchorPointX
        {
            get
            {
                return anchorPointX_;
            }
            set
            {
                // Changes below 1e-06 are ignored; otherwise each line entering this pin gets a
                // new StartPoint. When X and Y both change, as in OnClicked, the X setter builds
                // points with the old Y and the Y setter then rebuilds them with both new values.
                if (Math.Abs(anchorPointX_ - value) >= 1e-06)
                {
                    anchorPointX_ = value;
                    List<ConnectLineVM> ls = EditorVM.ConnectLineVMList.FindAll(c =>
                    {
                        return c.VMInputID == VMID;
                    });
                    if (ls != null)
                    {
                        ls.ForEach(c =>
                        {
                            c.StartPoint = new ConnectLinePointVM(AnchorPointX, AnchorPointY, c);
                        });
                    }
                }
            }
        }
               

        public override double AnchorPointY
        {
            get
            {
                return anchorPointY_;
            }
            set
            {
                if (Math.Abs(anchorPointY_ - value) >= 1e-06)
                {
                    anchorPointY_ = value;
                    List<ConnectLineVM> ls = EditorVM.ConnectLineVMList.FindAll(c =>
                    {
                        return c.VMInputID == VMID;
                    });
                    if (ls != null)
                    {
                        ls.ForEach(c =>
                        {
                            c.StartPoint = new ConnectLinePointVM(AnchorPointX, AnchorPointY, c);
                        });
                    }
                 
                }
            }
        }

        /// <summary>
        /// On top of the base rules: the block must not be in the SMF lane, the pin must have no
        /// incoming line yet, and if a pin is pending its block's FunctionLane must be lower than
        /// this block's; equal lanes are rejected.
        /// </summary>
        public override bool CheckPendingConnection()
        {
            if (!base.CheckPendingConnection())
            {
                return false;
            }

            if (VMParent is FunctionBlockVM && (VMParent as FunctionBlockVM).FunctionLane == SafetyFunctionLane.SMF)
            {
                return false;
            }

            // An input accepts a single source, so any existing line into this pin blocks another.
            if (EditorVM.ConnectLineVMList.Find(c =>
            {
                return c.VMInputID == VMID;
            }) != null)
            {
                return false;
            }
            //Check the lines located
            IOPinVMBase firstPendingPin = EditorVM.GetFirstPendingPin();
            if (firstPendingPin != null)
            {
                FunctionBlockVM fbvmout = firstPendingPin.VMParent as FunctionBlockVM;
                FunctionBlockVM fbvmin = VMParent as FunctionBlockVM;
                if (fbvmin != null && fbvmout != null && 
                    fbvmout.FunctionLane >= fbvmin.FunctionLane)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// get inputpin conncted outputpin
        /// </summary>
        public OutputPinVM GetConnectedOutputPinVM()
        {
            // Null with no line; otherwise the output end of the first line in ConnectLines.
            if (ConnectLines.Count == 0)
            {
                return null;
            }
            return ConnectLines[0].VMOutput;
        }

        public override bool IsConnectWithDirectly(IOPinVMBase ioPinVM)
        {
            // An input can only be fed by an output, so another input is never directly connected.
            if (ioPinVM is InputPinVM)
            {
                return false;
            }

            ConnectLineVM clvm = EditorVM.ConnectLineVMList.Find(line =>
            {
                return line.VMInput.VMID == this.VMID && line.VMOutput.VMID == ioPinVM.VMID;
            });

            return clvm != null;
        }

        /// <summary>
        /// Only pins on SOF-lane blocks qualify; true when some LLAPassThroughVM feeds this pin and
        /// itself connects directly to fbVm, found by scanning every block in the editor.
        /// </summary>
        public override bool IsConnectWithFunctionBlockByLLAPassthrough(FunctionBlockVM fbVm)
        {
            if (fbVm == null)
                return false;
            FunctionBlockVM selfnFb = VMParent as FunctionBlockVM;

            if (selfnFb == null || selfnFb.FunctionLane != SafetyFunctionLane.SOF)
            {
                return false;
            }

            List<FunctionBlockVM> LLAPassThroughs = EditorVM.FBVMList.FindAll(fb =>
			{
				return fb is LLAPassThroughVM;
			});

            foreach (FunctionBlockVM llav in LLAPassThroughs)
            {
                if (IsConnectWithFunctionBlockDirectly(llav)
                    && llav.IsConnectWithDirectly(fbVm))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Matches by VMID: true when any line into this pin starts on a pin whose parent block has
        /// fbVm's VMID.
        /// </summary>
        public override bool IsConnectWithFunctionBlockDirectly(FunctionBlockVM fbVm)
        {
            if (fbVm == null)
                return false;
            List<ConnectLineVM> lines = EditorVM.ConnectLineVMList.FindAll(i =>
            {
                return i.VMInput.VMID == this.VMID;
            });
            foreach (ConnectLineVM line in lines)
            {
                FunctionBlockVM tagetFb = line.VMOutput.VMParent as FunctionBlockVM;
                if (tagetFb != null && tagetFb.VMID == fbVm.VMID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Read from the parent block on each access, -1 without one; assignments go to the
        /// inherited setter, whose stored value this getter doesn't read.
        /// </summary>
        public override int InstanceID 
        {
            get
            {
                FunctionBlockVM fbVM = VMParent as FunctionBlockVM;
                if (fbVM != null)
                    return fbVM.InstanceID;

                return -1;
            }
        }
    }
}
