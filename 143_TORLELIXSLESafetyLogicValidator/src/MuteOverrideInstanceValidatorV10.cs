/*
 * Reports an unconnected mute-override output, but only when the multi-output record two slots
 * earlier lists this instance among its outputs.
 */
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  public class MuteOverrideInstanceValidatorV10 : MuteOverrideInstanceValidator
  {
    /// <summary>
    /// Validates the outputs.
    /// </summary>
    /// <param name="outputCount">The output count</param>
    /// <param name="fbName">The FB name</param>
    /// <param name="instanceId">The instance ID</param>
    protected override void ValidateOutputs(int outputCount, string fbName, byte instanceId)
    {
      // Example: an override at 7 reads record 5, the slot of the light curtain that opens the
      // light-curtain, mute, override triple.
      var smfOutputInfo = SafetyConfigDataModel.ExtraData.GetMultiOutputsSMFInformation(instanceId - 2);
      if (smfOutputInfo != null && smfOutputInfo.OutputInstances.Contains(instanceId))
      {
        // A count of 0 or 1 means at most the block's own assignment exists.
        int assignedCount = ValidationHelper.GetSMFOutputAssignedCount(instanceId);
        //Only self assigned
        if (assignedCount <= 1)
        {
          string message = string.Format(SafetyLogicEditorValidatorRes.SMFUnconnectedOutputCaption, GetDisplayedInstanceID(instanceId), fbName);
          AddError(GetRowIndex(instanceId), SMFColumn, message);
        }
      }
    }
  }
}
