using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
    /// <summary>
    /// Represents the LLB Instance validator logic for 1796-NSLE4 version 9.
    /// </summary>
    /// <requires>
    /// Name                     Description
    /// AppConfigPart1           SafetyLogicEditorAppConfigPart1 data model reference
    /// AppConfigPart2           SafetyLogicEditorAppConfigPart2 data model reference
    /// ExtraData                SafetyLogicEditorAdditionalData data model reference
    /// FBAliasConfig            SafetyLogicEditorFunctionBlockAlias data model reference
    /// GSRDataProvider          IDeviceDataManager implementation.
    /// Logger                   Log4net Logger.
    /// </requires>
   public class LLBInstanceValidatorV9 : LLBInstanceValidator
   {
      /// <summary>
      /// Gets LLB function block definition.
      /// </summary>
      /// <param name="type">LLB type</param>
      /// <param name="instanceId">Instance ID</param>
      /// <returns>Returns the LLB function block definition.</returns>
      protected override IFunctionBlock GetFunctionBlock(byte type, byte instanceId)
      {
         // If the instance has no connection data, uniqueId stays 0 and that definition is used.
         byte uniqueId = 0;
         LogicFunctionConnectionData connectionInfo = SafetyConfigDataModel.ExtraData.GetLLBConnectionData(instanceId);
         if (connectionInfo != null)
         {
            uniqueId = connectionInfo.UniqueID;
         }
         return FunctionDefs.GetLLBDefinition(uniqueId);
      }
   }
}
