namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// A connection point of a shape (input and output connectors). No caller uses a member of its own.
  /// </summary>
  public interface IWbConnector
  {
  }
}
