namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Description of IWbOutputConnector.
  /// </summary>
  public interface IWbOutputConnector : IWbConnector
  {
    /// <summary>
    /// Gets and sets to link.
    /// </summary>
    /// <value>
    /// To link.
    /// </value>
    IWbLink ToLink { get; set; }
  }
}
