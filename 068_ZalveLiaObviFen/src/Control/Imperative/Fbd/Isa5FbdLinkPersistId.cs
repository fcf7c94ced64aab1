using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative;

namespace ZalveLia.ObviFen.Control.Imperative.Fbd {
  /// <summary>
  /// Identifies one function-block link by its link core, looked up again in the container's traced
  /// statements.
  /// </summary>
  [Serializable]
  public class Isa5FbdLinkPersistId : Isa5StatementPersistId,
                                      IAcfExpressionPersistId {
    #region Constructor/Destructor

    private readonly Isa5FbdLinkCore _linkCore = new Isa5FbdLinkCore();

    public Isa5FbdLinkPersistId(IAcfLanguageContainerPersistId outerPersistId, Isa5FbdLinkCore linkCore)
      : base(outerPersistId) {
      _linkCore = linkCore;
    }

    #endregion

    #region Methods

    public override IAcfElement BindStatement(IAcfLanguageContainer languageContainer) {
      if (languageContainer == null)
        return null;
      // Without a statement tracer service the link cannot be found, so null is returned.
      var tracer = languageContainer.GetService(typeof( IIsa5StatementTracer ))
        as IIsa5StatementTracer;
      if (tracer == null)
        return null;

      var traces = tracer.Trace(languageContainer)
                         .OfType<Isa5FBDLink>();
      // The first traced link whose core equals this one wins; duplicates after it are never
      // returned.
      return traces.FirstOrDefault(statement => statement.LinkCore.Equals(_linkCore));
    }

    #endregion

    #region IAcfExpressionPersistId Members

    /// <summary>Returns the integer representation of the AcfElement that is 
    ///          identified by this AcfElementPersistId.</summary>
    public override long ToInt64() {
      int leftIdentifier;
      int rightIdentifier;
      ToInt32Pair(out leftIdentifier, out rightIdentifier);
      // Left identifier goes to the high 32 bits. Adding a negative right identifier borrows from
      // the high half, e.g. left 1, right -1 gives 0xFFFFFFFF.
      return ((long)leftIdentifier << 32) + rightIdentifier;
    }

    public override string ToString() {
      return string.Format("{0}FbdLink[REF:{1}, {2}, {3}, {4}]",
                           OuterLanguageContainerPersistId != null
                             ? string.Format("{0} + ", OuterLanguageContainerPersistId)
                             : string.Empty,
                           _linkCore.LeftId,
                           _linkCore.LeftPort,
                           _linkCore.RightId,
                           _linkCore.RightPort);
    }

    /// <summary>Transforms this AcfElementPersistId into a pair of integers that 
    ///          uniquely identifier an AcfElement within a database composed of 
    ///          multiples AcfLanguageContainer.</summary>
    /// <param name="leftIdentifier">Upper part of the pair of integer</param>
    /// <param name="rightIdentifier">Lower part of the pair of integer</param>
    public void ToInt32Pair(out int leftIdentifier, out int rightIdentifier) {
      // Port takes the low 10 bits, id the rest: id 3, port 2 gives 3074. Ports of 1024 or more,
      // or ids of 2^21 or more, overlap or overflow silently.
      leftIdentifier = (_linkCore.LeftId << 10) + _linkCore.LeftPort;
      rightIdentifier = (_linkCore.RightId << 10) + _linkCore.RightPort;
    }

    /// <summary>Defines the default comparison method(GetHashCode), which is
    ///          suitable for most cases. Objects that represent the same value 
    ///          should override the comparison operation.</summary>
    /// <param name="obj">Some object to compare to this object</param>
    public override bool Equals(object obj) {
      if (ReferenceEquals(this, obj)) return( true );

      var objectToCompare = obj as Isa5FbdLinkPersistId;
      if (objectToCompare == null) return( false );

      // Core equality is checked first; the base then also requires the same encoded number and
      // the same type.
      if (!_linkCore.Equals(objectToCompare._linkCore)) return( false );
      return( base.Equals(obj) );
    }

    /// <summary>Serves as a hash function for this type.</summary>
    public override int GetHashCode() {
      // Hash comes from the encoded number, so equal link cores always hash alike.
      return( base.GetHashCode() );
    }

    #endregion
  }
}
