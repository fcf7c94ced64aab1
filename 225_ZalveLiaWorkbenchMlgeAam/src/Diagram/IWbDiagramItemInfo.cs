/*
 * Bounds of a diagram item as top, left, width and height; unlike the diagram's own layout info,
 * none of these can be set through this interface, so moving or resizing has to go through the
 * implementing type.
 */
using System.ComponentModel;
using System.Windows;

namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  public interface IWbDiagramItemInfo : INotifyPropertyChanged, IWbDiagramElementInfo
  {
    /// <summary>
    /// Gets the top.
    /// </summary>
    /// <value>
    /// The top.
    /// </value>
    double Top { get; }

    /// <summary>
    /// Gets the left.
    /// </summary>
    /// <value>
    /// The left.
    /// </value>
    double Left { get; }

    /// <summary>
    /// Gets the width.
    /// </summary>
    /// <value>
    /// The width.
    /// </value>
    double Width { get; }

    /// <summary>
    /// Gets the height.
    /// </summary>
    /// <value>
    /// The height.
    /// </value>
    double Height { get; }
  }
}
