/*
 * Checks the alias of a muting block that sits one slot after its light-curtain block. It shifts
 * the instance ID down by one for the alias lookup, the displayed ID and the error row, so all
 * three point at the preceding slot. The SLE model must implement ISafetyLogicEditorModelV7, or
 * the check logs and throws before any lookup.
 */
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using System;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  public class MuteInstanceValidatorV10 : MuteInstanceValidatorV7
  {
    /// <summary>
    /// Validates the alias of the function block.
    /// </summary>
    /// <param name="fbCategory">The FB category name.</param>
    /// <param name="instanceID">The instance ID</param>
    protected override void ValidateAlias(string fbCategory, byte instanceID)
    {
      ISafetyLogicEditorModelV7 modelV7 = SafetyConfigDataModel as ISafetyLogicEditorModelV7;
      if (null == modelV7)
      {
        Logger.Error("The SLE model should inherit from ISafetyLogicEditorModelV7");
        throw new ArgumentNullException("The SLE model should inherit from ISafetyLogicEditorModelV7");
      }

      // Example: instance 5 reads alias 4, displays ID 4, and reports on row 4 through the
      // GetRowIndex override below.
      int fwInstanceIndex = instanceID - 1;
      string fbAlias = modelV7.FBAliasConfig.GetSMFAlias(fwInstanceIndex);
      string error;
      bool isValid = FunctionBlockAliasValidator.Validate(fbAlias, out error);
      if (isValid)
      {
        return;
      }

      string errorMessage = string.Format(SafetyLogicEditorValidatorRes.SMFInvalidNameCaption, GetDisplayedInstanceID(fwInstanceIndex), fbCategory, error);
      AddError(GetRowIndex(instanceID), SMFColumn, errorMessage);
    }

    protected override int GetRowIndex(int fwInstanceID)
    {
      return fwInstanceID - 1;
    }
  }
}
