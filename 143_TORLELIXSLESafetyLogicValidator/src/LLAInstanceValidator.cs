using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using System.Collections.Generic;
using System;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  /// <summary>
  /// The validator of the LLA FB.
  /// </summary>
  public class LLAInstanceValidator : FBInstanceValidatorBase
  {
    private static readonly int LLAColumn = 1;
    /// <summary>
    /// Validates the inputs of the FB instance.
    /// </summary>
    /// <param name="sfParams">The SMF params</param>
    /// <param name="inputCount">The input count</param>
    /// <param name="fbName">The FB name</param>
    /// <param name="instanceID">The instance ID</param>
    protected override void ValidateInputs(SafetyFunctionParams sfParams, int inputCount, string fbName, byte instanceID)
    {
      // An LLA fed by a mute SMF is treated as a single-input block, so none of the input checks
      // below apply to it.
      if (IsLLAConnectedWithMute(instanceID))
      {
        return;
      }

      LLAParams llaConfig = sfParams as LLAParams;
      if (null != llaConfig)
      {
        List<byte> list = FWMatrixHelper.ConvertLLAParamsToSMFList(llaConfig.Type, llaConfig.Param0, llaConfig.Param1, llaConfig.Param2);
        // Type 7 is checked as a whole: exactly one input must be listed, and a count other than
        // one gives a single error, not a per-pin error.
        if (llaConfig.Type == 7)
        {
          //Common AND check
          if (list.Count != 1)
          {
            string message = string.Format(SafetyLogicEditorValidatorRes.LLAInputNotDefinedCaption, GetDisplayedInstanceID(instanceID), fbName);
            // This error uses the instance ID as the row, while the per-pin error uses
            // GetRowIndex, so the two can land on different rows in subclasses.
            AddError(instanceID, LLAColumn, message);
          }
        }
        else if (list.Count < inputCount)
        {
          LogicFunctionConnectionData connDef = SafetyConfigDataModel.ExtraData.GetLLAConnectionData(instanceID);
          if (connDef == null)
          {
            string err = string.Format("Can't find the connection data for LLA function block, Instance ID:{0}", instanceID);
            Logger.Error(err);
            throw new Exception(err);
          }
          for (int i = 0; i < inputCount; i++)
          {
            var pinInfo = connDef.GetPinConnectInformation(i);
            // 254 marks a pin with no source, giving one error per empty pin, e.g. pins 1 and 3
            // open give two entries.
            if (pinInfo.InstanceID == 254)
            {
              string message = string.Format(SafetyLogicEditorValidatorRes.LLASpecificInputNotDefinedCaption, GetDisplayedInstanceID(instanceID), fbName, GetDisplayedPinIndex(i));
              AddError(GetRowIndex(instanceID), LLAColumn, message);
            }
          }
        }
      }
    }

    /// <summary>
    /// Validates the restart configuration of the instance.
    /// </summary>
    /// <param name="sfParams">The function block parameters</param>
    /// <param name="fbName">The name of the FB</param>
    /// <param name="instanceID">The instance ID</param>
    protected override void ValidateParamConfig(SafetyFunctionParams sfParams, string fbName, byte instanceID)
    {
      // Only types 15 to 18 need a restart; 10 is the block kind passed to the restart lookup for
      // LLA blocks.
      if (sfParams.Type == 17 || sfParams.Type == 18 || sfParams.Type == 15 || sfParams.Type == 16)
      {
        if (!ValidationHelper.IsRestartDefinedOnLFBlock(10, instanceID))
        {
          string message = string.Format(SafetyLogicEditorValidatorRes.LLARestartNotDefinedCaption, GetDisplayedInstanceID(instanceID), fbName);
          AddError(instanceID, LLAColumn, message);
        }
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
      if (!ValidationHelper.IsLLAOutputAssigned(instanceID))
      {
        string message = string.Format(SafetyLogicEditorValidatorRes.LLAUnconnectedOutputCaption, GetDisplayedInstanceID(instanceID), fbName);
        AddError(instanceID, LLAColumn, message);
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
      byte blockType = type;
      // A specific-AND fed by a mute SMF is looked up as an off-delay-mute definition instead.
      if (type == (byte)FunctionType.AND_SPECIFIC && IsLLAConnectedWithMute(instanceID))
      {
        blockType = (byte)FunctionType.OFF_DELAY_MUTE;
      }
      return FunctionDefs.GetLLADefinition(blockType);
    }

    protected bool IsLLAConnectedWithMute(byte instanceID)
    {
      // Every SMF listed as an input is looked up; the first mute type found ends the scan with
      // true.
      LLAParams llaConfig = SafetyConfigDataModel.AppConfigPart1.GetLLAParams(instanceID);
      var inputs = FWMatrixHelper.ConvertLLAParamsToSMFList(llaConfig.Type, llaConfig.Param0, llaConfig.Param1, llaConfig.Param2);
      foreach (byte input in inputs)
      {
        SMFParams smfConfig = SafetyConfigDataModel.AppConfigPart1.GetSMFParams(input);
        if (LogicValidator.IsMuteType(smfConfig.Type))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Gets the input count of the LLA configured block.
    /// </summary>
    /// <param name="type">The LLA type.</param>
    /// <param name="instanceID">The instance ID</param>
    /// <returns>The input count</returns>
    protected override int GetInputCount(byte type, byte instanceID)
    {
      // Mute-connected LLAs are always one input, matching the early return in ValidateInputs.
      if (IsLLAConnectedWithMute(instanceID))
      {
        return 1;
      }

      LogicFunctionConnectionData connDef = SafetyConfigDataModel.ExtraData.GetLLAConnectionData(instanceID);
      if (connDef == null)
      {
        string err = string.Format("Can't find the connection data for LLA function block, Instance ID:{0}", instanceID);
        Logger.Error(err);
        // Missing connection data throws rather than adding an error, which aborts validation of
        // the whole file.
        throw new Exception(err);
      }

      return connDef.InputCount;
    }
  }
}
