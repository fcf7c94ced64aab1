/*
 * A placeable node in a diagram that owns a read-only observable list of connectors, exposes its
 * bounds through Info and links back to its diagram.
 */
using System.Collections.ObjectModel;

namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  public interface IWbDiagramItem : IWbDiagramElement
  {
    /// <summary>
    /// Connectors.
    /// </summary>
    ReadOnlyObservableCollection<IWbDiagramConnector> Connectors { get; }

    /// <summary>
    /// Information.
    /// </summary>
    IWbDiagramItemInfo Info { get; }

    /// <summary>
    /// Diagram.
    /// </summary>
    IWbDiagram Diagram { get; }
  }
}
