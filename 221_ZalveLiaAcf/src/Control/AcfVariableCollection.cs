/*
 * A collection of IAcfVariable items that reports the AcfVariable class, not the interface, as its
 * item type through GetItemsTypeCore; both constructors defer to the base collection.
 */
using System;
using System.Collections.Generic;

using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control {
  /****************************************************************/
  /// <summary>
  /// A collection of variables.
  /// </summary>
  
  public class AcfVariableCollection : AcfCollection<IAcfVariable> {
    public AcfVariableCollection() : base() {}
    public AcfVariableCollection(IEnumerable<IAcfVariable> variables) : base(variables) {}

    override protected Type GetItemsTypeCore() {
      return typeof(AcfVariable);
    }
  }
}
