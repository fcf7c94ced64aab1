using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  public class LogicValidatorV9 : LogicValidatorV7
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
        validator = new AppPart1FileValidatorV9(configFile);
      }
      else if (configFile is IApplicationConfigPart2)
      { 
        validator = new AppPart2FileValidatorV9(configFile);
      }

      // Files it does not handle fall back to the V7 factory and then to the base one.
      return validator ?? base.CreateConfigFileValidator(configFile);
    }
  }
}
