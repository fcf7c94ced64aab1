/*
 * A link between two connectors of a diagram, with a start and an end connector, its own geometry
 * info and a back-reference to the owning diagram.
 */
namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  public interface IWbDiagramConnection : IWbDiagramElement
  {
    /// <summary>
    /// Connector.
    /// </summary>
    IWbDiagramConnector EndConnector { get; }

    /// <summary>
    /// Connector.
    /// </summary>
    IWbDiagramConnector StartConnector { get; }

    /// <summary>
    /// Information.
    /// </summary>
    IWbDiagramConnectionInfo Info { get; }

    /// <summary>
    /// Diagram.
    /// </summary>
    IWbDiagram Diagram { get; }
  }
}
