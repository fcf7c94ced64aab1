using System.Collections.Generic;

using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  public class LogicValidator : ILogicValidator
  {
    /// <summary>
    /// Each config file gets its own validator, and errors are joined in the order of the model's
    /// files.
    /// </summary>
    public List<ValidationError> Validate(ISafetyLogicEditorModelBase sleModel)
    {
      List<ValidationError> errors = new List<ValidationError>();
      foreach (ISafetyLogicEditorFileConfig configFile in sleModel.SafetyConfigFiles)
      {
        IConfigFileValidator validator = CreateConfigFileValidator(configFile);
        errors.AddRange(validator.Validate());
      }
      return errors;
    }

    /// <summary>
    /// Creates the configuration file validator.
    /// </summary>
    /// <param name="configFile">A configuration file.</param>
    /// <returns>The validator of the specified configuration file.</returns>
    protected virtual IConfigFileValidator CreateConfigFileValidator(ISafetyLogicEditorFileConfig configFile)
    {
      if (configFile is IApplicationConfigPart1)
      {
        return new AppPart1FileValidator(configFile);
      }
      else if (configFile is IApplicationConfigPart2)
      {
        return new AppPart2FileValidator(configFile);
      }
      else if (configFile is ISafetyConfigExtraData)
      {
        return new ExtraDataFileValidator(configFile);
      }
      else
      {
        // Unknown file kinds get a validator that adds nothing, rather than failing.
        return new DummyConfigFileValidator();
      }
    }

    /// <summary>
    /// Determines whether this instance is a Mute type.
    /// </summary>
    /// <param name="typeId">The type id.</param>
    /// <returns>
    ///   <c>true</c> if the type is a mute type; otherwise, <c>false</c>.
    /// </returns>
    public static bool IsMuteType(byte typeId)
    {
      // Covers 0x21-0x3A as one span, so the gap values 0x2B-0x30 count as mute here although
      // MuteInstanceValidator rejects them.
      return ((typeId >= 0x21 && typeId <= 0x3A) || typeId == 0x41);
    }

    /// <summary>
    /// Determines whether [is mode selection slave] [the specified type id].
    /// </summary>
    /// <param name="typeId">The type id.</param>
    /// <returns>
    ///   <c>true</c> if [is mode selection slave] otherwise, <c>false</c>.
    /// </returns>
    public static bool IsModeSelectionSlave(byte typeId)
    {
      return typeId == (byte)FunctionType.MSD;
    }
  }
}
