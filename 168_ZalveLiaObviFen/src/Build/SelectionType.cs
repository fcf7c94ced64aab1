namespace ZalveLia.ObviFen.Build {
  using System;

  /// <summary>
  /// The selection type.
  /// </summary>
  public class SelectionType {

    /// <summary>
    /// Project seletion.
    /// </summary>
    public const String Project         = "Project";

    /// <summary>
    /// Configuration selection.
    /// </summary>
    public const String Configuration   = "Configuration";

    /// <summary>
    /// Resource (device) selection
    /// </summary>
    public const String Resource        = "Resource";

    /// <summary>
    /// POU selection.
    /// </summary>
    public const String Pou             = "POU";
  }
}
