/*
 * Checks that an SMF parameter set leaves its unused slots at zero, using rules chosen by its
 * safety function type. The constructor fills a table from type code to check method. Verify casts
 * the incoming parameters, runs the check for their type and, on failure, returns a message built
 * from the instance id and the parameters. Types without an entry pass. Some checks also read
 * per-instance extra data, the previous instance's parameters or a function block definition
 * through services fetched on each access, so those services and an active model must be available
 * before Verify runs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;
using TORLELIX.ServicesProvider;

namespace TORLELIX.SLE.Model
{
    public class SMFParamsVerifier : IParamsVerifier
    {
        /// <summary>
        /// Value that a parameter slot must hold when the function type does not use it; every
        /// check compares against it.
        /// </summary>
        protected static readonly byte NotUsedValue = 0;
        private static GSRLogger logger_;

        /// <summary>
        /// Signature shared by the per-type checks; a check returns false when a slot that must be
        /// unused holds another value.
        /// </summary>
        protected delegate bool VerifyParamsFunc(SMFParams sfParam, int instanceId);

        /// <summary>
        /// Keyed by the int value of SafetyFunctionType. Each entry is bound to a virtual method of
        /// this instance, so an override in a derived class is the one that runs.
        /// </summary>
        protected Dictionary<int, VerifyParamsFunc> verifyParamsFuncs_ =
            new Dictionary<int, VerifyParamsFunc>();

        #region ++ Properties ++

        protected static GSRLogger Logger
        {
            get
            {
                // Created on first use and then reused by all instances; the logger is named after
                // the type that declares this getter.
                return logger_ ?? (logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType));
            }
        }

        protected static ISLEDataManager SleDataMgr
        {
            get
            {
                // Looked up again on every access rather than cached; the as-cast yields null when
                // the provider returns something that is not an ISLEDataManager.
                return
                    GsrServicesProvider.Instance.GetServiceProvider(typeof (ISLEDataManager)) as ISLEDataManager;
            }
        }

        protected static ModelInterface.IDeviceDataManager GsrDataMgr
        {
            get
            {
                return
                    GsrServicesProvider.Instance.GetServiceProvider(typeof (ModelInterface.IDeviceDataManager)) as ModelInterface.IDeviceDataManager;
            }
        }

        protected static ISafetyLogicEditorModel SafetyConfigDataModel
        {
            get
            {
                // should never be null but not taking risks
                return (SleDataMgr != null) ? SleDataMgr.ActiveModel as ISafetyLogicEditorModel : null;
            }
        }

        #endregion 
        public SMFParamsVerifier()
        {
            // The table has to be complete before Verify is called, since Verify only consults it.
            Initialize();
        }

        private void Initialize()
        {
            // Dictionary.Add throws on a duplicate key, so each type code may appear only once
            // across these calls and the two ranges below.
            verifyParamsFuncs_.Add((int) SafetyFunctionType.OneChannelSMF, VerifyOneChannelSMF);
            verifyParamsFuncs_.Add((int) SafetyFunctionType.TwoChannelSMF, VerifyTwoChannelSMF);
            verifyParamsFuncs_.Add((int) SafetyFunctionType.ThreeChannelSMF, VerifyThreeChannelSMF);
            verifyParamsFuncs_.Add((int) SafetyFunctionType.TwoHandSMF, VerifyTwoHandSMF);
            verifyParamsFuncs_.Add((int) SafetyFunctionType.SafetyMatsSMF, VerifySafetyMatsSMF);
            verifyParamsFuncs_.Add((int) SafetyFunctionType.ResetSMF, VerifyResetSMF);
            verifyParamsFuncs_.Add((int) SafetyFunctionType.OneChannelOverrideSMF, VerifyOneChannelOverrideSMF);
            verifyParamsFuncs_.Add((int) SafetyFunctionType.RestartSMF, VerifyRestartSMF);
            // Every integer in this inclusive range gets the two-muting check, whether or not it
            // names a defined type.
            for (var i = (int) SafetyFunctionType.TwoOr_InvalidMutingA;
                 i <= (int) SafetyFunctionType.TwoOrParallelMutingA_B;
                 i++)
            {
                verifyParamsFuncs_.Add(i, VerifyTwoMutingSMF);
            }
            // Same for the four-muting range; these ranges must not overlap the single types
            // above, or Add throws.
            for (var i = (int) SafetyFunctionType.FourOrSequentialMuting;
                 i <= (int) SafetyFunctionType.FourOrParallelMuting;
                 i++)
            {
                verifyParamsFuncs_.Add(i, VerifyFourMutingSMF);
            }
        }

        #region ++ IParamsVerifier ++

        public bool Verify(SafetyParams param, int instanceId, out String msg)
        {
            msg = String.Empty;
            // A null argument is logged and rejected, while msg has already been set to empty.
            if (param == null)
            {
                Logger.Error("param is null!");
                throw new ArgumentNullException("param");
            }
            // Any other SafetyParams subtype is rejected with a plain Exception rather than
            // reported as a failed check.
            var sfParam = (param as SMFParams);
            if (sfParam == null)
            {
                var errorMsg = String.Format("Invalid parameter type: {0}", param.GetType());
                Logger.Error(errorMsg);
                throw new Exception(errorMsg);
            }
            // Types with no registered check pass, leaving msg empty.
            if (verifyParamsFuncs_.ContainsKey((int) sfParam.Type))
            {
                var result = verifyParamsFuncs_[(int) sfParam.Type].Invoke(sfParam, instanceId);
                if (!result)
                {
                    // A message is built only for a failed check; on success msg stays empty.
                    msg = GetParamsString(instanceId, sfParam);
                }
                return result;
            }
            return true;
        }

        #endregion

        #region ++ Verify methods ++

        /// <summary>
        /// Param1 to Param3 must be zero. Param0 must also be zero only when pulse testing is None.
        /// For example, Param0 = 5 with pulse testing None fails, but passes with any other pulse
        /// setting. Missing extra data for the instance throws.
        /// </summary>
        protected virtual bool VerifyOneChannelSMF(SMFParams sfParam, int instanceId)
        {
            var result = (sfParam.Param1 == NotUsedValue) &&
                         (sfParam.Param2 == NotUsedValue) &&
                         (sfParam.Param3 == NotUsedValue);
            var extraData = SafetyConfigDataModel.ExtraData.GetSmfExtraParams(instanceId);
            if (extraData == null)
            {
                var errorMsg = String.Format("Cannot find extra data for SMF instance:{0}", instanceId);
                Logger.Error(errorMsg);
                throw new Exception(errorMsg);
            }
            if (extraData.PulseTestingValue == (int) PulseTestingType.None)
            {
                result = result && (sfParam.Param0 == NotUsedValue);
            }
            return result;
        }

        /// <summary>
        /// Param2 must normally be zero, but when instance instanceId - 1 is
        /// TwoChannelSMFXSensitivityA the rule flips and Param2 must be non-zero. For example,
        /// instance 3 whose predecessor has that type fails with Param2 = 0. Instance 0 has no
        /// predecessor and always uses the normal rule.
        /// </summary>
        protected virtual bool VerifyTwoChannelSMF(SMFParams sfParam, int instanceId)
        {
            var result = (sfParam.Param2 == NotUsedValue);
            if (instanceId > 0)
            {
                var prevSmfParams = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(instanceId - 1);
                if ((prevSmfParams != null) && (prevSmfParams.Type ==
                                                SafetyFunctionType.TwoChannelSMFXSensitivityA))
                {
                    result = !(sfParam.Param2 == NotUsedValue);
                }
            }
            return result;
        }

        protected virtual bool VerifyThreeChannelSMF(SMFParams sfParam, int instanceId)
        {
            return sfParam.Param1 == NotUsedValue;
        }

        /// <summary>
        /// Finds the function block definition for this instance's UniqueId under the active
        /// device's firmware revision. Only a block with exactly two inputs requires Param1 and
        /// Param2 to be zero; any other input count passes.
        /// </summary>
        protected virtual bool VerifyTwoHandSMF(SMFParams sfParam, int instanceId)
        {
            var extraData = SafetyConfigDataModel.ExtraData.GetSmfExtraParams(instanceId);
            if (extraData == null)
            {
                var errorMsg = String.Format("Cannot find extra data for SMF instance:{0}", instanceId);
                Logger.Error(errorMsg);
                throw new Exception(errorMsg);
            }
            var safetyFunctionDefs = SleDataMgr.GetSafetyFunctionDefs(GsrDataMgr.ActiveDeviceMetaData.GsrFWRevision);
            var fb = safetyFunctionDefs.GetFunctionBlockDefinition(SafetyFunctionLane.SMF, extraData.UniqueId);
            var result = true;
            if (fb.InputCount == 2)
            {
                result = (sfParam.Param1 == NotUsedValue) &&
                         (sfParam.Param2 == NotUsedValue);
            }
            return result;
        }

        protected virtual bool VerifySafetyMatsSMF(SMFParams sfParam, int instanceId)
        {
            return sfParam.Param2 == NotUsedValue;
        }

        protected virtual bool VerifyResetSMF(SMFParams sfParam, int instanceId)
        {
            return (sfParam.Param0 == NotUsedValue) &&
                   (sfParam.Param3 == NotUsedValue);
        }

        protected virtual bool VerifyOneChannelOverrideSMF(SMFParams sfParam, int instanceId)
        {
            return sfParam.Param3 == NotUsedValue;
        }

        protected virtual bool VerifyRestartSMF(SMFParams sfParam, int instanceId)
        {
            return (sfParam.Param0 == NotUsedValue) &&
                   (sfParam.Param2 == NotUsedValue);
        }

        /// <summary>
        /// Shared by every type in the first muting range; only Param3 is left free.
        /// </summary>
        protected virtual bool VerifyTwoMutingSMF(SMFParams sfParam, int instanceId)
        {
            return (sfParam.Param0 == NotUsedValue) &&
                   (sfParam.Param1 == NotUsedValue) &&
                   (sfParam.Param2 == NotUsedValue);
        }

        /// <summary>
        /// Shared by every type in the four-muting range; only Param0 is checked.
        /// </summary>
        protected virtual bool VerifyFourMutingSMF(SMFParams sfParam, int instanceId)
        {
            return sfParam.Param0 == NotUsedValue;
        }

        #endregion

        #region ++ Misc ++

        /// <summary>
        /// The parameter values appear through the text that sfParams produces from its ToString.
        /// </summary>
        protected static string GetParamsString(int instanceId, SMFParams sfParams)
        {
            return string.Format("SMF InstanceID:{0}, {1}", instanceId, sfParams);
        }

        #endregion
    }
}
