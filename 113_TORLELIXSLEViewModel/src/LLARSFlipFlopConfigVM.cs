using System;
using TORLELIX.ContextHelper;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// RS flip-flop settings: negation of the set input (pin 0), reset input (pin 1) and output
    /// (pin 0), kept in step with the block's pins both ways.
    /// </summary>
    public class LLARSFlipFlopConfigVM : LLAParamsConfigVM
    {
        private bool isSetNegated_;

        private bool isResetNegated_;

        private bool isOutputNegated_;

        public LLARSFlipFlopConfigVM(FunctionBlockVM parent)
            : base(parent)
        {
            // Assumes the block has at least two input pins and one output pin; fewer throws here.
            this.ParentFunctionBlockVm = parent;
            //Register to intput pin changed event, used to udate the view.
            this.ParentFunctionBlockVm.InputPinVMs[0].IsInvertedChangedEventHandler += this.OnSetIsInvertedChangedEventHandler;
            this.ParentFunctionBlockVm.InputPinVMs[1].IsInvertedChangedEventHandler += this.OnResetIsInvertedChangedEventHandler;
            //Register to ouput pin changed event, used to udate the view.
            this.ParentFunctionBlockVm.OutputPinVMs[0].IsInvertedChangedEventHandler += this.OnOutputIsInvertedChangedEventHandler;
        }

        /// <summary>
        /// Cleanup model object when cancel
        /// </summary>
        protected override void Cleanup()
        {
            // Handlers are removed before base cleanup so the pins stop calling back into a
            // view-model that is being torn down.
            this.ParentFunctionBlockVm.InputPinVMs[0].IsInvertedChangedEventHandler -= this.OnSetIsInvertedChangedEventHandler;
            this.ParentFunctionBlockVm.InputPinVMs[1].IsInvertedChangedEventHandler -= this.OnResetIsInvertedChangedEventHandler;
            this.ParentFunctionBlockVm.OutputPinVMs[0].IsInvertedChangedEventHandler -= this.OnOutputIsInvertedChangedEventHandler;
            base.Cleanup();
        }

        /// <summary>
        /// Gets or sets the parent function block vm.
        /// </summary>
        /// <value>The parent function block vm.</value>
        private FunctionBlockVM ParentFunctionBlockVm { get; set; }

        /// <summary>
        /// Handles the isInvertedChangedEventHandler event of the signalInputVm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnSetIsInvertedChangedEventHandler(object sender, EventArgs eventArgs)
        {
            IOPinVMBase pinVModel = sender as IOPinVMBase;
            if (pinVModel != null)
            {
                this.IsSetNegated = pinVModel.IsInverted;
            }
        }

        /// <summary>
        /// Handles the isInvertedChangedEventHandler event of the resetInputVm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnResetIsInvertedChangedEventHandler(object sender, EventArgs eventArgs)
        {
            IOPinVMBase pinVModel = sender as IOPinVMBase;
            if (pinVModel != null)
            {
                this.IsResetNegated = pinVModel.IsInverted;
            }
        }

        /// <summary>
        /// Handles the isInvertedChangedEventHandler event of the output1VM control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void OnOutputIsInvertedChangedEventHandler(object sender, EventArgs eventArgs)
        {
            IOPinVMBase pinVModel = sender as IOPinVMBase;
            if (pinVModel != null)
            {
                this.IsOutputNegated = pinVModel.IsInverted;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is set negated.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is set negated; otherwise, <c>false</c>.
        /// </value>
        public bool IsSetNegated
        {
            get { return this.isSetNegated_; }
            set
            {
                if (this.isSetNegated_ != value)
                {
                    this.isSetNegated_ = value;
                    // Writing the pin raises its inversion-changed event, which calls back here;
                    // the equality check above stops that loop.
                    this.ParentFunctionBlockVm.InputPinVMs[0].IsInverted = value;
                    this.OnPropertyChangedAndTriggerDirty("IsSetNegated");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is reset negated.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is reset negated; otherwise, <c>false</c>.
        /// </value>
        public bool IsResetNegated
        {
            get
            {
                return this.isResetNegated_;
            }
            set
            {
                if (this.isResetNegated_ != value)
                {
                    this.isResetNegated_ = value;
                    this.ParentFunctionBlockVm.InputPinVMs[1].IsInverted = value;
                    this.OnPropertyChangedAndTriggerDirty("IsResetNegated");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is output negated.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is output negated; otherwise, <c>false</c>.
        /// </value>
        public bool IsOutputNegated
        {
            get
            {
                return this.isOutputNegated_;
            }
            set
            {
                if (this.isOutputNegated_ != value)
                {
                    this.isOutputNegated_ = value;
                    this.ParentFunctionBlockVm.OutputPinVMs[0].IsInverted = value;
                    this.OnPropertyChangedAndTriggerDirty("IsOutputNegated");
                }
            }
        }

        /// <summary>
        /// Gets the config data.
        /// </summary>
        /// <returns>config data.</returns>
        public override SafetyParams GetConfigData()
        {
            // Param2 holds the set input's config and Param1 the reset input's; an unconfigured
            // input uses the variable-terminal default.
            byte?[] inputsConfigs = this.FunctionBlockVm.InputsConfigs;
            this.LlaParams.Type = this.FunctionBlockVm.Type;
            //For the RS flipflopType, set param2 to be the upper term.
            this.LlaParams.Param2 = inputsConfigs[0] ?? ConstDefines.NonConnectionFlag;
            //For the RS flipflopType, set param1 to be the lower term.
            this.LlaParams.Param1 = inputsConfigs[1] ?? ConstDefines.NonConnectionFlag;
            // Negation flags pack into Param0; see RSFlipFlopHelper for the bit layout.
            this.LlaParams.Param0 = RSFlipFlopHelper.GetNegatedByte(this.IsSetNegated, this.IsResetNegated, this.IsOutputNegated);
            return this.LlaParams;
        }

        /// <summary>
        /// Sets the config data.
        /// </summary>
        /// <param name="safetyParams">The safety params.</param>
        public override void SetConfigData(SafetyParams safetyParams)
        {
            // The base call loads LlaParams first, so Param0 is read from the newly loaded values.
            base.SetConfigData(safetyParams);
            bool isSetNegated, isResetNegated, isOutputNegated;
            RSFlipFlopHelper.GetNegatedState(this.LlaParams.Param0, out isSetNegated, out isResetNegated, out isOutputNegated);
            this.IsSetNegated = isSetNegated;
            this.IsResetNegated = isResetNegated;
            this.IsOutputNegated = isOutputNegated;
        }
    }

    /// <summary>
    /// RSFlipFlopHelper
    /// </summary>
    internal static class RSFlipFlopHelper
    {
        private const byte Bit0Flag = 1;
        private const byte Bit1Flag = 2;
        private const byte Bit2Flag = 4;

        /// <summary>
        /// GetNegatedState
        /// </summary>
        /// <param name="param0"></param>
        /// <param name="isSetNegated"></param>
        /// <param name="isResetNegated"></param>
        /// <param name="isOutputNegated"></param>
        public static void GetNegatedState(byte param0, out bool isSetNegated, out bool isResetNegated, out bool isOutputNegated)
        {
            // Bits above bit 2 are ignored, so 0xF8 decodes as nothing negated.
            isSetNegated = (param0 & Bit0Flag) == Bit0Flag;
            isResetNegated = (param0 & Bit1Flag) == Bit1Flag;
            isOutputNegated = (param0 & Bit2Flag) == Bit2Flag;
        }

        /// <summary>
        /// GetNegatedByte
        /// </summary>
        /// <param name="isSetNegated"></param>
        /// <param name="isResetNegated"></param>
        /// <param name="isOutputNegated"></param>
        /// <returns></returns>
        public static byte GetNegatedByte(bool isSetNegated, bool isResetNegated, bool isOutputNegated)
        {
            // Only bits 0 to 2 can be set, so the result is always 0 to 7.
            byte result = 0;
            if (isSetNegated)
            {
                result |= Bit0Flag;
            }
            if (isResetNegated)
            {
                result |= Bit1Flag;
            }
            if (isOutputNegated)
            {
                result |= Bit2Flag;
            }
            return result;
        }
    }
}
