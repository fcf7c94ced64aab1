using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Defines border options.
  /// </summary>
  public interface IWbBorderOptions : INotifyPropertyChanged
  {
    /// <summary>
    /// A value indicating whether display a border.
    /// </summary>
    bool Enable { get; }

    /// <summary>
    /// Gets the line color.
    /// </summary>
    Color LineColor { get; }

    /// <summary>
    /// Gets the line style.
    /// </summary>
    DashStyle LineStyle { get; }

    /// <summary>
    /// Gets the width of the line.
    /// </summary>
    int LineWidth { get; }

    /// <summary>
    /// Gets the size of each horizontal rule.
    /// </summary>
    double HorizontalGridSize { get; }

    /// <summary>
    /// Gets the size of each vertical rule.
    /// </summary>
    double VerticalGridSize { get; }

    /// <summary>
    /// Gets the smallest unit of the horizontal rule.
    /// </summary>
    double HorizontalUnitSize { get; }

    /// <summary>
    /// Gets the smallest unit of the vertical rule.
    /// </summary>
    double VerticalUnitSize { get; }
  }
}
