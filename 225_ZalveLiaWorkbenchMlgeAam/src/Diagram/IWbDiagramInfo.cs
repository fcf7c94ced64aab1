/*
 * Layout settings of a whole diagram: overall size, grid cell size, minimum size and margin, all
 * settable doubles with change notification so the view can re-layout when any of them changes.
 */
using System.ComponentModel;
using System.Windows;

namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  /// <summary>
  /// The interface enforces no range and no relation between the size and the minimum size or cell
  /// size; any such rule has to be kept by implementers and callers.
  /// </summary>
  public interface IWbDiagramInfo : INotifyPropertyChanged, IWbDiagramElementInfo
  {
    /// <summary>
    /// Gets or sets the width.
    /// </summary>
    /// <value>
    /// The width.
    /// </value>
    double Width { get; set; }

    /// <summary>
    /// Gets or sets the height.
    /// </summary>
    /// <value>
    /// The height.
    /// </value>
    double Height { get; set; }

    /// <summary>
    /// Gets or sets the width of the cell.
    /// </summary>
    /// <value>
    /// The width of the cell.
    /// </value>
    double CellWidth { get; set; }

    /// <summary>
    /// Gets or sets the height of the cell.
    /// </summary>
    /// <value>
    /// The height of the cell.
    /// </value>
    double CellHeight { get; set; }

    /// <summary>
    /// Gets or sets the minimum width.
    /// </summary>
    /// <value>
    /// The minimum width.
    /// </value>
    double MinWidth { get; set; }

    /// <summary>
    /// Gets or sets the minimum height.
    /// </summary>
    /// <value>
    /// The minimum height.
    /// </value>
    double MinHeight { get; set; }

    /// <summary>
    /// Gets or sets the margin.
    /// </summary>
    /// <value>
    /// The margin.
    /// </value>
    double Margin { get; set; }
  }
}
