/*
 * The root of a diagram: read-only observable lists of its items and connections that views can
 * track, plus diagram-wide layout held in Info.
 */
using System.Collections.ObjectModel;

namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  public interface IWbDiagram : IWbDiagramElement
  {
    /// <summary>
    /// All items.
    /// </summary>
    ReadOnlyObservableCollection<IWbDiagramItem> Items { get; }

    /// <summary>
    /// Gets all connections.
    /// </summary>
    ReadOnlyObservableCollection<IWbDiagramConnection> Connections { get; }

    /// <summary>
    /// Information.
    /// </summary>
    IWbDiagramInfo Info { get; }
  }
}
