using System.Collections.Generic;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
   /// <summary>
   /// Represents the SMF instance validator logic for 1796-NSLE4 version 9
   /// </summary>
   /// <requires>
   /// Name                     Description
   /// AppConfigPart1           SafetyLogicEditorAppConfigPart1 data model reference
   /// AppConfigPart2           SafetyLogicEditorAppConfigPart2 data model reference
   /// ExtraData                SafetyLogicEditorAdditionalData data model reference
   /// GSRDataProvider          IDeviceDataManager implementation.
   /// Logger                   Log4net Logger.
   /// </requires>
   public class SMFInstanceValidatorV9 : SMFInstanceValidatorV7
   {
      /// <summary>
      /// Validates the SMF inputs
      /// </summary>
      /// <param name="sfParam">SMF params</param>
      /// <param name="inputCount">The input count</param>
      /// <param name="fbName">Function Block name</param>
      /// <param name="instanceId">InstanceID</param>
      protected override void ValidateInputs(SafetyFunctionParams sfParam, int inputCount, string fbName, byte instanceId)
      {
         switch (sfParam.Type)
         {
            case ConstDefines.SMF_OUTPUT_LOOP_ID:
               ValidateOutputLoopInputs(sfParam, fbName, instanceId);
               break;
            default:
               base.ValidateInputs(sfParam, inputCount, fbName, instanceId);
               break;
         }
      }
      /// <summary>
      /// Validates the Output loop inputs
      /// </summary>
      /// <param name="sfParam">Safety params</param>
      /// <param name="fbName">Function block name</param>
      /// <param name="instanceId">Instance ID</param>
      protected void ValidateOutputLoopInputs(SafetyFunctionParams sfParam, string fbName, byte instanceId)
      {
         SMFParams smfParam = sfParam as SMFParams;
         if (smfParam != null)
         {
            // 254 marks the output loop's first input as unassigned. The loop check only runs once
            // an SOF has been chosen.
            if (smfParam.Param4 == 254)
            {
               string toltipText = string.Format(SafetyLogicEditorValidatorRes.SMFInputNotDefinedCaption, GetDisplayedInstanceID(instanceId), fbName, 1);
               AddError(GetRowIndex(instanceId), SMFColumn, toltipText);
            }
            else
            {
               if (IsSMFConnectedToSOFIndirectly(instanceId, smfParam.Param4))
               {
                  string toltipText = string.Format(SafetyLogicEditorValidatorRes.SMFInfiniteLoopCaption, GetDisplayedInstanceID(instanceId), fbName, 1);
                  AddError(GetRowIndex(instanceId), SMFColumn, toltipText);
               }
            }
         }
      }

      /// <summary>
      /// Returns true when the SMF instance already feeds the SOF's own logic chain, so routing
      /// that SOF back into the SMF would close a loop. It looks one level deep: the LLB wired to
      /// the SOF, its direct SMF sources, and the SMF sources of each LLA feeding that LLB.
      /// </summary>
      private bool IsSMFConnectedToSOFIndirectly(byte smfInstanceId, byte sofInstanceId)
      {
         List<byte> destIDs = new List<byte>();
         LLBParams llbParam;
         LLAParams llaParam;
         List<byte> smfParam;
         List<byte> src1IDs;
         List<byte> src2IDs;

         SOFParams sofParam = SafetyConfigDataModel.AppConfigPart2.GetSOFParams(sofInstanceId);
         // Type 0 and type 16 SOFs and a Param0 of 255 are skipped, which leaves the list empty
         // and the result false.
         if ((sofParam != null) && (sofParam.Type != 0) && (sofParam.Type != 16) && (sofParam.Param0 != 255))
         {
            // A SOF whose Param0 names an unconfigured LLB has no chain to trace, so the result
            // is false.
            llbParam = SafetyConfigDataModel.AppConfigPart2.GetLLBParams(sofParam.Param0);
            if (llbParam == null)
            {
               return false;
            }
            FWMatrixHelper.ConvertLLBParamsToInputsList(llbParam.Type, llbParam.Param0, llbParam.Param1, llbParam.Param2, llbParam.Param3, llbParam.Param4, out src1IDs, out src2IDs);
            destIDs.AddRange(src1IDs);
            // The second source list holds LLA instance IDs, not SMF IDs, so each one is expanded
            // to its own SMF inputs before the comparison.
            foreach (byte llaInstId in src2IDs)
            {
               llaParam = SafetyConfigDataModel.AppConfigPart1.GetLLAParams(llaInstId);
               if ((llaParam != null) && (llaParam.Type != 0))
               {
                  smfParam = FWMatrixHelper.ConvertLLAParamsToSMFList(llaParam.Type, llaParam.Param0, llaParam.Param1, llaParam.Param2);
                  destIDs.AddRange(smfParam);
               }
            }
         }
         // Duplicates in the list are harmless because only membership is tested.
         return destIDs.Contains(smfInstanceId);
      }
   }
}
