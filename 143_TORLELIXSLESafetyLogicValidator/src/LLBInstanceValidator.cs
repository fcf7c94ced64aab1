using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;
using System.Collections.Generic;
using System;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  /// <summary>
  /// The validator of the LLB FB.
  /// </summary>
  public class LLBInstanceValidator : FBInstanceValidatorBase
  {
    private static readonly int LLBColumn = 2;

    /// <summary>
    /// Validates the inputs of the FB instance.
    /// </summary>
    /// <param name="sfParams">The SMF params</param>
    /// <param name="inputCount">The input count</param>
    /// <param name="fbName">The FB name</param>
    /// <param name="instanceID">The instance ID</param>
    protected override void ValidateInputs(SafetyFunctionParams sfParams, int inputCount, string fbName, byte instanceID)
    {
      LLBParams llbConfig = sfParams as LLBParams;
      if (null != llbConfig)
      {
        List<byte> smfInstanceList, llaInstanceList;
        FWMatrixHelper.ConvertLLBParamsToInputsList(llbConfig.Type, llbConfig.Param0, llbConfig.Param1, llbConfig.Param2, llbConfig.Param3, llbConfig.Param4, out smfInstanceList, out llaInstanceList);
        // Both input lists count together, e.g. two in the first and one in the second give three.
        int allInputsCount = smfInstanceList.Count + llaInstanceList.Count;
        // Types 7 and 4 need exactly one input in total, else one error for the block.
        if (llbConfig.Type == 7 || llbConfig.Type == 4)//AND/NAND function
        {
          //Common AND check
          if (allInputsCount != 1)
          {
            string message = string.Format(SafetyLogicEditorValidatorRes.LLBInputNotDefinedCaption, GetDisplayedInstanceID(instanceID), fbName);
            AddError(instanceID, LLBColumn, message);
          }
        }
        else if (allInputsCount < inputCount)
        {
          LogicFunctionConnectionData connDef = SafetyConfigDataModel.ExtraData.GetLLBConnectionData(instanceID);
          if (connDef == null)
          {
            // The message text says LLA although this is the LLB lookup.
            string err = string.Format("Can't find the connection data for LLA function block, Instance ID:{0}", instanceID);
            Logger.Error(err);
            throw new Exception(err);
          }
          for (int i = 0; i < inputCount; i++)
          {
            var pinInfo = connDef.GetPinConnectInformation(i);
            // 254 marks an unconnected pin; each one gives its own error entry.
            if (pinInfo.InstanceID == 254)
            {
              string message = string.Format(SafetyLogicEditorValidatorRes.LLBSpecificInputNotDefinedCaption, GetDisplayedInstanceID(instanceID), fbName, GetDisplayedPinIndex(i));
              AddError(GetRowIndex(instanceID), LLBColumn, message);
            }
          }
        }
      }
    }

    /// <summary>
    /// Validates the parameter configuration of the instance.
    /// </summary>
    /// <param name="sfParams">The function block parameters</param>
    /// <param name="fbName">The name of the FB</param>
    /// <param name="instanceID">The instance ID</param>
    protected override void ValidateParamConfig(SafetyFunctionParams sfParams, string fbName, byte instanceID)
    {
      if (sfParams.Type == 17 || sfParams.Type == 18 || sfParams.Type == 15 || sfParams.Type == 16)
      {
        // 11 is the block kind passed to the restart lookup for LLB blocks, against 10 for LLA.
        if (!ValidationHelper.IsRestartDefinedOnLFBlock(11, instanceID))
        {
          string message = string.Format(SafetyLogicEditorValidatorRes.LLBRestartNotDefinedCaption, GetDisplayedInstanceID(instanceID), fbName);
          AddError(instanceID, LLBColumn, message);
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
      if (!ValidationHelper.IsLLBOutputAssigned(instanceID))
      {
        string message = string.Format(SafetyLogicEditorValidatorRes.LLBUnconnectedOutputCaption, GetDisplayedInstanceID(instanceID), fbName);
        AddError(instanceID, LLBColumn, message);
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
      return FunctionDefs.GetLLBDefinition(type);
    }

    /// <summary>
    /// Gets the input count of the LLB configured block.
    /// </summary>
    /// <param name="type">The LLB type.</param>
    /// <param name="instanceID">The instance ID</param>
    /// <returns>The input count</returns>
    protected override int GetInputCount(byte type, byte instanceID)
    {
      // Unlike LLA, LLB has no mute shortcut; the count always comes from the connection data.
      LogicFunctionConnectionData connDef = SafetyConfigDataModel.ExtraData.GetLLBConnectionData(instanceID);
      if (connDef == null)
      {
        string err = string.Format("Can't find the connection data for LLB function block, Instance ID:{0}", instanceID);
        Logger.Error(err);
        throw new Exception(err);
      }
      return connDef.InputCount;
    }
  }
}
