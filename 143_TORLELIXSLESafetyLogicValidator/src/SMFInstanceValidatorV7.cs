/*
 * Validates a safety-function block's alias by looking it up in the V7 model's alias table under
 * the block's own instance ID. When the alias fails, it adds an SMF-column error with the
 * validator's reason.
 */
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using System;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  public class SMFInstanceValidatorV7 : SMFInstanceValidator
  {
    /// <summary>
    /// Validates the alias of the function block.
    /// </summary>
    /// <param name="fbCategory">The FB category name.</param>
    /// <param name="instanceID">The instance ID</param>
    protected override void ValidateAlias(string fbCategory, byte instanceID)
    {
      // Only the V7 model interface carries FBAliasConfig, so any other model is logged and
      // rejected with ArgumentNullException.
      ISafetyLogicEditorModelV7 modelV7 = SafetyConfigDataModel as ISafetyLogicEditorModelV7;
      if (null == modelV7)
      {
        Logger.Error("The SLE model should inherit from ISafetyLogicEditorModelV7");
        throw new ArgumentNullException("The SLE model should inherit from ISafetyLogicEditorModelV7");
      }

      string fbAlias = modelV7.FBAliasConfig.GetSMFAlias(instanceID);
      string error;
      bool isValid = FunctionBlockAliasValidator.Validate(fbAlias, out error);
      // A valid alias returns at once and leaves the error list unchanged.
      if (isValid)
      {
        return;
      }

      string errorMessage = string.Format(SafetyLogicEditorValidatorRes.SMFInvalidNameCaption, GetDisplayedInstanceID(instanceID), fbCategory, error);
      // GetRowIndex decides the row, so a subclass override moves the error.
      AddError(GetRowIndex(instanceID), SMFColumn, errorMessage);
    }
  }
}
