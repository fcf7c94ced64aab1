/*
 * Persist id for a ladder sub-branch, keyed by an Isa5QLDBranchCore of RungY, X and Y inside an
 * outer language container. Binding traces the container's statements through its statement tracer
 * service and returns the first sub-branch whose core equals the stored one. The core is also
 * packed into a 64-bit number that the base class uses for hashing and equality.
 */
using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative;

namespace ZalveLia.ObviFen.Control.Imperative.Ld {
  [Serializable]
  public class Isa5QLDSubBranchPersistId : Isa5StatementPersistId,
                                           IAcfExpressionPersistId {
    #region Constructor/Destructor

    private readonly Isa5QLDBranchCore _subBranchCore = new Isa5QLDBranchCore();

    public Isa5QLDSubBranchPersistId(IAcfLanguageContainerPersistId outerPersistId, Isa5QLDBranchCore subBranchCore)
      : base(outerPersistId) {
      _subBranchCore = subBranchCore;
    }

    #endregion

    #region Methods

    public override IAcfElement BindStatement(IAcfLanguageContainer languageContainer) {
      if (languageContainer == null)
        return null;
      var tracer = languageContainer.GetService(typeof( IIsa5StatementTracer ))
        as IIsa5StatementTracer;
      if (tracer == null)
        return null;

      // A container without the tracer service, or with no matching sub-branch, binds to null.
      var traces = tracer.Trace(languageContainer)
                         .OfType<Isa5QLDSubBranch>();
      return traces.FirstOrDefault(statement => statement.SubBranchCore.Equals(_subBranchCore));
    }

    #endregion

    #region IAcfExpressionPersistId Members

    /// <summary>Returns the integer representation of the AcfElement that is 
    ///          identified by this AcfElementPersistId.</summary>
    public override long ToInt64() {
      int leftIdentifier;
      int rightIdentifier;
      ToInt32Pair(out leftIdentifier, out rightIdentifier);
      // X goes in the upper 32 bits and the packed rung and Y in the lower. For RungY=3, Y=5, X=2
      // the pair is (2, 3077) and the result is 8589934592 + 3077 = 8589937669.
      return ((long)leftIdentifier << 32) + rightIdentifier;
    }

    public override string ToString() {
      return string.Format("{0}LdSubBranch[REF:RUNG {1}, SUBBRANCH: {2}, {3}]",
                           OuterLanguageContainerPersistId != null
                             ? string.Format("{0} + ", OuterLanguageContainerPersistId)
                             : string.Empty,
                           _subBranchCore.RungY,
                           _subBranchCore.X,
                           _subBranchCore.Y);
    }

    /// <summary>Transforms this AcfElementPersistId into a pair of integers that 
    ///          uniquely identifier an AcfElement within a database composed of 
    ///          multiples AcfLanguageContainer.</summary>
    /// <param name="leftIdentifier">Upper part of the pair of integer</param>
    /// <param name="rightIdentifier">Lower part of the pair of integer</param>
    public void ToInt32Pair(out int leftIdentifier, out int rightIdentifier) {
      leftIdentifier = _subBranchCore.X;
      // Shifting RungY by 10 leaves the low 10 bits for Y, so Y values from 0 to 1023 do not spill
      // into the rung part.
      rightIdentifier = (_subBranchCore.RungY << 10) + _subBranchCore.Y;
    }

    #endregion
  }
}
