/*
 * Mirrors the LLA base class, but with five parameter bytes held in one LLBParams object.
 * GetConfigData packs two lists from the parent LLB block, its SMF inputs and its LLA outputs,
 * into Param0 to Param4 through FWMatrixHelper, refills the stored object and returns it.
 * SetConfigData copies the five bytes back from a loaded LLBParams through the property setters.
 * The file also defines LLBParamsConfigVM, a concrete variant that allows 2 to 40 inputs.
 */
using System.Collections.Generic;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public abstract class LLBParamsConfigVMBase : LFParamsConfigVMBase
    {
        public LLBParamsConfigVMBase(FunctionBlockVM parent)
            : base(parent)
        {
            LlbParams = new LLBParams();
        }

        /// <summary>
        /// The one store behind all five properties, and the object that GetConfigData returns.
        /// </summary>
        protected LLBParams LlbParams { get; set; }

        /// <summary>
        /// Param4 and Param3 exist only at this level and are virtual so that subclasses can
        /// override them.
        /// </summary>
        public virtual byte Param4
        {
            get { return LlbParams.Param4; }
            set
            {
                if (LlbParams.Param4 != value)
                {
                    LlbParams.Param4 = value;
                    OnPropertyChanged("Param4");
                }
            }
        }

        public virtual byte Param3
        {
            get { return LlbParams.Param3; }
            set
            {
                if (LlbParams.Param3 != value)
                {
                    LlbParams.Param3 = value;
                    OnPropertyChanged("Param3");
                }
            }
        }

        public override byte Param2
        {
            get { return LlbParams.Param2; }
            set
            {
                if (LlbParams.Param2 != value)
                {
                    LlbParams.Param2 = value;
                    OnPropertyChanged("Param2");
                }
            }
        }

        public override byte Param1
        {
            get { return LlbParams.Param1; }
            set
            {
                if (LlbParams.Param1 != value)
                {
                    LlbParams.Param1 = value;
                    OnPropertyChanged("Param1");
                }
            }
        }

        public override byte Param0
        {
            get { return LlbParams.Param0; }
            set
            {
                if (LlbParams.Param0 != value)
                {
                    LlbParams.Param0 = value;
                    OnPropertyChanged("Param0");
                }
            }
        }

        public override SafetyParams GetConfigData()
        {
            var fbVm = FunctionBlockVm as LLBFunctionBlockVM;

            // Inputs and outputs are packed together, because the helper spreads both over the
            // same five bytes.
            var inputs = fbVm.SMFInstanceList;
            var outputs = fbVm.LLAInstanceList;

            byte param0;
            byte param1;
            byte param2;
            byte param3;
            byte param4;

            FWMatrixHelper.ConvertInputsListToLLBParams(inputs, outputs, out param0, out param1, out param2, out param3, out param4);
            // Direct writes to the store, so no change notifications are raised here.
            LlbParams.Type = FunctionBlockVm.Type;
            LlbParams.Param4 = param4;
            LlbParams.Param3 = param3;
            LlbParams.Param2 = param2;
            LlbParams.Param1 = param1;
            LlbParams.Param0 = param0;

            return LlbParams;
        }

        public override void SetConfigData(SafetyParams safetyParams)
        {
            var llbConfig = safetyParams as LLBParams;
            if (llbConfig != null)
            {
                // Goes through the setters, so each byte that differs raises its own change
                // notification.
                Param4 = llbConfig.Param4;
                Param3 = llbConfig.Param3;
                Param2 = llbConfig.Param2;
                Param1 = llbConfig.Param1;
                Param0 = llbConfig.Param0;

                List<byte> inputs, outputs;

                FWMatrixHelper.ConvertLLBParamsToInputsList(llbConfig.Type, llbConfig.Param0, llbConfig.Param1, llbConfig.Param2, llbConfig.Param3, llbConfig.Param4, out inputs, out outputs);
            }
        }
    }

    /// <summary>
    /// Concrete LLB configuration that allows 2 to 40 inputs.
    /// </summary>
    public class LLBParamsConfigVM : LLBParamsConfigVMBase
    {
        public LLBParamsConfigVM(FunctionBlockVM parent) : base(parent)
        {
        }

        protected override int MinInputCount
        {
            get { return 2; }
        }

        protected override int MaxInputCount
        {
            get { return 40; }
        }
    }
}
