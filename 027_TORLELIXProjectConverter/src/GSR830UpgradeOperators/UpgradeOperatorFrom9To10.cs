/*
 * Upgrades a device configuration from revision 9 to 10 in three passes that DoUpgrade runs in
 * order. The first reorders each muting function block group with its neighbouring instances, the
 * second adds one to a parameter of muting lamp output blocks, and the third converts feedback
 * blocks into the reuse-feedback form. Each pass walks the instance slots of the active safety
 * logic model and identifies block kinds through FunctionDefs. It then writes the changed
 * parameters back and saves the affected configuration parts.
 */
using System.Diagnostics;
using System.Reflection;
using TORLELIX.ModelInterface;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Logger;

namespace TORLELIX.ProjectConverter.GSR830UpgradeOperators
{
    public class UpgradeOperatorFrom9To10 : UpgradeOperator<IDeviceConfiguration>
    {
        private static GSRLogger logger_;
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            // Created on first access and named after this class through the getter's declaring
            // type.
            get { return logger_ ?? (logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }
        

        protected static ISafetyFunctionDefinition FunctionDefs
        {
            get
            {
                // Resolved afresh on every access from the definition file name in the active
                // device metadata, unlike the 6-to-7 operator, which looks definitions up by
                // firmware revision.
                return SLEDataMgr.GetSafetyFunctionDefs(GSRActiveDeviceMetaData.FunctionBlockDefinitionFileName);
            }
        }

        
        public UpgradeOperatorFrom9To10()
        {
            SourceRevision = 9;
            TargetRevision = 10;
        }

        protected override void DoUpgrade(IDeviceConfiguration devConfig)
        {
            Logger.DebugFormat("---- Begin Upgrade From R{0} to R{1}", SourceRevision, TargetRevision);

            CorrectMutingConfig(devConfig);
            CorrectMuteLampConfig(devConfig);
            CorrectFeedbackConfig(devConfig);

            Logger.DebugFormat("---- End Upgrade From R{0} to R{1}", SourceRevision, TargetRevision);
        }

        #region private methods

        /// <summary>
        /// A muting block is treated as the head of three consecutive instances. After the swap,
        /// slot i holds the former i+1 parameters rewritten by CorrectLightCurtainParams, slot i+1
        /// holds the original muting parameters, and slot i+2 keeps its own parameters with Param2
        /// cleared. The extra params are swapped the same way, so each slot's UniqueId stays with
        /// its parameters.
        /// </summary>
        static void CorrectMutingConfig(IDeviceConfiguration devConfig)
        {
            for (int instanceIndex = 0; instanceIndex < devConfig.MetaData.SMFMaxInstanceCount; instanceIndex++)
            {
                SMFExtraParams extParam = ActiveSLEModel.ExtraData.GetSmfExtraParams(instanceIndex);
                
                IFunctionBlock fb = FunctionDefs.GetSMFDefinition(extParam.UniqueId);
                
                if (fb != null && fb.Category == FunctionBlockCategory.Muting)
                {
                    // Light curtain, override -> override, light curtain 
                    SMFParams param1 = ActiveSLEModel.AppConfigPart1.GetSMFParams(instanceIndex);
                    // These reads reach up to two slots past the current index.
                    SMFParams param2 = ActiveSLEModel.AppConfigPart1.GetSMFParams(instanceIndex + 1);
                    SMFParams param3 = ActiveSLEModel.AppConfigPart1.GetSMFParams(instanceIndex + 2);
                    
                    param2 = CorrectLightCurtainParams(param2);
                    param3 = CorrectOverrideParams(param3);

                    ActiveSLEModel.AppConfigPart1.SetSMFParams(param2, instanceIndex);
                    ActiveSLEModel.AppConfigPart1.SetSMFParams(param1, instanceIndex + 1);
                    ActiveSLEModel.AppConfigPart1.SetSMFParams(param3, instanceIndex + 2);

                    SMFExtraParams extParam1 = extParam;
                    SMFExtraParams extParam2 = ActiveSLEModel.ExtraData.GetSmfExtraParams(instanceIndex + 1);
                    SMFExtraParams extParam3 = ActiveSLEModel.ExtraData.GetSmfExtraParams(instanceIndex + 2);

                    ActiveSLEModel.ExtraData.SetSmfExtraParams(extParam2, instanceIndex);
                    ActiveSLEModel.ExtraData.SetSmfExtraParams(extParam1, instanceIndex + 1);
                    ActiveSLEModel.ExtraData.SetSmfExtraParams(extParam3, instanceIndex + 2);
                    
                    // Together with the loop increment, this skips the two slots just rearranged,
                    // so they are not examined again as muting heads.
                    instanceIndex += 2;
                }
                
                // Both parts are saved on every loop pass, including passes that changed nothing.
                ActiveSLEModel.AppConfigPart1.SaveToCipFile();
                ActiveSLEModel.ExtraData.SaveToCipFile();
            }
        }

        static void CorrectMuteLampConfig(IDeviceConfiguration devConfig)
        {
            for (int instanceIndex = 0; instanceIndex < devConfig.MetaData.SOFMaxInstanceCount; instanceIndex++)
            {
                SOFParams param = ActiveSLEModel.AppConfigPart2.GetSOFParams(instanceIndex);
                if(param != null)
                {
                    IFunctionBlock fb = FunctionDefs.GetSOFDefinition(param.Type);
                    // Muting lamp output blocks are recognised by their firmware type, and each
                    // one gets Param1 increased by one before being saved.
                    if (fb != null && fb.FirmwareType == (byte)OutputFunctionType.MutingLampControl)
                    {
                        param.Param1 += 1;

                        ActiveSLEModel.AppConfigPart2.SetSOFParams(param, instanceIndex);
                        ActiveSLEModel.AppConfigPart2.SaveToCipFile();
                    }
                }
            }
        }

        static void CorrectFeedbackConfig(IDeviceConfiguration devConfig)
        {
            for (int instanceIndex = 0; instanceIndex < devConfig.MetaData.SMFMaxInstanceCount; instanceIndex++)
            {
                SMFExtraParams extParam = ActiveSLEModel.ExtraData.GetSmfExtraParams(instanceIndex);

                IFunctionBlock fb = FunctionDefs.GetSMFDefinition(extParam.UniqueId);

                // feedback loop
                if (fb != null && fb.Category == FunctionBlockCategory.Feedback)
                {
                    var inputDef = ActiveSLEModel.ExtraData.GetFeedBackInputInformation(instanceIndex);

                    // Feedback blocks with exactly four terminals are left as they are; every
                    // other count is converted to the reuse-feedback type.
                    if (inputDef.TerminalsCount != 4)
                    {
                        byte feedbackVal1 = 0;
                        byte feedbackVal2 = 0;

                        var param = ActiveSLEModel.AppConfigPart1.GetSMFParams(instanceIndex);

                        param.Type = (byte)FWSMFBaseOnAPICorrectionType.ReuseFeedbackSM;

                        // A source that is not ready maps to None in both parameters; otherwise
                        // the helper derives the two reuse values from the old standard value in
                        // Param0. Param0 is read before it is overwritten.
                        if (param.Param0 == (byte)AllTypeFbLoopFeedbackSource.NotReady)
                        {
                            // none
                            param.Param1 = (byte)FWSMFBaseOnApiReuseFeedbackType.None;
                            param.Param0 = (byte)FWSMFBaseOnApiStdFeedbackType.None;
                        }
                        else
                        {
                            FWMatrixHelper.ConvertStandardFeedbackParamsToReuseFeedbackParams(param.Param0, out feedbackVal1, out feedbackVal2);
                            param.Param1 = feedbackVal2;
                            param.Param0 = feedbackVal1;
                        }

                        ActiveSLEModel.AppConfigPart1.SetSMFParams(param, instanceIndex);
                    }
                }
                
                ActiveSLEModel.AppConfigPart1.SaveToCipFile();
            }
        }

        /// <summary>
        /// Rewrites the parameters as a guard muting block, moving Param1 into Param0 and clearing
        /// Param1 and Param2. For example, Param1 = 5 gives Param0 = 5, Param1 = 0 and Param2 = 0.
        /// </summary>
        static SMFParams CorrectLightCurtainParams(SMFParams param)
        {
            param.Type = (byte) ContFunctionBlockType.GuardMutingFunction;
            param.Param0 = param.Param1;
            param.Param1 = 0;
            param.Param2 = 0;

            return param;
        }

        /// <summary>
        /// Only Param2 is cleared; type and the other parameters keep their values.
        /// </summary>
        static SMFParams CorrectOverrideParams(SMFParams param)
        {
            param.Param2 = 0;

            return param;
        }
        
        #endregion
    }
}
