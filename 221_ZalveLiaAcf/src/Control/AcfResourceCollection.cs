using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control {
  /****************************************************************/
  /// <summary>
  /// This collection is used to hold a set of resources.
  /// </summary>
  public class AcfResourceCollection : AcfCollection<IAcfResource> {
    /// <summary>
    /// Collection that holds resources.
    /// </summary>
    public AcfResourceCollection() : base() {}
    public AcfResourceCollection(IEnumerable<IAcfResource> resources) : base(resources) {}
      }
}
