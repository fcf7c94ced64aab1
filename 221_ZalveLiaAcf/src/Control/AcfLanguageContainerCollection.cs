/*
 * A collection of language containers whose clear, insert, remove and set operations each run the
 * base implementation while holding the lock on SyncRoot. Its constructors pass the add and remove
 * language container features to the base collection.
 */
using System.Collections.Generic;

using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control {
  public class AcfLanguageContainerCollection : AcfCollection<IAcfLanguageContainer> {
    public AcfLanguageContainerCollection()
      : base(AcfControlFeatures.AddLanguageContainer, AcfControlFeatures.RemoveLanguageContainer) {
    }

    public AcfLanguageContainerCollection(IEnumerable<IAcfLanguageContainer> collection)
      : base(AcfControlFeatures.AddLanguageContainer, AcfControlFeatures.RemoveLanguageContainer, collection) {
    }

    /// <summary>
    /// Each of the four overrides adds only the lock; the item handling itself stays in the base
    /// class.
    /// </summary>
    protected override void ClearItemsCore() {
      lock(SyncRoot) {
        base.ClearItemsCore();
      }
    }
    protected override void InsertItemCore(int index, IAcfLanguageContainer item) {
      lock(SyncRoot) {
        base.InsertItemCore(index, item);
      }
    }
    protected override void RemoveItemCore(int index) {
      lock(SyncRoot) {
        base.RemoveItemCore(index);
      }
    }
    protected override void SetItemCore(int index, IAcfLanguageContainer item) {
      lock(SyncRoot) {
        base.SetItemCore(index, item);
      }
    }
  }
}
