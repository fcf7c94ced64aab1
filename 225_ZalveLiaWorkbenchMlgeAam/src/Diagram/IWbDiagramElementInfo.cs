namespace ZalveLia.Workbench.Mlge.Aam.Diagram
{
  /// <summary>
  /// The stored layout of a diagram element (diagrams, items, connections, connectors). No caller uses a member of its own.
  /// </summary>
  public interface IWbDiagramElementInfo
  {
  }
}
