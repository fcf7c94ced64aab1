namespace ZalveLia.Workbench.Galvara.Mlge
{
  /// <summary>
  /// Indicates the POU access mode
  /// </summary>
  /// <remarks>
  /// Access Mode handled by WB IEC editors
  /// </remarks>
  public enum WbPouAccessMode
  {
    /// <summary>
    /// Editor and Viewer are disabled
    /// </summary>
    NoAccess,

    /// <summary>
    /// Editor and Viewer are enabled but user can work at POU level
    /// </summary>
    Partial,

    /// <summary>
    /// Editor and Viewer are enabled without ability to update
    /// </summary>
    ReadOnly,

    /// <summary>
    /// Editor and Viewer are enabled with ability to update
    /// </summary>
    ReadWrite
  }
}
