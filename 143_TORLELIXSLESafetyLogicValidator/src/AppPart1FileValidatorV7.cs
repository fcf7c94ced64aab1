using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  public class AppPart1FileValidatorV7 : AppPart1FileValidator
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AppPart1FileValidatorV7" /> class.
    /// </summary>
    /// <param name="configFile">The config file.</param>
    public AppPart1FileValidatorV7(ISafetyLogicEditorFileConfig configFile)
      : base(configFile)
    {
    }

    /// <summary>
    /// Gets the SMF instance validator.
    /// </summary>
    protected override SMFInstanceValidator SmfInstanceValidator
    {
      // Created lazily on first use and then reused through the shared base field, so the V7
      // validator replaces the base one.
      get {return smfInstanceValidator_ ?? (smfInstanceValidator_ = new SMFInstanceValidatorV7());}
    }

    /// <summary>
    /// Gets the mute instance validator.
    /// </summary>
    protected override MuteInstanceValidator MuteInstanceValidator
    {
      // The V7 mute validator adds the alias check on the block name.
      get {return muteInstanceValidator_ ?? (muteInstanceValidator_ = new MuteInstanceValidatorV7());}
    }
  }
}
