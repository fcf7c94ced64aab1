using System.Collections.Generic;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Interface to provides an IEnumerator of type IWbOutputConnector.
  /// </summary>
  public interface IWbOutputConnectorCollectionProvider
  {
    /// <summary>
    /// Gets all outputs.
    /// </summary>
    ICollection<IWbOutputConnector> Outputs { get; }
  }
}
