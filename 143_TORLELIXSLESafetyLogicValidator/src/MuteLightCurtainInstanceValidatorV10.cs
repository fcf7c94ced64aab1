using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  public class MuteLightCurtainInstanceValidatorV10 : MuteLightCurtainInstanceValidator
  {
    /// <summary>
    /// Validates the alias of the function block.
    /// </summary>
    /// <param name="fbCategory">The FB category name.</param>
    /// <param name="instanceID">The instance ID</param>
    protected override void ValidateAlias(string fbCategory, byte instanceID)
    {
    }

    /// <summary>
    /// Validates the inputs of the FB instance.
    /// </summary>
    /// <param name="sfParam">The SMF params</param>
    /// <param name="inputCount">The input count</param>
    /// <param name="fbName">The FB name</param>
    /// <param name="instanceId">The instance ID</param>
    protected override void ValidateInputs(SafetyFunctionParams sfParam, int inputCount, string fbName, byte instanceId)
    {
      base.ValidateInputs(sfParam, inputCount, fbName, instanceId);

      SMFParams smfConfig = sfParam as SMFParams;
      if(smfConfig != null)
      {
        // 0xff in Param2 means the mute-enable input is unset, and 0xff in Param1 means the
        // fault-reset input is unset; each gives its own error.
        if (smfConfig.Param2 == 0xff)
        {
          string message = string.Format(SafetyLogicEditorValidatorRes.SMFMuteEnableInputNotDefinedCaption, GetDisplayedInstanceID(instanceId), fbName);
          AddError(GetRowIndex(instanceId), SMFColumn, message);
        }
        if(smfConfig.Param1 == 0xff)
        {
          string message = string.Format(SafetyLogicEditorValidatorRes.SMFMuteFaultResetInputNotDefinedCaption, GetDisplayedInstanceID(instanceId), fbName);
          AddError(GetRowIndex(instanceId), SMFColumn, message);
        }
      }
    }

    protected override int GetRowIndex(int fwInstanceID)
    {
      // Unlike the V10 mute validator, rows are not shifted here.
      return fwInstanceID;
    }
  }
}
