/*
 * Keeps one LLAParams object as the store behind Param0 to Param2. GetConfigData refills that
 * object from the parent LLA block's SMF instance list and returns it. SetConfigData copies the
 * three bytes back from a loaded LLAParams.
 */
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public abstract class LLAParamsConfigVMBase : LFParamsConfigVMBase
    {
        public LLAParamsConfigVMBase(FunctionBlockVM parent)
            : base(parent)
        {
            LlaParams = new LLAParams();
        }

        /// <summary>
        /// The same object is read by the properties and returned to callers, so later edits here
        /// show through a reference returned earlier.
        /// </summary>
        protected LLAParams LlaParams { get; set; }

        public override byte Param2
        {
            get { return LlaParams.Param2; }
            set
            {
                if (LlaParams.Param2 != value)
                {
                    LlaParams.Param2 = value;
                    OnPropertyChanged("Param2");
                }
            }
        }

        public override byte Param1
        {
            get { return LlaParams.Param1; }
            set
            {
                if (LlaParams.Param1 != value)
                {
                    LlaParams.Param1 = value;
                    OnPropertyChanged("Param1");
                }
            }
        }

        public override byte Param0
        {
            get { return LlaParams.Param0; }
            set
            {
                if (LlaParams.Param0 != value)
                {
                    LlaParams.Param0 = value;
                    OnPropertyChanged("Param0");
                }
            }
        }

        public override SafetyParams GetConfigData()
        {
            // Throws GsrException when the parent is not an LLA block.
            var fbVm = FunctionBlockVm as LLAFunctionBlockVM;
            if (fbVm == null)
            {
                throw new GsrException(typeof(LLAParamsConfigVMBase).Name, "The parent is not LLA function block");
            }
            var smfInstanceList = fbVm.SMFInstanceList;

            byte param0;
            byte param1;
            byte param2;

            // The helper packs the instance list into the three parameter bytes.
            FWMatrixHelper.ConvertSMFListToLLAParams(smfInstanceList, out param0, out param1, out param2);
            // These writes bypass the property setters, so no change notifications are raised.
            LlaParams.Type = FunctionBlockVm.Type;
            LlaParams.Param2 = param2;
            LlaParams.Param1 = param1;
            LlaParams.Param0 = param0;

            return LlaParams;
        }

        public override void SetConfigData(SafetyParams safetyParams)
        {
            // Any other params type is ignored, and the current values are kept.
            LLAParams llaConfig = safetyParams as LLAParams;
            if (llaConfig != null)
            {
                Param2 = llaConfig.Param2;
                Param1 = llaConfig.Param1;
                Param0 = llaConfig.Param0;
            }
        }
    }
}
