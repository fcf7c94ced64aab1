using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
  /// <summary>
  /// Keeps the V7 mute validator and changes only the SMF and LLA validators.
  /// </summary>
  public class AppPart1FileValidatorV9 : AppPart1FileValidatorV7
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AppPart1FileValidatorV9" /> class.
    /// </summary>
    /// <param name="configFile">The config file.</param>
    public AppPart1FileValidatorV9(ISafetyLogicEditorFileConfig configFile)
      : base(configFile)
    {
    }

    /// <summary>
    /// Gets the SMF instance validator.
    /// </summary>
    protected override SMFInstanceValidator SmfInstanceValidator
    {
      // Replaces the V7 SMF validator through the same lazily filled field.
      get {return smfInstanceValidator_ ?? (smfInstanceValidator_ = new SMFInstanceValidatorV9());}
    }

    /// <summary>
    /// Gets the LLA instance validator.
    /// </summary>
    protected override LLAInstanceValidator LlaInstanceValidator
    {
      // The V9 LLA validator is created on first access and reused afterwards.
      get {return llaInstanceValidator_ ?? (llaInstanceValidator_ = new LLAInstanceValidatorV9());}
    }
  }
}
