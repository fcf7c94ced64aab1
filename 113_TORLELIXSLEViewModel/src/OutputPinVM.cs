/*
 * Output-side pin: fixes PinType to Output and works on the connect lines whose output end is this
 * pin. It keeps their end points, branch points and branch length in step with this pin. It also
 * answers which blocks it feeds directly or through an LLAPassThroughVM. Its click rule mirrors
 * InputPinVM with the lane comparison reversed and no limit on outgoing lines.
 */
using System;
using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class OutputPinVM : IOPinVMBase
    {
        /// <summary>
        /// -1 means not yet resolved; the getter fills it from the parent block on first read.
        /// </summary>
        protected int instanceId_ = -1;
        public OutputPinVM(VMBase parent)
            : this(parent,null)
        {
        }
        public OutputPinVM(VMBase parent,string outputPinLabel)
            :base(parent)
        {
            //Init;
            PinType = IOPinType.Output;
            OutputPinLabel = outputPinLabel;
        }

         
        private string outputPinLabel_;
        public string OutputPinLabel
        {
             get
            {
                return outputPinLabel_;
            }
            set
            {
                outputPinLabel_ = value;
                OnPropertyChanged("OutputPinLabel");
            }
        }

        public override int InstanceID
        { 
            get 
            { 
                // Once resolved the value is cached; without a FunctionBlockVM parent it stays -1
                // and is re-checked on each read, and a set value other than -1 overrides the
                // parent's id.
                if(instanceId_ == -1)
                {
                    FunctionBlockVM fbVM = VMParent as FunctionBlockVM;
                    if(fbVM != null)
                    {
                        instanceId_ = fbVM.InstanceID;
                    }
                }
                return instanceId_;
            }
            set
            {
                instanceId_ = value;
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
                // One output can feed several lines, so every outgoing line gets a new EndPoint
                // and the editor then recomputes the branch point shared by them.
                if (Math.Abs(anchorPointX_ - value) >= 1e-06)
                {
                    anchorPointX_ = value;
                    List<ConnectLineVM> ls = new List<ConnectLineVM>();
                    ls = EditorVM.ConnectLineVMList.FindAll(c =>
                        {
                            return c.VMOutputID == VMID;
                        });
                    ls.ForEach(c =>
                        {
                            c.EndPoint = new ConnectLinePointVM(AnchorPointX, AnchorPointY, c);
                        });
                    EditorVM.UpdateBranchPoint(this);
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
                            return c.VMOutputID == VMID;
                        });
                    if (ls != null)
                    {
                        ls.ForEach(c =>
                       {
                           c.EndPoint = new ConnectLinePointVM(AnchorPointX, AnchorPointY, c);
                       });
                    }
                    EditorVM.UpdateBranchPoint(this);
                }
            }
        }

        private float branchLengthPercent_;
        public float BranchLengthPercent
        {
            get
            {
                return branchLengthPercent_;
            }
            set
            {
                // Copied to every outgoing line, so all branches from this output share one branch
                // length.
                if (Math.Abs(branchLengthPercent_ - value) >= 1e-06)
                {
                    branchLengthPercent_ = value;
                     List<ConnectLineVM> ls = EditorVM.ConnectLineVMList.FindAll(c =>
                        {
                            return c.VMOutputID == VMID;
                        });
                     if (ls != null)
                     {
                         ls.ForEach(c =>
                         {
                             c.BranchLengthPercent = branchLengthPercent_;
                         });
                     }
                }
            }
        }

        /// <summary>
        /// On top of the base rules: the block must not be in the SOF lane, and if a pin is pending
        /// its block's FunctionLane must be higher than this block's, so equal lanes are rejected.
        /// </summary>
        public override bool CheckPendingConnection()
        {
            if (!base.CheckPendingConnection())
            {
                return false;
            }

            if (VMParent is FunctionBlockVM && (VMParent as FunctionBlockVM ).FunctionLane  == SafetyFunctionLane.SOF)
            {
                return false;
            }

             IOPinVMBase firstPendingPin = EditorVM.GetFirstPendingPin();
             if (firstPendingPin != null)
             {
                FunctionBlockVM fbvmin = firstPendingPin.VMParent as FunctionBlockVM;
                FunctionBlockVM fbvmout = VMParent as FunctionBlockVM;
                if (fbvmin != null && fbvmout != null &&
                    fbvmin.FunctionLane <= fbvmout.FunctionLane)
                {
                    return false;
                }
             }
            return true;
        }
        public override bool IsConnectWithDirectly(IOPinVMBase ioPinVM)
        {
            // An output only feeds inputs, so another output is never directly connected.
            if(ioPinVM is OutputPinVM)
            {
                return false;
            }
            
            ConnectLineVM clvm = EditorVM.ConnectLineVMList.Find(line =>
            {
                return line.VMOutput.VMID == this.VMID && line.VMInput.VMID == ioPinVM.VMID;
            });

            return clvm != null;
        }

        /// <summary>
        /// Only pins on SMF-lane blocks qualify; true when this pin feeds some LLAPassThroughVM
        /// that connects directly to fbVm.
        /// </summary>
        public override bool IsConnectWithFunctionBlockByLLAPassthrough(FunctionBlockVM fbVm)
        {
            if (fbVm == null)
                return false;
            FunctionBlockVM selfnFb = VMParent as FunctionBlockVM;

            if(selfnFb == null || selfnFb.FunctionLane != SafetyFunctionLane.SMF)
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
        /// Matches by VMID: true when any line out of this pin ends on a pin whose parent block has
        /// fbVm's VMID.
        /// </summary>
        public override bool IsConnectWithFunctionBlockDirectly(FunctionBlockVM fbVm)
        {
            if (fbVm == null)
                return false;
            List<ConnectLineVM> lines = EditorVM.ConnectLineVMList.FindAll(i =>
            {
                return i.VMOutput.VMID == this.VMID;
            });
            foreach (ConnectLineVM line in lines)
            {
                FunctionBlockVM tagetFb = line.VMInput.VMParent as FunctionBlockVM;
                if (tagetFb != null && tagetFb.VMID == fbVm.VMID)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
