/*
 * Language container for the SFC, IL, ST, FBD and LD kinds. It takes its help link from a host
 * service, builds its persist id from the first POU definition and its own name, and hands out
 * increasing integer ids. The id counter and its support check both run under SyncRoot, so
 * GenerateIdMax and IdMax are serialized across threads. Each instance also carries a fresh Guid
 * that lives only in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Control.Imperative {
  public class Isa5LanguageContainer : AcfLanguageContainer,
                                       IIsa5IdMaxGenerator {
    private int _idMax;

    public Isa5LanguageContainer(AcfLanguageContainerKind kind)
      : base(kind) {
    }

    #region override LD help link from the parent project

    public override string HelpLink {
      get {
        var provider = (IAcfHelpLinkProvider)GetService(typeof( IAcfHelpLinkProvider ));
        if (provider == null)
          return string.Empty;
        // Looks the link up by the container kind's runtime type and value; a missing provider or
        // a null link both yield an empty string rather than null.
        var helpLink = provider.GetHelpLink(GetKind().GetType(), GetKind())
                               .HelpLink;
        return( helpLink != null ? helpLink : string.Empty );
      }
    }

    #endregion

    protected override AcfPersistId CreateIdCore() {
      var pou = GetThreadElements<IAcfPouDefinition>()
        .FirstOrDefault();
      // Without a POU definition among the thread elements, the persist id carries a null outer id
      // and only the name.
      return new Isa5LanguageContainerPersistId(pou != null ? (AcfPersistId)pou.Id : null,
                                                GetName());
    }

    public override IAcfSymbolicElementTable CreateSymbolicElementTable() {
      return new Isa5SymbolicElementTable(this);
    }

    #region Isa5LanguageContainer

    #region Id Generator

    public bool HasIdMax {
      get {
        lock (SyncRoot)
          switch (GetKind()) {
            case AcfLanguageContainerKind.SFC:
            case AcfLanguageContainerKind.IL:
            case AcfLanguageContainerKind.ST:
            case AcfLanguageContainerKind.FBD:
            case AcfLanguageContainerKind.LD:
              return true;
            default:
              return false;
          }
      }
    }

    public int GenerateIdMax() {
      lock (SyncRoot)
        return GenerateIdMaxCore();
    }

    public int IdMax {
      get {
        lock (SyncRoot)
          if (HasIdMax)
            return _idMax;
          return 0;
      }
      internal set { _idMax = value; }
    }

    int GenerateIdMaxCore() {
      // Increments before returning, so a fresh container returns 1, then 2; at int.MaxValue the
      // checked add throws OverflowException and _idMax is left unchanged.
      if (HasIdMax)
        return _idMax = checked( _idMax + 1 );
      throw new InvalidOperationException(SourceCode.NotSupportedIdMax);
    }

    #endregion

    public virtual IEnumerable<IAcfElement> LocateElements(int line, int column) {
      return Enumerable.Empty<IAcfElement>();
    }

    #endregion

    #region Unique for in-memory GUID for persistent on user options

    private readonly Guid _elementGuid = Guid.NewGuid();

    public Guid ElementGuid {
      get { return _elementGuid; }
    }

    #endregion
  }
}
