namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Description of IWbInputConnector.
  /// </summary>
  public interface IWbInputConnector : IWbConnector
  {
    /// <summary>
    /// Gets and sets from link.
    /// </summary>
    /// <value>
    /// From link.
    /// </value>
    IWbLink FromLink { get; set; }
  }
}
