using System;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// RS flip-flop editor: set is input pin 0, reset is input pin 1, and the output is output pin
    /// 0.
    /// </summary>
    public class LLBRSFlipFlopConfigVM : LLBParamsConfigVM
    {
        private bool isSetNegated_;
        private bool isResetNegated_;
        private bool isOutputNegated_;

        public LLBRSFlipFlopConfigVM(FunctionBlockVM parent)
            : base(parent)
        {
            ParentFunctionBlockVm = parent;
            // The block must already have two input pins and one output pin when this runs, or the
            // indexing throws.
            ParentFunctionBlockVm.InputPinVMs[0].IsInvertedChangedEventHandler += OnSetIsInvertedChangedEventHandler;
            ParentFunctionBlockVm.InputPinVMs[1].IsInvertedChangedEventHandler += OnResetIsInvertedChangedEventHandler;
            ParentFunctionBlockVm.OutputPinVMs[0].IsInvertedChangedEventHandler += OnOutputIsInvertedChangedEventHandler;
        }

        protected override void Cleanup()
        {
            // Handlers are removed before base cleanup, while the parent reference is still
            // usable.
            ParentFunctionBlockVm.InputPinVMs[0].IsInvertedChangedEventHandler -= OnSetIsInvertedChangedEventHandler;
            ParentFunctionBlockVm.InputPinVMs[1].IsInvertedChangedEventHandler -= OnResetIsInvertedChangedEventHandler;
            ParentFunctionBlockVm.OutputPinVMs[0].IsInvertedChangedEventHandler -= OnOutputIsInvertedChangedEventHandler;

            base.Cleanup();
        }

        private FunctionBlockVM ParentFunctionBlockVm { get; set; }

        /// <summary>
        /// Handles the IsInvertedChangedEventHandler event of the Set InputPinVM control.
        /// VID 630280 The negated attribute of this function's pins must be synchronized with the negated state of the pins itself.
        /// In this way, the configured state of the input is marked correctly. 
        /// When there is no connected component which corresponds to this input pin, we need to use the negated state of this function pin as its DIP value.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnSetIsInvertedChangedEventHandler(object sender,EventArgs eventArgs)
        {
            var pinVm = sender as IOPinVMBase;

            if (pinVm != null)
            {
                    // Assigning the same state back to the pin makes the setter stop at its
                    // equality check, so the two events do not loop.
                    IsSetNegated = pinVm.IsInverted;
            }
        }

        /// <summary>
        /// Handles the IsInvertedChangedEventHandler event of the Reset InputPinVM control.
        /// VID 630280 The negated attribute of this function's pins must be synchronized with the negated state of the pins itself.
        /// In this way, the configured state of the input is marked correctly. 
        /// When there is no connected component which corresponds to this input pin, we need to use the negated state of this function pin as its DIP value.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnResetIsInvertedChangedEventHandler(object sender, EventArgs eventArgs)
        {
            var pinVm = sender as IOPinVMBase;

            if (pinVm != null)
            {
                IsResetNegated = pinVm.IsInverted;
            }
        }

        ///VID 630280 The negated attribute of this function's pins must be synchronized with the negated state of the pins itself.
        /// In this way, the configured state of the input is marked correctly. 
        /// When there is no connected component which corresponds to this input pin, we need to use the negated state of this function pin as its DIP value.
      
        private void OnOutputIsInvertedChangedEventHandler(object sender, EventArgs eventArgs)
        {
            var pinVm = sender as IOPinVMBase;

            if (pinVm != null)
            {
                    IsOutputNegated = pinVm.IsInverted;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating if the set input is negated.
        /// </summary> 
        public bool IsSetNegated
        {
            get { return isSetNegated_; }
            set
            {
                if (isSetNegated_ != value)
                {
                    isSetNegated_ = value;
                    // Pushing the value to the pin raises the pin's change event, which reports
                    // the same value back here and stops.
                    ParentFunctionBlockVm.InputPinVMs[0].IsInverted = value;
                   OnPropertyChangedAndTriggerDirty("IsSetNegated");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if the reset input is negated.
        /// </summary>       
        public bool IsResetNegated
        {
            get { return isResetNegated_; }
            set
            {
                if (isResetNegated_ != value)
                {
                    isResetNegated_ = value;
                    ParentFunctionBlockVm.InputPinVMs[1].IsInverted = value;
                    OnPropertyChangedAndTriggerDirty("IsResetNegated");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating if the output is negated.
        /// </summary>       
        public bool IsOutputNegated
        {
            get { return isOutputNegated_; }
            set
            {
                if (isOutputNegated_ != value)
                {
                    isOutputNegated_ = value;
                    ParentFunctionBlockVm.OutputPinVMs[0].IsInverted = value;
                    OnPropertyChangedAndTriggerDirty("IsOutputNegated");
                }
            }
        }

        /// <inheritdoc />
        public override SafetyParams GetConfigData()
        {
            // Param0 to Param2 are written here; Param3 and Param4 keep whatever they held before.
            LlbParams.Type = FunctionBlockVm.Type;
            LlbParams.Param2 = GetInputParamValue(0);
            LlbParams.Param1 = GetInputParamValue(1);
            LlbParams.Param0 = RSFlipFlopHelper.GetNegatedByte(IsSetNegated, IsResetNegated, IsOutputNegated);

            return LlbParams;
        }

        /// <summary>
        /// Gets the input parameter value.
        /// </summary>
        /// <param name="pinIndex">Index of the pin.</param>
        /// <returns></returns>
        /// <exception cref="GsrException"></exception>
        private byte GetInputParamValue(short pinIndex)
        {

            var fbVm = FunctionBlockVm as LLBFunctionBlockVM;
            if (fbVm == null)
            {
                throw new GsrException(typeof(LLBRSFlipFlopConfigVM).Name, "The parent function block VM is not LLB");
            }
            var inputPinVm = fbVm.InputPinVMs[pinIndex]; // for the llb, the input pin count must be 2
            var outputPinVm = inputPinVm.GetConnectedOutputPinVM();
            if (outputPinVm != null)
            {
                var owner = outputPinVm.VMParent;
                if (owner is LLAPassThroughVM)
                {
                    var passThroughVm = owner as LLAPassThroughVM;
                    var count = passThroughVm.InputLines.Count;
                    if (count > 0) // must be one
                    {
                        // Through a pass-through the id of the block behind its first input line
                        // is used.
                        return (byte)passThroughVm.InputLines[0].VMOutput.InstanceID;
                    }
                }
                else if (owner is LLAFunctionBlockVM)
                {
                    // LLA outputs are offset by 24, e.g. output instance 3 gives 27.
                    return (byte)(outputPinVm.InstanceID + 24);
                }
            }
            return 254;
        }


        public override void SetConfigData(SafetyParams safetyParams)
        {
            // Base call loads all five bytes first; the negation flags are then decoded from
            // Param0.
            base.SetConfigData(safetyParams);

            bool isSetNegated;
            bool isResetNegated;
            bool isOutputNegated;

            RSFlipFlopHelper.GetNegatedState(LlbParams.Param0, out isSetNegated, out isResetNegated, out isOutputNegated);
            IsSetNegated = isSetNegated;
            IsResetNegated = isResetNegated;
            IsOutputNegated = isOutputNegated;
        }
    }
}
