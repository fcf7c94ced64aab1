/*
 * Keeps the statements of a language container and demands the EditLanguageContainer feature
 * before each clear, insert and removal. After every insert or removal it re-chains power flow, so
 * each non-rung power-flow statement's EN follows its predecessor's ENO.
 */
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.ComponentModel;

namespace ZalveLia.ObviFen.Control.Imperative {
  using Acf.Control.Imperative.Ld;

  public class Isa5StatementCollection : Isa5Collection<IAcfExpression> {

    public Isa5StatementCollection()
      : base(AcfControlFeatures.EditLanguageContainer,
             AcfControlFeatures.EditLanguageContainer) {
    }

    public Isa5StatementCollection(IEnumerable<IAcfExpression> enumeration)
      : base(AcfControlFeatures.EditLanguageContainer,
             AcfControlFeatures.EditLanguageContainer,
             enumeration) {
    }

    protected override void ClearItemsCore() {
      DemandFeature("ClearItems",
                    AcfControlFeatures.EditLanguageContainer,
                    AcfFeatureArgs.Empty);
      base.ClearItemsCore();
    }

    protected override void InsertItemCore(int index, IAcfExpression item) {
      DemandFeature("InsertItem",
                    AcfControlFeatures.EditLanguageContainer,
                    new AcfElementFeatureArg(item));

      base.InsertItemCore(index, item);
      AdjustPowerFlow(null);
    }

    protected override void RemoveItemCore(int index) {
      var item = Items[index];
      DemandFeature("InsertItem",
                    AcfControlFeatures.EditLanguageContainer,
                    new AcfElementFeatureArg(item));
      base.RemoveItemCore(index);
      // The removed item is detached here, and AdjustPowerFlow then clears its EN, so it keeps
      // neither a parent nor an input wired into this collection.
      item.Parent = null;
      // The new first statement no longer has a predecessor to link to.
      if (index == 0 && Count > 0 && item is IAcfPowerFlowStatement && !(item is IAcfRung)) {
        var next = this[0] as IAcfPowerFlowStatement;
        if (next != null && !(next is IAcfRung))
          next.EN = null;
      }
      AdjustPowerFlow(item as IAcfPowerFlowStatement);
    }

    private void AdjustPowerFlow(IAcfPowerFlowStatement item) {
      if (item != null)
        item.EN = null;
      // Starts at 1 because the first statement has no predecessor. For A, B, C all plain
      // power-flow statements, B.EN becomes A.ENO and C.EN becomes B.ENO. If B were a rung,
      // neither B nor C would be rewired, and any EN already set on them is kept.
      for (var index = 1; index < Count; index++) {
        var previous = this[index - 1] as IAcfPowerFlowStatement;
        var current = this[index] as IAcfPowerFlowStatement;
        // Both statemant are of type ACfpowerflowstatement
        if (previous != null && 
            current != null &&
      // Only if current is not a rung
            !(current is IAcfRung) &&
      // Only if previous is not a rung
            !(previous is IAcfRung)) {
          current.EN = previous.ENO;
        }
      }
    }
  }
}
