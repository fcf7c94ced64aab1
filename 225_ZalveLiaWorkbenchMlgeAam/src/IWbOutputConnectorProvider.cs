/*
 * A grid shape exposing one output connector and deciding whether that output may be linked to a
 * given input connector, so a link can be checked before it is made.
 */
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  public interface IWbOutputConnectorProvider : IWbShape, IWbPart
  {
    /// <summary>
    /// Gets output connector.
    /// </summary>
    IWbOutputConnector Output { get; }

    /// <summary>
    /// The IWbOutputConnector is linkable ?
    /// </summary>
    /// <param name="toInput">To input.</param>
    /// <returns><c>true</c> if the connector is linkable; <c>false</c> otherwise.</returns>
    bool IsLinkableTo(IWbInputConnector toInput);
  }
}
