using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative;

namespace ZalveLia.ObviFen.Control.Imperative.Ld {
  /// <summary>
  /// Identifies one ladder branch by rung and position, looked up again in the traced statements.
  /// </summary>
  [Serializable]
  public class Isa5QLDBranchPersistId : Isa5StatementPersistId,
                                        IAcfExpressionPersistId {
    #region Constructor/Destructor

    private readonly Isa5QLDBranchCore _branchCore = new Isa5QLDBranchCore();

    public Isa5QLDBranchPersistId(IAcfLanguageContainerPersistId outerPersistId, Isa5QLDBranchCore branchCore)
      : base(outerPersistId) {
      _branchCore = branchCore;
    }

    #endregion

    #region Methods

    public override IAcfElement BindStatement(IAcfLanguageContainer languageContainer) {
      if (languageContainer == null)
        return null;
      // Without a statement tracer service the branch cannot be found, so null is returned.
      var tracer = languageContainer.GetService(typeof( IIsa5StatementTracer ))
        as IIsa5StatementTracer;
      if (tracer == null)
        return null;

      var traces = tracer.Trace(languageContainer)
                         .OfType<Isa5QLDBranch>();
      // The first traced branch with an equal core is returned; later duplicates are never
      // reached.
      return traces.FirstOrDefault(statement => statement.BranchCore.Equals(_branchCore));
    }

    #endregion

    #region IAcfExpressionPersistId Members

    /// <summary>Returns the integer representation of the AcfElement that is 
    ///          identified by this AcfElementPersistId.</summary>
    public override long ToInt64() {
      int leftIdentifier;
      int rightIdentifier;
      ToInt32Pair(out leftIdentifier, out rightIdentifier);
      // X goes to the high 32 bits, the rung-and-Y value to the low part, with a borrow if that
      // value is negative.
      return ((long)leftIdentifier << 32) + rightIdentifier;
    }

    public override string ToString() {
      return string.Format("{0}LdSubBranch[REF:RUNG {1}, BRANCH: {2}, {3}]",
                           OuterLanguageContainerPersistId != null
                             ? string.Format("{0} + ", OuterLanguageContainerPersistId)
                             : string.Empty,
                           _branchCore.RungY,
                           _branchCore.X,
                           _branchCore.Y);
    }

    /// <summary>Transforms this AcfElementPersistId into a pair of integers that 
    ///          uniquely identifier an AcfElement within a database composed of 
    ///          multiples AcfLanguageContainer.</summary>
    /// <param name="leftIdentifier">Upper part of the pair of integer</param>
    /// <param name="rightIdentifier">Lower part of the pair of integer</param>
    public void ToInt32Pair(out int leftIdentifier, out int rightIdentifier) {
      // X alone makes the upper part; RungY takes bits from 10 up and Y the low 10: rung 2, Y 5
      // gives 2053. Y of 1024 or more overlaps the next rung.
      leftIdentifier = _branchCore.X;
      rightIdentifier = (_branchCore.RungY << 10) + _branchCore.Y;
    }

    #endregion
  }
}
