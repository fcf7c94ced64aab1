using System;
using System.Linq;
using System.Collections.Generic;

using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  public class AppPart1FileValidatorV10 : AppPart1FileValidatorV9
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AppPart1FileValidatorV10" /> class.
    /// </summary>
    /// <param name="configFile">The config file.</param>
    public AppPart1FileValidatorV10(ISafetyLogicEditorFileConfig configFile)
      : base(configFile)
    {
    }

    /// <summary>
    /// Gets the SMF instance validator.
    /// </summary>
    protected override SMFInstanceValidator SmfInstanceValidator
    {
      get {return smfInstanceValidator_ ?? (smfInstanceValidator_ = new SMFInstanceValidatorV10());}
    }

    /// <summary>
    /// Gets the mute instance validator.
    /// </summary>
    protected override MuteInstanceValidator MuteInstanceValidator
    {
      get {return muteInstanceValidator_ ?? (muteInstanceValidator_ = new MuteInstanceValidatorV10());}
    }

    /// <summary>
    /// Gets the mute light curtain instance validator.
    /// </summary>
    protected override MuteLightCurtainInstanceValidator MuteLCInstanceValidator
    {
      get {return muteLCInstanceValidator_ ?? (muteLCInstanceValidator_ = new MuteLightCurtainInstanceValidatorV10());}
    }

    /// <summary>
    /// Gets the mute override instance validator.
    /// </summary>
    protected override MuteOverrideInstanceValidator MuteOverrideInstanceValidator
    {
      get {return muteOverrideInstanceValidator_ ?? (muteOverrideInstanceValidator_ = new MuteOverrideInstanceValidatorV10());}
    }

    /// <summary>
    /// Validates the SMF instances.
    /// </summary>
    /// <returns>The list of the validation error</returns>
    protected override List<ValidationError> ValidateSMFInstances()
    {
      List<ValidationError> errors = new List<ValidationError>();

      // A byte index wraps after 255, so a list of 256 or more slots would never end the loop.
      for (byte i = 0; i < App1File.SMFConfigData.Count(); i++)
      {
        SMFParams smfConfig = App1File.GetSMFParams(i);
        // Null slots and mode-selection slaves are skipped, and the skip also covers slot 0.
        if (smfConfig != null && !LogicValidator.IsModeSelectionSlave(smfConfig.Type))
        {
          List<ValidationError> instanceErrors = null;
          // Type 0x06 marks a muting group of three consecutive slots: light curtain at i, mute at
          // i+1 and override at i+2.
          if(IsMuteType(smfConfig.Type))
          {
            instanceErrors = MuteLCInstanceValidator.Validate(smfConfig, i);

            // The pre-increment moves the loop index too, so after the group the loop continues at
            // i+3; the next two slots are validated without a null check.
            smfConfig = App1File.GetSMFParams((byte)++i);
            instanceErrors.AddRange(this.MuteInstanceValidator.Validate(smfConfig, i));

            smfConfig = App1File.GetSMFParams((byte)++i);
            instanceErrors.AddRange(this.MuteOverrideInstanceValidator.Validate(smfConfig, i));
          }
          else
          {
            instanceErrors = SmfInstanceValidator.Validate(smfConfig, i);
          }
          if (instanceErrors != null)
          {
            errors.AddRange(instanceErrors);
          }
        }
      }

      return errors;
    }

    protected bool IsMuteType(byte type)
    {
      // This 0x06 check differs from LogicValidator.IsMuteType, which tests the 0x21-0x41 mute
      // ids.
      return (type == 0x06);
    }
  }
}
