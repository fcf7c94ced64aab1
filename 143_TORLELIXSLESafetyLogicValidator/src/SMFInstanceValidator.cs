/*
 * Validates one safety mode function instance by adding SMF-specific checks to the base pass.
 * These cover unassigned input terminals, missing test sources and unassigned outputs, plus extra
 * parameter rules for the feedback, restart interlock and reset interlock types. The function
 * block definition is found through the instance's extra parameters and their unique ID, while
 * feedback blocks take their inputs from terminal information in the model's extra data. All
 * errors go to column 0, usually on the row given by GetRowIndex, which subclasses override to
 * group related instances.
 */
using System;
using System.Collections.Generic;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;


namespace TORLELIX.SLE.SafetyLogicValidator
{
    /// <summary>
    /// Validate safety mode function blocks.
    /// </summary>
    public class SMFInstanceValidator : FBInstanceValidatorBase
    {
        protected static readonly int SMFColumn = 0;

        /// <summary>
        /// Signature of a type-specific parameter check, which runs after the test source check.
        /// </summary>
        protected delegate void ValidateParam(SMFParams sfParam, string fbName, byte instanceID);

        /// <summary>
        /// Maps an SMF type to its extra parameter check. Types with no entry get only the common
        /// checks.
        /// </summary>
        protected Dictionary<int, ValidateParam> validateList_ = new Dictionary<int, ValidateParam>();

        /// <summary>
        /// Constructs a <see cref="SMFInstanceValidator"/>.
        /// </summary>
        public SMFInstanceValidator()
        {
            // Subclasses can add entries for other types; Add throws if a type is already present.
            validateList_.Add((int)SMFTypes.FT, FeedbackParamConfigValidate);
            validateList_.Add((int)SMFTypes.RestartInterlock, RestartParamConfigValidate);
            validateList_.Add((int)SMFTypes.ResetInterlock, ResetParamConfigValidate);
        }

        protected override void ValidateInputs(SafetyFunctionParams sfParam, int inputCount, string fbName, byte instanceId)
        {
            byte type = sfParam.Type;
            // Feedback blocks are checked terminal by terminal, and all other types through Param1
            // to Param4.
            if(type == (int)SMFTypes.FT)
            {
                ValidateFeedbackInputs(fbName, instanceId);
            }
            else
            {
                ValidateSMFInputs(sfParam, inputCount, fbName, instanceId);
            }
        }

        protected void ValidateFeedbackInputs(string fbName, byte instanceId)
        {
            FunctionBlockTerminalInformation block = SafetyConfigDataModel.ExtraData.GetFeedBackInputInformation(instanceId);
            if (block == null)
            {
                string errMsg = string.Format("Can't find the terminal information for Feedback function block, Instance ID:{0}", instanceId);
                Logger.Error(errMsg);
                throw new Exception(errMsg);
            }

            for (int i = 0; i < block.TerminalsCount; ++i)
            {
                IOInformation ioInfo = block.GetIOInformation(i);
                // A terminal number of 254 is reported as an undefined input, with both the
                // instance ID and the pin index shown counting from 1.
                if (ioInfo.TerminalNumber == 254)
                {
                    string errorMsg = string.Format(SafetyLogicEditorValidatorRes.SMFInputNotDefinedCaption, GetDisplayedInstanceID(instanceId), fbName, GetDisplayedPinIndex(i));
                    AddError(GetRowIndex(instanceId), SMFColumn, errorMsg);
                }
            }
        }

        private void ValidateSMFInputs(SafetyFunctionParams sfParam, int inputCount, string fbName, byte instanceId)
        {
            SMFParams param = sfParam as SMFParams;
            if (param != null)
            {
                // Inputs map to parameters in reverse order: input 1 is Param4, input 2 is Param3,
                // input 3 is Param2 and input 4 is Param1, and a value of 0 counts as unassigned.
                // With inputCount 2 only Param4 and Param3 are checked, and inputs beyond the
                // fourth are never checked.
                if (inputCount >= 1 && param.Param4 == 0)
                {
                    string errorMsg = string.Format(SafetyLogicEditorValidatorRes.SMFInputNotDefinedCaption, GetDisplayedInstanceID(instanceId), fbName, 1);
                    AddError(GetRowIndex(instanceId), SMFColumn, errorMsg);
                }

                if (inputCount >= 2 && param.Param3 == 0)
                {
                    string errorMsg = string.Format(SafetyLogicEditorValidatorRes.SMFInputNotDefinedCaption, GetDisplayedInstanceID(instanceId), fbName, 2);
                    AddError(GetRowIndex(instanceId), SMFColumn, errorMsg);
                }

                if (inputCount >= 3 && param.Param2 == 0)
                {
                    string errorMsg = string.Format(SafetyLogicEditorValidatorRes.SMFInputNotDefinedCaption, GetDisplayedInstanceID(instanceId), fbName, 3);
                    AddError(GetRowIndex(instanceId), SMFColumn, errorMsg);
                }

                if (inputCount >= 4 && param.Param1 == 0)
                {
                    string errorMsg = string.Format(SafetyLogicEditorValidatorRes.SMFInputNotDefinedCaption, GetDisplayedInstanceID(instanceId), fbName, 4);
                    AddError(GetRowIndex(instanceId), SMFColumn, errorMsg);
                }
            }
        }

        protected override void ValidateParamConfig(SafetyFunctionParams sfParams, string fbName, byte instanceID)
        {
            SMFParams param = sfParams as SMFParams;
            if (param != null)
            {
                // The test source check runs for every SMF type before any type-specific check.
                ValidateTestSourceConfiguration(param, fbName, instanceID);
                if (validateList_.ContainsKey(param.Type))
                {
                    validateList_[param.Type].Invoke(param, fbName, instanceID);
                }
            }
        }

        protected override void ValidateOutputs(int outputCount, string fbName, byte instanceId)
        {
            // An output count of zero or less leaves nothing to check.
            if (outputCount <= 0)
            {
                return;
            }

            if (outputCount == 1)
            {
                if (ValidationHelper.IsSMFOutputAssigned(instanceId) == false)
                {
                    string errorMsg = string.Format(SafetyLogicEditorValidatorRes.SMFUnconnectedOutputCaption, GetDisplayedInstanceID(instanceId), fbName);
                    AddError(GetRowIndex(instanceId), SMFColumn, errorMsg);
                }

                return;
            }

            // Each output occupies its own consecutive instance ID. For example, instance 5 with 3
            // outputs checks IDs 5, 6 and 7, reports them as outputs 1 to 3, and puts each error
            // on the row for its own ID.
            int endInstanceID = instanceId + outputCount;
            for (byte i = instanceId; i < endInstanceID; ++i)
            {
                if (ValidationHelper.IsSMFOutputAssigned(i) == false)
                {
                    string errorMsg = string.Format(SafetyLogicEditorValidatorRes.SMFMultipleOutputUnconnectedOutputCaption, GetDisplayedInstanceID(instanceId), fbName, i + 1 - instanceId);
                    AddError(GetRowIndex(i), SMFColumn, errorMsg);
                }
            }
        }

        protected override IFunctionBlock GetFunctionBlock(byte type, byte instanceID)
        {
            // Null extra parameters leave fb null, which the base count and name methods turn into
            // a NullReferenceException.
            SMFExtraParams param = SafetyConfigDataModel.ExtraData.GetSmfExtraParams(instanceID);
            IFunctionBlock fb = null;

            if (param != null)
            {
                fb = FunctionDefs.GetSMFDefinition(param.UniqueId);
            }

            return fb;
        }

        private void ValidateTestSourceConfiguration(SMFParams param, string fbName, byte instanceID)
        {
            bool isTestSourceA = false;
            bool isTestSourceB = false;
            bool isTestSourceC = false;

            // ValidationHelper decodes Param0 into whether test sources A, B and C are configured.
            ValidationHelper.GetTestSourcesConfiguredStatus(param.Param0, out isTestSourceA, out isTestSourceB, out isTestSourceC);

            int testSourceCount = GetTestSourceCount(instanceID);

            // Required sources build on each other: a count of 2 requires A and B, and C is
            // checked only when the count is 3.
            if (testSourceCount >= 1 && isTestSourceA == false)
            {
                string errorMsg = string.Format(SafetyLogicEditorValidatorRes.TestSourceANotDefinedCaption, GetDisplayedInstanceID(instanceID), fbName);
                AddError(GetRowIndex(instanceID), SMFColumn, errorMsg);
            }

            if (testSourceCount >= 2 && isTestSourceB == false)
            {
                string errorMsg = string.Format(SafetyLogicEditorValidatorRes.TestSourceBNotDefinedCaption, GetDisplayedInstanceID(instanceID), fbName);
                AddError(GetRowIndex(instanceID), SMFColumn, errorMsg);
            }

            if (testSourceCount >= 3 && isTestSourceC == false)
            {
                string errorMsg = string.Format(SafetyLogicEditorValidatorRes.TestSourceCNotDefinedCaption, GetDisplayedInstanceID(instanceID), fbName);
                AddError(GetRowIndex(instanceID), SMFColumn, errorMsg);
            }
        }

        protected virtual int GetTestSourceCount(byte instanceID)
        {
            SMFExtraParams param = SafetyConfigDataModel.ExtraData.GetSmfExtraParams(instanceID);
            // The extra parameters are fetched again here and are read without a null check.
            byte smfTypedef = param.PulseTestingValue;
            PulseTestingType enumObj = PulseTestingType.None;
            // An undefined pulse testing value is logged and thrown rather than treated as zero
            // sources.
            if (Enum.IsDefined(typeof(PulseTestingType), smfTypedef))
            {
                enumObj = (PulseTestingType)smfTypedef;
            }
            else
            {
                string errorMsg = string.Format("The '{0}' is not a valid PulseTestingType value", smfTypedef);
                Logger.Debug(errorMsg);
                throw new Exception(errorMsg);
            }

            switch (enumObj)
            {
                case PulseTestingType.OneTestSource:
                    return 1;
                case PulseTestingType.TwoTestSource:
                    return 2;
                case PulseTestingType.ThreeTestSource:
                    return 3;
                default:
                    // None and any other defined value need no test source, so nothing is
                    // checked.
                    return 0;
            }
        }

        protected override int GetInputCount(byte type, byte instanceID)
        {
            // The feedback input count comes from the number of terminals rather than from the
            // function block definition, and a missing entry throws.
            if (type == (int)SMFTypes.FT)
            {
                FunctionBlockTerminalInformation block = SafetyConfigDataModel.ExtraData.GetFeedBackInputInformation(instanceID);
                if (block == null)
                {
                    string errMsg = string.Format("Can't find the terminal information for Feedback function block, Instance ID:{0}", instanceID);
                    Logger.Error(errMsg);
                    throw new Exception(errMsg);
                }
                return block.TerminalsCount;
            }

            return base.GetInputCount(type, instanceID);
        }

        protected virtual void FeedbackParamConfigValidate(SMFParams param, string fbName, byte instanceID)
        {
            // A Param0 of 255 marks feedback as not configured. This check and the restart and
            // reset checks use instanceID directly as the row, not GetRowIndex.
            bool isFeedbackConfig = param.Param0 != 255;
            if (isFeedbackConfig == false)
            {
                string errMsg = string.Format(SafetyLogicEditorValidatorRes.FeedbackNotUsedCaption, GetDisplayedInstanceID(instanceID), fbName);
                AddError(instanceID, SMFColumn, errMsg);
            }
        }

        protected virtual void RestartParamConfigValidate(SMFParams param, string fbName, byte instanceID)
        {
            // Only Param3 values of 10 and 11 pass; any other value reports the restart as not
            // used.
            bool isRestartFB = param.Param3 == 10 || param.Param3 == 11;
            if (isRestartFB == false)
            {
                string errMsg = string.Format(SafetyLogicEditorValidatorRes.RestartNotUsedCaption, GetDisplayedInstanceID(instanceID), fbName);
                AddError(instanceID, SMFColumn, errMsg);
            }
        }

        protected virtual void ResetParamConfigValidate(SMFParams param, string fbName, byte instanceID)
        {
            // ValidationHelper decides from the whole parameter set whether reset is used.
            bool isResetSMF = ValidationHelper.IsResetSMFUsed(param);
            if (isResetSMF == false)
            {
                string errMsg = string.Format(SafetyLogicEditorValidatorRes.ResetNotUsedCaption, GetDisplayedInstanceID(instanceID), fbName);
                AddError(instanceID, SMFColumn, errMsg);
            }
        }
    }
}
