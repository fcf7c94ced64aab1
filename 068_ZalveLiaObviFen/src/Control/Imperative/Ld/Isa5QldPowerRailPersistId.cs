using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.ObviFen.Control.Imperative;

namespace ZalveLia.ObviFen.Control.Imperative.Ld {
  /// <summary>
  /// Identifies the left or right power rail of a ladder container by a flag, not by a position.
  /// </summary>
  [Serializable]
  public class Isa5QldPowerRailPersistId : Isa5StatementPersistId,
                                           IAcfExpressionPersistId {
    private readonly bool _leftRight;

    public Isa5QldPowerRailPersistId(IAcfLanguageContainerPersistId outerPersistId, bool leftRight)
      : base(outerPersistId) {
      _leftRight = leftRight;
    }

    public override IAcfElement BindStatement(IAcfLanguageContainer languageContainer) {
      if (languageContainer == null)
        return null;
      var tracer = languageContainer.GetService(typeof( IIsa5StatementTracer ))
        as IIsa5StatementTracer;
      if (tracer == null)
        return null;

      var traces = tracer.Trace(languageContainer)
                         .OfType<IAcfPowerRail>();
      // True means the last traced rail and false the first, relying on the tracer's order.
      return _leftRight ? traces.LastOrDefault() : traces.FirstOrDefault();
    }

    public override string ToString() {
      return string.Format("{0}Ld PowerRail[REF:{1}]",
                           OuterLanguageContainerPersistId != null
                             ? string.Format("{0} + ", OuterLanguageContainerPersistId)
                             : string.Empty,
                           _leftRight);
    }

    /// <summary>Returns the integer representation of the AcfElement that is 
    ///          identified by this AcfElementPersistId.</summary>
    public override long ToInt64() {
      int leftIdentifier;
      int rightIdentifier;
      ToInt32Pair(out leftIdentifier, out rightIdentifier);
      return ((long)leftIdentifier << 32) + rightIdentifier;
    }

    /// <summary>Transforms this AcfElementPersistId into a pair of integers that 
    ///          uniquely identifier an AcfElement within a database composed of 
    ///          multiples AcfLanguageContainer.</summary>
    /// <param name="leftIdentifier">Upper part of the pair of integer</param>
    /// <param name="rightIdentifier">Lower part of the pair of integer</param>
    public void ToInt32Pair(out int leftIdentifier, out int rightIdentifier) {
      // The two flags give the pairs (0, -1) and (-1, 0), which encode as 0xFFFFFFFF and
      // -0x100000000, so the two rails never collide.
      leftIdentifier = _leftRight ? 00 : -01;
      rightIdentifier = _leftRight ? -01 : 0;
    }
  }
}
