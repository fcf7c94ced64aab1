namespace LORLEVEX.DefaultPresentationBuilders
{
  using LORLEVEX.Model.Core;
  using LORLEVEX.Utilities.Message;

  /// <summary>
  /// Pairs a node with the connection of its host.
  /// </summary>
  public class NodeWithHostConnection
  {
    /// <summary>
    /// Holds the node together with the connection of its host, which can differ from the node's
    /// own connection.
    /// </summary>
    public NodeWithHostConnection(INode node, IConnection connection)
    {
      this.Node = node;
      this.Connection = connection;
    }

    /// <summary>
    /// Gets the node.
    /// </summary>
    public INode Node { get; private set; }

    /// <summary>
    /// Gets the host connection.
    /// </summary>
    public IConnection Connection { get; private set; }
  }
}
