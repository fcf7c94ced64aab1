using System;
using System.Collections.Generic;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
   /// <summary>
   /// Represents the SMF instance validator logic for 1796-NSLE6 version 10
   /// </summary>
   /// <requires>
   /// Name                     Description
   /// AppConfigPart1           SafetyLogicEditorAppConfigPart1 data model reference
   /// AppConfigPart2           SafetyLogicEditorAppConfigPart2 data model reference
   /// ExtraData                SafetyLogicEditorAdditionalData data model reference
   /// GSRDataProvider          IDeviceDataManager implementation.
   /// Logger                   Log4net Logger.
   /// </requires>
   public class SMFInstanceValidatorV10 : SMFInstanceValidatorV9
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="SMFInstanceValidatorV10"/> class.
      /// </summary>
      public SMFInstanceValidatorV10()
      {
         // This registers the feedback check for the feedback type in the dispatch table the base
         // validator uses, so version 10 configurations also get the unused feedback check.
         validateList_.Add(ConstDefines.INFB_FEEDBACK_ID, FeedbackParamConfigValidate);
      }

      /// <summary>
      /// Validates the SMF inputs
      /// </summary>
      /// <param name="sfParam">SMF params</param>
      /// <param name="inputCount">The input count</param>
      /// <param name="fbName">Function Block name</param>
      /// <param name="instanceId">InstanceID</param>
      protected override void ValidateInputs(SafetyFunctionParams sfParam, int inputCount, string fbName, byte instanceId)
      {
         // Types not listed here fall through to the version 9 rules, which still cover the output
         // loop.
         switch (sfParam.Type)
         {
            case ConstDefines.SMF_WINDOW_MONITOR_ID:
            case ConstDefines.SMF_PERMISSIVE_INTERLOCK_ID:
               ValidateStatusInInputs(sfParam, fbName, instanceId);
               break;
            case ConstDefines.INFB_STAGE_ID:
            case ConstDefines.INFB_FEEDBACK_ID:
               ValidateFeedbackInputs(fbName, instanceId);
               break;
            case ConstDefines.SMF_LOCK_CONTROL_ID:
            case ConstDefines.SMF_LOCK_REQUEST_ID:
               ValidateLockControlInputs(sfParam, fbName, instanceId);
               break;
            default:
               base.ValidateInputs(sfParam, inputCount, fbName, instanceId);
               break;
         }
      }

      /// <summary>
      /// Validates the Lock Control inputs
      /// </summary>
      /// <param name="sfParam">Safety params</param>
      /// <param name="fbName">Function block name</param>
      /// <param name="instanceId">Instance ID</param>
      protected void ValidateLockControlInputs(SafetyFunctionParams sfParam, string fbName, byte instanceId)
      {
         SMFParams smfParam = sfParam as SMFParams;
         if (smfParam != null)
         {
            // Param4 is the required input. With it unset, the feedback overlap check below has
            // nothing to compare, so it is skipped.
            if (smfParam.Param4 == ConstDefines.START_DWELL_DEF)
            {
               string toltipText = string.Format(SafetyLogicEditorValidatorRes.SMFInputNotDefinedCaption, GetDisplayedInstanceID(instanceId), fbName, 1);
               AddError(GetRowIndex(instanceId), SMFColumn, toltipText);
            }
            else
            {
               byte feedbackInput = smfParam.Param2;
               if (feedbackInput != ConstDefines.INVALID_BLOCK)
               {
                  // The feedback block is used without a null check, so Param2 must name a
                  // configured SMF whenever it is not INVALID_BLOCK.
                  SMFParams feedbackfbParam = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(feedbackInput);

                  //Required input should not be same as any of the feedback inputs
                  bool isFeedbackInput = (smfParam.Param4 == feedbackfbParam.Param4) ||
                                         (smfParam.Param4 == feedbackfbParam.Param3) ||
                                         (smfParam.Param4 == feedbackfbParam.Param2);
                  // Only type 16 feedback blocks use Param1 as a feedback input. For other types
                  // Param1 is not compared.
                  if (feedbackfbParam.Type == 16)
                  {
                     isFeedbackInput |= (smfParam.Param4 == feedbackfbParam.Param1);
                  }

                  if (isFeedbackInput )
                  {
                     string toltipText = string.Format(SafetyLogicEditorValidatorRes.LockRequestUsedByFeedbackCaption, GetDisplayedInstanceID(instanceId), fbName, 1);
                     AddError(GetRowIndex(instanceId), SMFColumn, toltipText);
                  }
               }
            }
            // The second input is checked on its own, so a block with both inputs undefined gets
            // two errors, for input 1 and input 2.
            if (smfParam.Param3 == ConstDefines.START_DWELL_DEF)
            {
               string toltipText = string.Format(SafetyLogicEditorValidatorRes.SMFInputNotDefinedCaption, GetDisplayedInstanceID(instanceId), fbName, 2);
               AddError(GetRowIndex(instanceId), SMFColumn, toltipText);
            }
         }
      }

      /// <summary>
      /// Validate the SMF parameter configuration
      /// </summary>
      /// <param name="sfParams">Safety params</param>
      /// <param name="fbName">Function block name</param>
      /// <param name="instanceID">Instance ID</param>
      protected override void ValidateParamConfig(SafetyFunctionParams sfParams, string fbName, byte instanceID)
      {
         switch (sfParams.Type)
         {
            case ConstDefines.SMF_LOCK_CONTROL_ID:
            case ConstDefines.SMF_LOCK_REQUEST_ID:
               ValidateLockControlParamConfig(sfParams, fbName, instanceID);
               break;
            default:
               base.ValidateParamConfig(sfParams, fbName, instanceID);
               break;
         }
      }

      /// <summary>
      /// Validate Feedback configuration.
      /// </summary>
      /// <param name="param">SMF Parameters</param>
      /// <param name="fbName">Function Block Name</param>
      /// <param name="instanceId">Instance ID</param>
      protected override void FeedbackParamConfigValidate(SMFParams param, string fbName, byte instanceId)
      {
         // A feedback block that no SOF uses is still accepted while some lock control or lock
         // request instance names it as its feedback.
         bool isInvalidFb = IsFeedbackUnusedBySOF(param);

         if (isInvalidFb)
         {
            bool isRefInLockControl = false;

            //Check if the Request is refered in any of the Lock control instance
            for (int lockControlIdx = 0; lockControlIdx < ConstDefines.SMF_Inst_Max_ID; ++lockControlIdx)
            {
               // The loop stops at the first referring instance, because one reference is enough.
               SMFParams lcParams = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(lockControlIdx);
               if ((lcParams != null) &&
                   ConstDefines.IsLockControl(lcParams.Type) &&
                   (lcParams.Param2 == instanceId))
               {
                  isRefInLockControl = true;
                  break;
               }
            }

            if (!isRefInLockControl)
            {
               string toltipText = string.Format(SafetyLogicEditorValidatorRes.FeedbackNotUsedCaption, 
                                                 GetDisplayedInstanceID(instanceId),
                                                 fbName);
               // This error is keyed by the raw instance ID, while the other errors here use
               // GetRowIndex.
               AddError(instanceId, SMFColumn, toltipText);
            }
         }
      }

      /// <summary>
      /// Check if the Feedback is not configured in SOF
      /// </summary>
      /// <param name="smfParam">SMF Params</param>
      /// <returns>Returns true if the feedback is not used by any SOF, else false.</returns>
      private bool IsFeedbackUnusedBySOF(SMFParams smfParam)
      {
         // Types other than 15 and 16 are never reported as unused.
         bool isInvalidFb = false;

         switch (smfParam.Type)
         {
            case 15:
               // A type 15 block counts as unused only when both Param0 and Param1 are unset. One
               // configured side is enough to keep it.
               isInvalidFb = ((smfParam.Param0 == ConstDefines.START_DWELL_DEF) &&
                              (smfParam.Param1 == ConstDefines.START_DWELL_DEF));
               break;
            case 16:
               isInvalidFb = (smfParam.Param0 == 255);
               break;
            default:
               break;
         }
         return isInvalidFb;
      }

      /// <summary>
      /// Validate Lock control parameter configuration.
      /// </summary>
      /// <param name="sfParams">Safety parameter.</param>
      /// <param name="fbName">Function block name.</param>
      /// <param name="instanceID">Instance ID.</param>
      private void ValidateLockControlParamConfig(SafetyFunctionParams sfParams, string fbName, byte instanceID)
      {
         SMFParams smfParam = sfParams as SMFParams;
         // Lock control needs a feedback block. An INVALID_BLOCK in Param2 reports the feedback as
         // not defined.
         if ((smfParam != null) && (smfParam.Param2 == ConstDefines.INVALID_BLOCK))
         {
            string errorMessage = string.Format(SafetyLogicEditorValidatorRes.FeedbackNotDefinedCaption, GetDisplayedInstanceID(instanceID), 
                                                fbName);
            AddError(GetRowIndex(instanceID), SMFColumn, errorMessage);
         }
      }

      /// <summary>
      /// Validates the WindowMonitor and permissive interlock inputs
      /// </summary>
      /// <param name="sfParam">Safety parameter as Input.</param>
      /// <param name="fbName">Function block name.</param>
      /// <param name="instanceId">InstanceId</param>
      protected void ValidateStatusInInputs(SafetyFunctionParams sfParam, string fbName, byte instanceId)
      {
         SMFParams smfParam = sfParam as SMFParams;
         if (smfParam != null)
         {
            List<byte> input1List;
            List<byte> input2List;
            FWMatrixHelper.ConvertStatusInParamsToInputsList(smfParam.Param0, smfParam.Param1, smfParam.Param2, smfParam.Param3, smfParam.Param4, out input1List, out input2List);

            //If no input is defined, send error
            if ((input1List.Count == 0) && (input2List.Count == 0))
            {
               string toltipText = string.Format(SafetyLogicEditorValidatorRes.SMFNoInputDefinedCaption, GetDisplayedInstanceID(instanceId), fbName);
               AddError(GetRowIndex(instanceId), SMFColumn, toltipText);
            }
         }
      }

      /// <summary>
      /// Gets the input count for validation.
      /// </summary>
      /// <param name="type">Safety param type.</param>
      /// <param name="instanceID">Instance ID.</param>
      /// <returns>Returns the input count</returns>
      /// <exception cref="GsrException">Throws GsrException if the terminal information of the Feedback function block is not found.</exception>
      protected override int GetInputCount(byte type, byte instanceID)
      {
         int terminalsCount;
         switch (type)
         {
            case ConstDefines.INFB_FEEDBACK_ID:
            case ConstDefines.INFB_STAGE_ID:
               // The terminal count for feedback and stage blocks comes from the per-instance
               // extra data, not from a fixed type definition. Missing data is treated as a
               // configuration fault and throws.
               FunctionBlockTerminalInformation fbInfo = SafetyConfigDataModel.ExtraData.GetFeedBackInputInformation(instanceID);
               if (fbInfo == null)
               {
                  string errMessage = string.Format("Can't find the terminal information for Feedback function block, Instance ID:{0}", instanceID);
                  throw new GsrException(GetType().Name, errMessage);
               }
               terminalsCount = fbInfo.TerminalsCount;
               break;
            default:
               terminalsCount = base.GetInputCount(type, instanceID);
               break;
         }
         return terminalsCount;
      }
   }
}
