using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Provides data for a IWbShape's event.
  /// </summary>
  public interface IWbShapeEventArgs : IWbEventArgs, IWbPart
  {
    /// <summary>
    /// Gets a shape.
    /// </summary>
    IWbShape Shape { get; }
  }
}
