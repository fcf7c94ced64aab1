/*
 * View-model base for a pin on a function block or terminal, driving the editor's two-click
 * connection workflow. OnClicked sends a click down one of two paths: clicking the first pending
 * pin again cancels the pending state. Otherwise CheckPendingConnection decides whether the pin
 * may join the editor's pending pins, and once a second pending pin exists the editor draws the
 * line. State is recomputed from the editor's connect-line list and pending pins, and each State
 * change refreshes PinBackground and raises PropertyChanged and StateChangedEventHandler.
 * Subclasses supply direction-specific connection queries, which IsWillBuildCircle uses to reject
 * lines through an LLAPassThroughVM that would give an output a second path to a block.
 */
using System;
using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Logger;
using System.Reflection;
using TORLELIX.Utility;

namespace TORLELIX.SLE.ViewModel
{
    public abstract class IOPinVMBase : VMBase, IIOPinVM
    {
        /// <summary>
        /// Static, so one logger is shared by every pin of every subclass; Logger fills it on first
        /// use.
        /// </summary>
        private static GSRLogger logger;
        protected static GSRLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    //to get the declaring class type(runtime exact class type problem)
                    logger = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }

        #region Event Handler
        /// <summary>
        /// Raised after a State change, once PinBackground and the "State" notification have
        /// already been updated.
        /// </summary>
        public event EventHandler StateChangedEventHandler;

        protected void OnStateChanged()
        {
            if (StateChangedEventHandler != null)
            {
                StateChangedEventHandler(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Raised after IsInverted changes; unlike State, that change also marks the document
        /// dirty.
        /// </summary>
        public event EventHandler IsInvertedChangedEventHandler;

        protected void OnIsInvertedChanged()
        {
            if (IsInvertedChangedEventHandler != null)
            {
                IsInvertedChangedEventHandler(this, EventArgs.Empty);
            }
        }
        #endregion

        private IOPinType pinType_;
        public IOPinType PinType
        {
            get
            {
                return pinType_;
            }
            set
            {
                pinType_ = value;
            }
        }
        /// <summary>
        /// Backing fields for the InputPinVM and OutputPinVM overrides; the base auto-properties
        /// keep separate storage and never read these.
        /// </summary>
        protected double anchorPointX_;
        public virtual double AnchorPointX
        {
            get;
            set;
        }

        protected double anchorPointY_;
        public virtual double AnchorPointY
        {
            get;
            set;
        }

        private IOPinState state_;
        public IOPinState State
        {
            get
            {
                return state_;
            }
            set
            {
                // Assigning the current value does nothing, so no background refresh and no
                // events; the background is set before notifying so listeners see a matching
                // PinBackground.
                if (state_ != value)
                {
                    state_ = value;
                    UpdatePinBackground(value);
                    OnPropertyChanged("State");
                    OnStateChanged();
                }
            }
        }

        private bool isInverted_;
        public bool IsInverted
        {
            get
            {
                return isInverted_;
            }
            set
            {
                if (isInverted_ != value)
                {
                    isInverted_ = value;
                    // Inversion is part of the saved diagram and so triggers dirty, while State is
                    // display-only and uses plain OnPropertyChanged.
                    OnPropertyChangedAndTriggerDirty("IsInverted");
                    OnIsInvertedChanged();
                }
            }
        }

        private string pinBackground_;
        public string PinBackground
        {
            get
            {
                return pinBackground_;
            }
            set
            {
                // Ordinal comparison; an unchanged brush string raises no notification.
                if(!StringExtensions.EqualsOrdinal(pinBackground_,value))
                {
                    pinBackground_ = value;
                    OnPropertyChanged("PinBackground");
                }
            }
        }

        public IOPinVMBase(VMBase parent)
            : base(parent)
        {
            // When the owning block is deleted this pin is removed from the editor's pending pins,
            // so no pending reference to a deleted block remains.
            VMParent.DeleteEvent += new DeleteEventHandler(FunctionBlockDelete);
            // Goes through the setter, which only updates PinBackground if the value differs from
            // the field's initial value.
            State = IOPinState.Default;
            DisplayContextMenu = false;
        }

        /// <summary>
        /// Maps a state to a brush string; any state without a case yields null, which clears the
        /// background.
        /// </summary>
        private void UpdatePinBackground(IOPinState pinState)
        {
            string brush = null;
            switch (pinState)
            {
                case IOPinState.Default:
                    brush = "#007DFF";
                    break;
                case IOPinState.Selected:
                    brush = "#C3C3C3";
                    break;
                case IOPinState.Connected:
                    brush = "#787878";
                    break;
                default:
                    break;
            }
            PinBackground = brush;
        }
        /// <summary>
        /// Mirrors OnClicked: Hand when a click would cancel (this is the first pending pin) or
        /// would be accepted, No otherwise, including whenever editing is disabled.
        /// </summary>
        public virtual PinCursorStyle CursorStyle
        {
            get
            {
                if (!IsEditEnabled)
                {
                    return PinCursorStyle.No;
                }
                IOPinVMBase firstPin = EditorVM.GetFirstPendingPin();
                if (firstPin == this || CheckPendingConnection())
                {
                    return PinCursorStyle.Hand;
                }
                return PinCursorStyle.No;
            }
        }

        /// <summary>
        /// Builds a new list on every read by scanning all editor lines for either end matching
        /// this pin's VMID.
        /// </summary>
        public List<ConnectLineVM> ConnectLines
        {
            get
            {
                return EditorVM.ConnectLineVMList.FindAll(c =>
                {
                    return c.VMInputID == VMID || c.VMOutputID == VMID;
                });
            }
        }

        public virtual bool Invertable
        {
            get
            {
                return false;
            }
        }

        public void OnDeleteConnectLine(VMBase sender)
        {
            UpdateState();
        }

        /// <summary>
        /// Default with no lines, Connected with at least one, and then Selected overrides both if
        /// this pin is the first pending pin; e.g. a connected pin that was just clicked shows
        /// Selected.
        /// </summary>
        public void UpdateState()
        {
            List<ConnectLineVM> lines = EditorVM.ConnectLineVMList.FindAll(c =>
            {
                return c.VMInputID == VMID || c.VMOutputID == VMID;
            });
            if (lines == null || lines.Count == 0)
            {
                State = IOPinState.Default;
            }
            else
            {
                State = IOPinState.Connected;
            }
            IOPinVMBase firstPin = EditorVM.GetFirstPendingPin();
            if (firstPin != null && firstPin.VMID == VMID)
            {
                State = IOPinState.Selected;
            }
        }

        public void OnClicked(double posX, double posY)
        {
            if (!IsEditEnabled)
            {
                return;
            }
            // The anchor is set before any pending logic, so lines attached to this pin are moved
            // to the click position first.
            AnchorPointX = posX;
            AnchorPointY = posY;
            IOPinVMBase firstPin = EditorVM.GetFirstPendingPin();
            if (firstPin == this)
            {
                //Cancelled the pending actions and the previous pending connection
                EditorVM.ClearPendingPins();
                UpdateState();
            }
            else
            {
                //CheckPendingConnection
                bool isValidClicked = CheckPendingConnection();
                if (isValidClicked)
                {
                    // A second pending pin means the pair is complete and the editor draws the
                    // line between them.
                    EditorVM.AddPendingPin(this);
                    if (EditorVM.GetSecondPendingPin() != null)
                    {
                        EditorVM.DrawConnection();
                    }
                }
                // Recomputed after the editor acted, so State reflects whatever the pending list
                // and line list now hold.
                UpdateState();
            }
        }

        /// <summary>
        /// Checks in order: editing enabled, parent not a terminal, manual connect allowed, then
        /// either nothing is pending (this pin would become the first) or CanDrawConnectionWith
        /// accepts the first pending pin; subclasses add lane and occupancy rules after this
        /// passes.
        /// </summary>
        public virtual bool CheckPendingConnection()
        {
            if (!IsEditEnabled)
            {
                return false;
            }

            // Pins on terminals can never be picked by a click.
            if (VMParent is TerminalVMBase)
			{
				return false;
			}

            if(!AllowManualConnect)
            {
                return false;
            }

            IOPinVMBase firstPin = EditorVM.GetFirstPendingPin();
            return firstPin == null || CanDrawConnectionWith(firstPin);
        }

        public virtual bool AllowManualConnect
        {
            get
            {
                // Permission granted by the parent block wins; the setter only changes the pin's
                // own flag, so it cannot withdraw block-level permission.
                if (VMParent is FunctionBlockVM)
                {
                    FunctionBlockVM fbVm = VMParent as FunctionBlockVM;
                    if(fbVm.AllowManualConnect)
                    {
                        return true;
                    }
                }
                return allowManualConnect_;
            }
            set
            {
                allowManualConnect_ = value;
            }
        }
        protected bool allowManualConnect_ = false;

        public abstract bool IsConnectWithFunctionBlockDirectly(FunctionBlockVM fbVm);

        public bool IsConnectWithFunctionBlock(FunctionBlockVM fbVm)
        {
            // Direct lines are checked first; the LLAPassThroughVM route is only searched when
            // there is none.
            if (IsConnectWithFunctionBlockDirectly(fbVm))
                return true;

            return IsConnectWithFunctionBlockByLLAPassthrough(fbVm);
        }

        public abstract bool IsConnectWithFunctionBlockByLLAPassthrough(FunctionBlockVM fbVm);

        public abstract bool IsConnectWithDirectly(IOPinVMBase ioPinVM);

        protected virtual bool CanDrawConnectionWith(IOPinVMBase pinVm)
		{
			// Rejects a null pin, a pin of the same PinType (input to input or output to output),
			// pins not both on a FunctionBlockVM, lane pairs the other block refuses, and
			// connections that IsWillBuildCircle flags.
			if (pinVm == null)
			{
				return false;
			}
			if (pinVm.PinType == PinType)
			{
				return false;
			}
            FunctionBlockVM pinFB = pinVm.VMParent as FunctionBlockVM;
            FunctionBlockVM fbVM = VMParent as FunctionBlockVM;


            if (pinFB == null || fbVM == null)
            {
                return false;
            }

            //connection check between the lane
            if (!pinFB.CanDrawConnectionWith(fbVM))
            {
                return false;
            }

            // Argument order doesn't matter here, since IsWillBuildCircle sorts the pair by which
            // pin is an InputPinVM.
            if ( IsWillBuildCircle(this, pinVm))
            {
                return false;
            }

            return true;
		}

        /// <summary>
        /// If LLAPassthru's all input equal to one or the all other input,and there is meet OutputPinVM.IsConnect(FB) == true,
        /// when the line connection between input pin and output pin,circle will be build,
        /// so need to determine whether connection will build circle
        /// only compare the value for LLAPassthrough not other,
        /// </summary>
        protected bool IsWillBuildCircle(IOPinVMBase first, IOPinVMBase second)
        {
            // If second is an InputPinVM the pair is (first = output side, second = input side),
            // otherwise reversed; op stays null when the output-side pin is not an OutputPinVM.
            OutputPinVM op = null;
            FunctionBlockVM parentOfInput = null;
            FunctionBlockVM parentOfOutput = null;

            if (second is InputPinVM)
            {
                parentOfInput = second.VMParent as FunctionBlockVM;
                op = first as OutputPinVM;
                parentOfOutput = first.VMParent as FunctionBlockVM;
            }
            else
            {
                parentOfInput = first.VMParent as FunctionBlockVM;
                op = second as OutputPinVM;
                parentOfOutput = second.VMParent as FunctionBlockVM;
            }

            // New line goes into a passthrough: reject if the output pin already reaches, directly
            // or via a passthrough, any block the passthrough feeds; e.g. O already feeds B and
            // passthrough P feeds B, so O to P would give O a second path to B.
            if (parentOfInput is LLAPassThroughVM)
            {
                foreach (ConnectLineVM clvm in parentOfInput.OutputLines)
                {
                    if (op != null && op.IsConnectWithFunctionBlock(clvm.VMInput.VMParent as FunctionBlockVM))
                    {
                        return true;
                    }
                }
            }
            else if(parentOfOutput is LLAPassThroughVM)
            {
                // New line comes out of a passthrough: reject if any output already feeding the
                // passthrough also reaches the target input's block.
                foreach(ConnectLineVM clvm in parentOfOutput.InputLines)
                {
                    IOPinVMBase tempPin = clvm.VMOutput;
                    if(tempPin != null && tempPin.IsConnectWithFunctionBlock(parentOfInput))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void FunctionBlockDelete(VMBase sender)
        {
            // Keeps the pending list free of pins whose block is gone; InternalDelete does the
            // same when the pin itself is deleted.
            EditorVM.RemovePendingPin(this);
        }
        protected override void InternalDelete()
        {
            EditorVM.RemovePendingPin(this);
        }

        /// <summary>
        /// Plain stored value here; both subclasses override it to derive the id from the parent
        /// block.
        /// </summary>
        public virtual int InstanceID
        {
            get;
            set;
        }

    }
}
