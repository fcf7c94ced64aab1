/*
 * Direction of a connector, exposed as two separate read-only booleans for input and output, with
 * change notification.
 */
using System.ComponentModel;
using System.Windows;

namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  public interface IWbDiagramConnectorInfo : INotifyPropertyChanged, IWbDiagramElementInfo
  {
    /// <summary>
    /// Gets a value that indicates whether this connector is an input.
    /// </summary>
    bool IsInput { get; }

    /// <summary>
    /// Gets a value that indicates whether this connector is an output.
    /// </summary>
    bool IsOutput { get; }
  }
}
