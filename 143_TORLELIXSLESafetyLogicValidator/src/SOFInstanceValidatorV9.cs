using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
   /// <summary>
   /// Represents the SOF Instance validation logic for 1796-NSLE4 version 9
   /// </summary>
   /// <requires>
   /// Name                     Description
   /// AppConfigPart1           SafetyLogicEditorAppConfigPart1 data model reference
   /// AppConfigPart2           SafetyLogicEditorAppConfigPart2 data model reference
   /// ExtraData                SafetyLogicEditorAdditionalData data model reference
   /// GSRDataProvider          IDeviceDataManager implementation.
   /// Logger                   Log4net Logger.
   /// </requires>
   public class SOFInstanceValidatorV9 : SOFInstanceValidatorV7
   {
      /// <summary>
      /// Validates the number of outputs.
      /// </summary>
      /// <param name="outputCount">Output count</param>
      /// <param name="fbName">Safety Function Block name</param>
      /// <param name="instanceId">Instance ID</param>
      protected override void ValidateOutputs(int outputCount, string fbName, byte instanceId)
      {
         bool isInputDefined = true;
         // The output count check is skipped for an SOF that any output loop SMF points back at,
         // because that loop supplies its input.
         for (byte smfInstanceIdx = 0; smfInstanceIdx < ConstDefines.SMF_Inst_Max_ID; ++smfInstanceIdx)
         {
            SMFParams smfParam = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(smfInstanceIdx);
            // Only the first matching output loop matters, so the scan stops there.
            if ((smfParam != null) && 
                (smfParam.Type == ConstDefines.SMF_OUTPUT_LOOP_ID) && 
                (smfParam.Param4 == instanceId))
            {
               isInputDefined = false;
               break;
            }
         }
         if (isInputDefined)
         {
            base.ValidateOutputs(outputCount, fbName, instanceId);
         }
      }
   }
}
