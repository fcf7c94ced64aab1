/*
 * A connection point on a diagram item. It knows its owning item and diagram, enumerates the
 * connections attached to it, and answers whether a new connection to another connector is
 * allowed. The optional flag, false by default, skips the check for a connection that already
 * joins the two connectors.
 */
using System.Collections.Generic;

namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  public interface IWbDiagramConnector : IWbDiagramElement
  {
    /// <summary>
    /// Gets the item, which contains this connector.
    /// </summary>
    IWbDiagramItem Item { get; }

    /// <summary>
    /// Information.
    /// </summary>
    IWbDiagramConnectorInfo Info { get; }

    /// <summary>
    /// Diagram.
    /// </summary>
    IWbDiagram Diagram { get; }

    /// <summary>
    /// All connections.
    /// </summary>
    IEnumerable<IWbDiagramConnection> Connections { get; }

    /// <summary>
    /// Determines whether this connector can be used to connect to the specified connector.
    /// </summary>
    /// <param name="connector">Connector to test.</param>
    /// <param name="skipExistingConnection">true to skip the test of existing connection to the specified connection.</param>
    /// <returns>true if a connection can be made; otherwise, false.</returns>
    bool CanConnectTo(IWbDiagramConnector connector, bool skipExistingConnection = false);
  }
}
