using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  public class LogicValidatorV10 : LogicValidatorV9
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
        validator = new AppPart1FileValidatorV10(configFile);
      }

      // Part 2 files fall back to V9, so V10 uses the V9 part-2 validator.
      return validator ?? base.CreateConfigFileValidator(configFile);
    }
  }
}
