using System.Drawing;
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Defines a shape that sizes only one GridCell.
  /// </summary>
  public interface IWbShape : IWbPart
  {
    /// <summary>
    /// Gets the cells bounds.
    /// </summary>
    RectangleF CellsBounds { get; }
  }
}
