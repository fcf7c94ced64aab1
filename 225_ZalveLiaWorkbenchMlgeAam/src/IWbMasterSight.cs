/*
 * The view over a master document: it enumerates its sub-sights, reports which one is active and
 * provides property pages.
 */
using System.Collections.Generic;
using ZalveLia.Acf.VsxBase.PropertyPage;

namespace ZalveLia.Workbench.Mlge.Aam
{
  public interface IWbMasterSight : IPropertyPageProvider, IEnumerable<IWbSubSight>, System.IDisposable
  {
    /// <summary>
    /// Gets the master document (project's document).
    /// </summary>
    IWbMasterDocument Document { get; }

    /// <summary>
    /// Gets the active sub-sight.
    /// </summary>
    IWbSubSight Active { get; }
  }
}
