using System.Collections.Generic;

using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control {
  /****************************************************************/
  /// <summary>
  /// This collection is used to hold a set of POUs.
  /// </summary>
  public class AcfPouCollection : AcfCollection<IAcfPou> {
    /// <summary>
    /// Collection that holds POUs.
    /// </summary>
    public AcfPouCollection() : base() {}
    public AcfPouCollection(IEnumerable<IAcfPou> pous) : base(pous) {}
  }
}
