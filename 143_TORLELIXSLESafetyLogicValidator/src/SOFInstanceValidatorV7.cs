using System;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
   /// <summary>
   /// Represents the SOF Instance validation logic for 1796-NSLE4 version 7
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
   public class SOFInstanceValidatorV7 : SOFInstanceValidator
   {
      /// <summary>
      /// Validates the SOF function block alias
      /// </summary>
      /// <param name="fbCategory">Function block category SOF/SMF.</param>
      /// <param name="instanceID">Instance ID.</param>
      /// <exception cref="ArgumentNullException">Throws ArgumentNullExceptionif the data model is not a valid one.</exception>
      protected override void ValidateAlias(string fbCategory, byte instanceID)
      {
         // Alias data only exists on the version 7 model interface, so any other model type is
         // rejected with a logged error.
         ISafetyLogicEditorModelV7 dataModel = SafetyConfigDataModel as ISafetyLogicEditorModelV7;
         if (dataModel == null)
         {
            Logger.Error("The SLE model should inherit from ISafetyLogicEditorModelV7");
            throw new ArgumentNullException("The SLE model should inherit from ISafetyLogicEditorModelV7");
         }
         string aliasName = dataModel.FBAliasConfig.GetSOFAlias(instanceID);
         string errorMessage;
         bool isValid = FunctionBlockAliasValidator.Validate(aliasName, out errorMessage);
         // A valid alias adds no error. An invalid one records the validator's message against the
         // SOF row.
         if (isValid)
         {
            return;
         }

         string toltipText = string.Format(SafetyLogicEditorValidatorRes.SOFInvalidNameCaption, GetDisplayedInstanceID(instanceID), fbCategory, errorMessage);
         AddError(GetRowIndex(instanceID), SOFColumn, toltipText);
      }
   }
}
