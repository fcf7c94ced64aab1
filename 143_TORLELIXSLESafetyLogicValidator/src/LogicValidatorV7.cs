using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  public class LogicValidatorV7 : LogicValidator
  {
    /// <summary>
    /// Creates the configuration file validator.
    /// </summary>
    /// <param name="configFile">A configuration file.</param>
    /// <returns>
    /// The validator of the specified configuration file.
    /// </returns>
    protected override IConfigFileValidator CreateConfigFileValidator(ISafetyLogicEditorFileConfig configFile)
    {
      IConfigFileValidator validator = null;
      if (configFile is IApplicationConfigPart1)
      {
        validator = new AppPart1FileValidatorV7(configFile);
      }
      else if (configFile is IApplicationConfigPart2)
      { 
        validator = new AppPart2FileValidatorV7(configFile);
      }

      // Files other than the two parts fall through to the base, so extra data still gets its
      // validator.
      return validator ?? base.CreateConfigFileValidator(configFile);
    }
  }
}
