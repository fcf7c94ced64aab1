/*
 * A grid shape exposing a single input connector for links.
 */
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  public interface IWbInputConnectorProvider : IWbShape, IWbPart
  {
    /// <summary>
    /// Gets input connector.
    /// </summary>
    IWbInputConnector Input { get; }
  }
}
