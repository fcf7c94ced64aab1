/*
 * Base persist id for statements inside a language container: binding resolves the outer container
 * from the library root, then asks the subclass to pick the statement within it. Identity rests
 * entirely on the subclass's ToInt64, which both hashing and equality use.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control.Imperative {
  [Serializable]
  public class Isa5StatementPersistId : AcfPersistId {
    protected readonly IAcfLanguageContainerPersistId OuterLanguageContainerPersistId;

    public Isa5StatementPersistId(IAcfLanguageContainerPersistId outerPersistId) {
      OuterLanguageContainerPersistId = outerPersistId;
    }

    public override IAcfElement BindCore(IAcfLibrary root) {
      if (OuterLanguageContainerPersistId == null)
        return null;
      var languageContainer = (IAcfLanguageContainer)OuterLanguageContainerPersistId.Bind(root);
      // The base BindStatement returns null, so a subclass that does not override it never binds.
      return languageContainer == null ? null : BindStatement(languageContainer);
    }

    public virtual IAcfElement BindStatement(IAcfLanguageContainer languageContainer) { return null; }

    public override int GetHashCode() {
      return ToInt64().GetHashCode();
    }

    public override bool Equals(object obj) {
      if (ReferenceEquals(obj, this))
        return true;

      var peer = obj as Isa5StatementPersistId;
      if (peer == null)
        return false;

      if (peer.GetHashCode() != GetHashCode())
        return false;

      if (peer.ToInt64() != ToInt64())
        return false;

      // Equal numbers are not enough; two persist ids of different runtime types never compare
      // equal.
      return peer.GetType().Equals(GetType());
    }
  }
}
