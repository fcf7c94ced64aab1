using System.Collections.Generic;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Base for logic function editors with a variable number of inputs in the range MinInputCount
    /// to MaxInputCount inclusive.
    /// </summary>
    public abstract class LFParamsConfigVMBase : FBParamsConfigVMBase
    {
        List<int> inputsNumbers_ = new List<int>();

        /// <summary>
        /// Gets the minimum input count.
        /// </summary>
        /// <value>
        /// The minimum input count.
        /// </value>
        protected abstract int MinInputCount { get; }
        /// <summary>
        /// Gets the maximum input count.
        /// </summary>
        /// <value>
        /// The maximum input count.
        /// </value>
        protected abstract int MaxInputCount { get; }

        public abstract byte Param2 { get; set; }

        public abstract byte Param1 { get; set; }

        public abstract byte Param0 { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LFParamsConfigVMBase" /> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <exception cref="GsrException"></exception>
        public LFParamsConfigVMBase(FunctionBlockVM parent) : base(parent)
        {
            //set default

            for (int i = MinInputCount; i <= MaxInputCount; i++)
            {
                // e.g. min 2, max 24 gives the 23 choices 2 to 24.
                inputsNumbers_.Add(i);
            }

            // Also sets the block's input pin count, since the field starts at 0 and differs from
            // the minimum.
            SelectedInputNumber = MinInputCount;
        }

        public List<int> InputsNumbers
        {
            get { return inputsNumbers_; }
        }

        int selectedInputNumber_;
        public int SelectedInputNumber
        {
            get { return selectedInputNumber_; }
            set
            {
                if (selectedInputNumber_ != value)
                {
                    selectedInputNumber_ = value;
                    // The block's pin count follows the selection before listeners are told.
                    FunctionBlockVm.InputPinCount = value;

                    OnPropertyChangedAndTriggerDirty("SelectedInputNumber");
                }
            }
        }

        /// <summary>
        /// Gets or sets the inputs count.
        /// </summary>
        /// <value>
        /// The inputs count.
        /// </value>
        protected int InputsCount { get; set; }

        /// <summary>
        /// Converts the type of from list to byte array.
        /// </summary>
        /// <param name="src">The SRC.</param>
        /// <returns></returns>
        protected byte?[] ConvertFromListToNullableArray(List<byte> src)
        {
            byte?[] array = new byte?[src.Count];
            for (int i = 0; i < src.Count; i++)
            {
                // Each byte becomes a non-null element; the length equals the source count.
                array[i] = src[i];
            }
            return array;
        }
    }
}
