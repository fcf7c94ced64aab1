using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using System.Collections.Generic;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  /// <summary>
  /// The validator of the SOF FB.
  /// </summary>
  public class SOFInstanceValidator : FBInstanceValidatorBase
  {
    public delegate void ValidateParam(SOFInstanceValidator validator, SOFParams param, string fbName, byte instanceID);

    /// <summary>
    /// Static table from block type to extra check, filled once for every instance; types without
    /// an entry get no parameter check.
    /// </summary>
    private static Dictionary<int, ValidateParam> validateList_ = new Dictionary<int, ValidateParam>();
    protected static readonly int SOFColumn = 3;

    /// <summary>
    /// Initializes the <see cref="SOFInstanceValidator"/> class.
    /// </summary>
    static SOFInstanceValidator()
    {
      validateList_.Add((int)FunctionType.MUTING_LAMP, ValidateMuteLampParamConfig);
      validateList_.Add((int)FunctionType.T_SOF_KA_RE_I, ValidateResetAssignment);
      validateList_.Add((int)FunctionType.T_SOF_KA_RE_A, ValidateResetAssignment);
      validateList_.Add((int)FunctionType.T_SOF_WA_StA_I, ValidateResetAssignment);
      validateList_.Add((int)FunctionType.T_SOF_WA_StA_A, ValidateResetAssignment);
      validateList_.Add((int)FunctionType.T_SOF_StA, ValidateResetAssignment);
    }

    /// <summary>
    /// Validates the inputs of the FB instance.
    /// </summary>
    /// <param name="sfParams">The SMF params</param>
    /// <param name="inputCount">The input count</param>
    /// <param name="fbName">The FB name</param>
    /// <param name="instanceID">The instance ID</param>
    protected override void ValidateInputs(SafetyFunctionParams sfParams, int inputCount, string fbName, byte instanceID)
    {
      SOFParams sofConfig = sfParams as SOFParams;
      if (null != sofConfig)
      {
        // Muting lamp and OFF blocks take no input, so 0xff in Param0 is an error only for the
        // other types.
        if (sofConfig.Type != (byte) FunctionType.MUTING_LAMP && sofConfig.Type != (byte)FunctionType.OFF && sofConfig.Param0 == 0xff)
        {
          string message = string.Format(SafetyLogicEditorValidatorRes.SOFInputNotDefinedCaption, GetDisplayedInstanceID(instanceID), fbName);
          AddError(instanceID, SOFColumn, message);
        }
      }
    }

    protected override void ValidateParamConfig(SafetyFunctionParams sfParams, string fbName, byte instanceID)
    {
      SOFParams sofConfig = sfParams as SOFParams;
      if (sofConfig != null && validateList_.ContainsKey(sofConfig.Type))
      {
        validateList_[sofConfig.Type](this, sofConfig, fbName, instanceID);
      }
    }

    /// <summary>
    /// Validates the outputs.
    /// </summary>
    /// <param name="outputCount">The output count</param>
    /// <param name="fbName">The FB name</param>
    /// <param name="instanceID">The instance ID</param>
    protected override void ValidateOutputs(int outputCount, string fbName, byte instanceID)
    {
      if (!ValidationHelper.IsSOFOutputAssigned(instanceID))
      {
        string message = string.Format(SafetyLogicEditorValidatorRes.SOFUnconnectedOutputCaption, GetDisplayedInstanceID(instanceID), fbName);
        AddError(instanceID, SOFColumn, message);
      }
    }

    /// <summary>
    /// Gets the function block definition.
    /// </summary>
    /// <param name="type">The type id.</param>
    /// <param name="instanceID">The instance ID.</param>
    /// <returns>The function block definition with its attributes.</returns>
    protected override IFunctionBlock GetFunctionBlock(byte type, byte instanceID)
    {
      return FunctionDefs.GetSOFDefinition(type);
    }

    private static void ValidateMuteLampParamConfig(SOFInstanceValidator validator, SOFParams param, string fbName, byte instanceID)
    {
      // For a muting lamp, 0xff in Param1 means no mute SMF is selected.
      if (param.Param1 == 0xff)
      {
        string message = string.Format(SafetyLogicEditorValidatorRes.MuteSMFNotDefinedOnMuteLampCaption, GetDisplayedInstanceID(instanceID), fbName);
        validator.AddError(instanceID, SOFColumn, message);
      }
    }

    /// <summary>
    /// Shared by all five reset-needing types; param is not read, only the instance's reset wiring.
    /// </summary>
    private static void ValidateResetAssignment(SOFInstanceValidator validator, SOFParams param, string fbName, byte instanceID)
    {
      if (!ValidationHelper.IsResetDefinedOnSOFBlock(instanceID))
      {
        string message = string.Format(SafetyLogicEditorValidatorRes.ResetSMFNotDefinedOnSOFCaption, GetDisplayedInstanceID(instanceID), fbName);
        validator.AddError(instanceID, SOFColumn, message);
      }
    }
  }
}
