/*
 * Edits a lock-control block with three settings: a latch switch encoded in the block type, a
 * chosen feedback block, and a delay. The delay is held both as one count of 50 ms steps and as
 * minute, second and millisecond parts, and a change to either side recomputes the other.
 * CollectParameters packs the feedback instance into Param2 (255 for none) and the delay into
 * Param1/Param0, and AssignParameters unpacks them. The chosen feedback's delete event is watched,
 * so deleting that block resets the choice.
 */
using System;
using System.Linq;
using System.Windows.Data;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;

namespace TORLELIX.SLE.ViewModel
{
    public class LockControlConfigVM : SMFParamsConfigVM
    {
        #region Fields
        /// <summary>
        /// Length in milliseconds of one TimeDelay step.
        /// </summary>
        private const int IntervalTime = 50;

        private FunctionBlockItemVm selectedFeedbackVm_;

        private UInt16 timeDelay_;
        private UInt16 minuteDelay_;
        private UInt16 secondDelay_;
        private UInt16 milliSecondDelay_;

        private FunctionBlockItemVm noneItem_ = new FunctionBlockItemVm(null, SafetyLogicEditorVMRes.ConfiguredFeedbacksGroupTitle);
        #endregion

        #region Constructors
        public LockControlConfigVM(FunctionBlockVM parent)
            : base(parent)
        {
            SelectedFeedback = NoneItem;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Indicate whether the latch is turned on.
        /// </summary>
        public bool IsLatchOn
        {
            get { return this.FunctionBlockVm.Type == (byte)ConstDefines.LockControlWithLatchTypeId; }
            set
            {
                // The latch has no field of its own; it switches the block between the with-latch
                // and without-latch types.
                var newType = value ? (byte)ConstDefines.LockControlWithLatchTypeId : (byte)ConstDefines.LockControlWithoutLatchTypeId;
                if (FunctionBlockVm.Type != newType)
                {
                    this.FunctionBlockVm.Type = newType;
                    OnPropertyChangedAndTriggerDirty("IsLatchOn");
                }
            }
        }

        protected override void OnFunctionBlockDelete(VMBase sender)
        {
            base.OnFunctionBlockDelete(sender);

            // Null rather than NoneItem, so the setter detaches the handler from the feedback
            // block while this block goes away.
            this.SelectedFeedback = null;
        }

        protected FunctionBlockItemVm NoneItem
        {
            get { return noneItem_; }
        }

        public ListCollectionView FeedbackList
        {
            get
            {
                // Lists every SMF-lane block of either feedback type, built again on each read.
                var configVMList = EditorVM.FBVMList.Where(e => e.FunctionLane == SafetyFunctionLane.SMF
                    && (e.Type == (Byte)ConstDefines.FeedbackTypeId || e.Type == (Byte)ConstDefines.FeedbackReuseTypeId));
                return GetNullableGroupedFunctionList(SelectedFeedback, configVMList, SafetyLogicEditorVMRes.ConfiguredFeedbacksGroupTitle, NoneItem);
            }
        }

        public FunctionBlockItemVm SelectedFeedback
        {
            get { return selectedFeedbackVm_; }
            set
            {
                if (!ReferenceEquals(selectedFeedbackVm_, value))
                {
                    // unregister old FunctionBlockVM delete event handler.
                    if (selectedFeedbackVm_ != null && selectedFeedbackVm_.FunctionBlockVm != null)
                    {
                        selectedFeedbackVm_.FunctionBlockVm.DeleteEvent -= FeedbackFunctionBlockVm_DeleteEvent;
                    }

                    selectedFeedbackVm_ = value;

                    // register new FunctionBlockVM delete event handler.
                    if (selectedFeedbackVm_ != null && selectedFeedbackVm_.FunctionBlockVm != null)
                    {
                        // Removing before adding keeps the handler subscribed only once even if it
                        // was already attached.
                        selectedFeedbackVm_.FunctionBlockVm.DeleteEvent -= FeedbackFunctionBlockVm_DeleteEvent;
                        selectedFeedbackVm_.FunctionBlockVm.DeleteEvent += FeedbackFunctionBlockVm_DeleteEvent;
                    }

                    OnPropertyChangedAndTriggerDirty("SelectedFeedback");
                }
            }
        }

        /// <summary>
        /// The delete event handler for selected feedback function block.
        /// </summary>
        /// <param name="sender"></param>
        void FeedbackFunctionBlockVm_DeleteEvent(VMBase sender)
        {
            // reset selected feedback to none.
            SelectedFeedback = NoneItem;
        }

        /// <summary>
        /// Calculated by the min/sec/ms time.
        /// </summary>
        public UInt16 TimeDelay
        {
            get { return timeDelay_; }
            set
            {
                if (timeDelay_ != value)
                {
                    timeDelay_ = value;

                    // Splits the step count into parts: 1500 steps are 75000 ms, giving 0 ms, 15 s
                    // and 1 min; the maximum of 65535 steps gives 54 min 36 s 750 ms.
                    milliSecondDelay_ = (UInt16)(value * IntervalTime % 1000);
                    secondDelay_ = (UInt16)(value * IntervalTime / 1000 % 60);
                    minuteDelay_ = (UInt16)(value * IntervalTime / 1000 / 60);

                    OnPropertyChangedAndTriggerDirty("TimeDelay");
                    OnPropertyChangedAndTriggerDirty("MinuteDelay");
                    OnPropertyChangedAndTriggerDirty("SecondDelay");
                    OnPropertyChangedAndTriggerDirty("MilliSecondDelay");
                }
            }
        }

        private void UpdateTimeDelay()
        {
            // Writes the field directly rather than through TimeDelay, so the parts just entered
            // are not recomputed. Integer division drops milliseconds below a whole step: 1 min 15
            // s 30 ms gives 75030 / 50 = 1500. In an unchecked context, a total above 65535 steps
            // wraps in the cast.
            timeDelay_ = (UInt16)(((minuteDelay_ * 60 + secondDelay_) * 1000 + milliSecondDelay_) / IntervalTime);
            OnPropertyChangedAndTriggerDirty("TimeDelay");
        }

        /// <summary>
        /// The latch function delay time of minutes.
        /// </summary>
        public UInt16 MinuteDelay
        {
            get { return minuteDelay_; }
            set
            {
                if (minuteDelay_ != value)
                {
                    minuteDelay_ = value;

                    OnPropertyChangedAndTriggerDirty("MinuteDelay");

                    UpdateTimeDelay();
                }
            }
        }

        /// <summary>
        /// The latch function delay time of seconds.
        /// </summary>
        public UInt16 SecondDelay
        {
            get { return secondDelay_; }
            set
            {
                if (secondDelay_ != value)
                {
                    secondDelay_ = value;

                    OnPropertyChangedAndTriggerDirty("SecondDelay");

                    UpdateTimeDelay();
                }
            }
        }

        /// <summary>
        /// The latch function delay time of milli seconds.
        /// </summary>
        public UInt16 MilliSecondDelay
        {
            get { return milliSecondDelay_; }
            set
            {
                if (milliSecondDelay_ != value)
                {
                    milliSecondDelay_ = value;

                    OnPropertyChangedAndTriggerDirty("MilliSecondDelay");

                    UpdateTimeDelay();
                }
            }
        }
        #endregion

        #region Private Methods

        protected override void CollectParameters()
        {
            base.CollectParameters();

            if (SelectedFeedback != null && SelectedFeedback.FunctionBlockVm != null)
            {
                // The feedback is stored by its instance ID, cast to one byte.
                this.Param2 = ((Byte)SelectedFeedback.FunctionBlockVm.InstanceID);
            }
            else
            {
                this.Param2 = 255;
            }

            // The high byte of the delay goes to Param1 and the low byte to Param0, matching
            // Param1 * 256 + Param0 in AssignParameters; 1500 (0x05DC) stores 5 and 220.
            var data = ConvertUtil.ToBigEndianBytes(TimeDelay);
            Byte param1 = data[0];
            Byte param0 = data[1];
            this.Param1 = (Byte)param1;
            this.Param0 = (Byte)param0;
        }

        protected override void AssignParameters()
        {
            base.AssignParameters();
            // With 255 the current selection is kept, which is NoneItem after construction.
            if (this.Param2 != 255)
            {
                this.SelectedFeedback = new FunctionBlockItemVm(SafetyFunctionLane.SMF, this.Param2, SafetyLogicEditorVMRes.ConfiguredFeedbacksGroupTitle, FunctionBlockVm);
            }
            // Set through the property so the minute, second and millisecond parts are rebuilt
            // from the stored value.
            this.TimeDelay = (UInt16)(this.Param1 * 256 + this.Param0);
        }
        #endregion

        /// <summary>
        /// Register delete event handler for the selected feedback when host editor is activated.
        /// </summary>
        public void RegisterSelectedFeedbackDeleteEvent()
        {
            // The remove-then-add pair prevents a second subscription when the handler is still
            // attached.
            if (selectedFeedbackVm_ != null && selectedFeedbackVm_.FunctionBlockVm != null)
            {
                selectedFeedbackVm_.FunctionBlockVm.DeleteEvent -= FeedbackFunctionBlockVm_DeleteEvent;
                selectedFeedbackVm_.FunctionBlockVm.DeleteEvent += FeedbackFunctionBlockVm_DeleteEvent;
            }
        }
    }
}
