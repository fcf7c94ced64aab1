/*
 * Validates a muting block's alias by looking it up in the V7 alias table under the block's own
 * instance ID. An invalid alias adds an SMF-column error that carries the reason from
 * FunctionBlockAliasValidator.
 */
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using System;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  public class MuteInstanceValidatorV7 : MuteInstanceValidator
  {
    /// <summary>
    /// Validates the alias of the function block.
    /// </summary>
    /// <param name="fbCategory">The FB category name.</param>
    /// <param name="instanceID">The instance ID</param>
    protected override void ValidateAlias(string fbCategory, byte instanceID)
    {
      // The alias table exists only on the V7 model interface, so any other model is logged and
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
      if (isValid)
      {
        return;
      }

      string errorMessage = string.Format(SafetyLogicEditorValidatorRes.SMFInvalidNameCaption, GetDisplayedInstanceID(instanceID), fbCategory, error);
      // The row comes from GetRowIndex, so a subclass that overrides it moves the error without
      // changing this method.
      AddError(GetRowIndex(instanceID), SMFColumn, errorMessage);
    }
  }
}
