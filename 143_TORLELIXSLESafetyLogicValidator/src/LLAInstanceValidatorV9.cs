using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
    /// <summary>
    /// Represents the LLA instance validator logic for 1796-NSLE4 version 9, 
    /// where mute latching function is supported.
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
   public class LLAInstanceValidatorV9 : LLAInstanceValidator
   {
      /// <summary>
      /// Gets relating function block definition.
      /// </summary>
      /// <param name="type">LLA type</param>
      /// <param name="instanceId">Instance ID</param>
      /// <returns>Returns the LLA function block definition.</returns>
      protected override IFunctionBlock GetFunctionBlock(byte type, byte instanceId)
      {
         // A uniqueId of 0 is used when no connection data exists, and the definition lookup then
         // receives 0.
         byte uniqueId = 0;

         // A type 2 LLA connected to a mute gets definition 19, the mute latching variant. This
         // takes precedence over the stored connection data.
         if ((type == 2) && IsLLAConnectedWithMute(instanceId))
         {
             uniqueId = 19;
         }
         else
         {
            LogicFunctionConnectionData connectionInfo = SafetyConfigDataModel.ExtraData.GetLLAConnectionData(instanceId);
            if (connectionInfo != null)
            {
               uniqueId = connectionInfo.UniqueID;
            }
         }
         return FunctionDefs.GetLLADefinition(uniqueId);
      }
   }
}
