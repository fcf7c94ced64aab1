using System.Collections.Generic;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Interface to provides an IEnumerator of type IWbInputConnector.
  /// </summary>
  public interface IWbInputConnectorCollectionProvider
  {
    /// <summary>
    /// Gets all inputs.
    /// </summary>
    ICollection<IWbInputConnector> Inputs { get; }
  }
}
