/*
 * Issues new identifiers and enumerates the ones it holds. The two CreateID forms report failure
 * differently: one returns false beside its out value, the other returns null.
 */
using System.Collections.Generic;
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  public interface IWbIdScope : IWbPart, IEnumerable<IWbId>
  {
    /// <summary>
    /// Creates a new ID.
    /// </summary>
    /// <param name="newId">(out) The new ID.</param>
    /// <returns><c>true</c> when successful.</returns>
    bool CreateID(out IWbId newId);

    /// <summary>
    /// Creates a new ID.
    /// </summary>
    /// <returns>The new ID. <c>null</c> if error.</returns>
    IWbId CreateID();
  }
}
