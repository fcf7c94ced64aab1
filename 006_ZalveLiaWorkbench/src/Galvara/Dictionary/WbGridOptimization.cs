namespace ZalveLia.Workbench.Aam.Dictionary
{
  /// <summary>
  /// To indicates the optimization to apply to WbGrid.
  /// </summary>
  public enum WbGridOptimization
  {
    /// <summary>
    /// The row is displayed and then we wait for a certain time (when ZalveLia monitoring is started).
    /// </summary>
    MonitoringStabilizationRate,

    /// <summary>
    /// WbGred instance is an extension of <see cref="Aaa.Component.VisualDocking.DefaultDockControl"/> which allow some optimization.
    /// </summary>
    VirtualMode,
  }
}
