/*
 * Models a link between two SFC elements: its From and To ends, the parser symbol type recorded
 * for each end, and a broken line whose first and last points are the drawn endpoints. Setting
 * From or To takes the SyncRoot lock, ignores an unchanged reference, stores through a virtual
 * hook and defers a change notice. NotifyPropertiesChanged is then called outside the lock. The
 * broken line is created on the first read of BrokenLine. Equality compares which ends are set,
 * the ends themselves and the broken lines.
 */
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.ObviFen.Grammars;
using SfcLanguageContainerParser = ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
  public class Isa5SfcLinkBase : Isa5SfcElement, IAcfBrokenLineProvider
  {
    private IAcfBrokenLine _brokenLine;
    private IAcfSfcElement _from;
    private IAcfSfcElement _to;

    /// <summary>
    /// An unmapped qualifier maps to SYMB_ERROR, so it matches only when FromType is SYMB_ERROR.
    /// </summary>
    internal bool IsFromTypeCorrespondsQualifier(AcfSequenceQualifier qualifier)
    {
      return FromType == SequenceQualifierToSymbolType(qualifier);
    }

    internal SfcLanguageContainerParser.Isa5SfcSymbolType FromType { get; set; }
    internal SfcLanguageContainerParser.Isa5SfcSymbolType ToType { get; set; }

    public Isa5SfcLinkBase(IAcfElement context) : base(context) { }

    #region Implementation of IAcfLink

    public IAcfPoint GetFromPoint()
    {
      // Returns null when fewer than two points exist. The field is read directly, so a line
      // not yet created through BrokenLine also gives null.
      return !IsLinkPointsValid() ? null : _brokenLine.Points.First();
    }

    public IAcfPoint GetToPoint()
    {
      return !IsLinkPointsValid() ? null : _brokenLine.Points.Last();
    }

    #endregion

    #region Implementation of IAcfSfcLink

    public IAcfSfcElement From
    {
      get
      {
        return _from;
      }
      set
      {
        lock (SyncRoot)
          SetFrom(value);
        // Runs after the lock is released, even when the reference was unchanged and nothing was
        // deferred.
        NotifyPropertiesChanged();
      }
    }

    private void SetFrom(IAcfSfcElement from)
    {
      if (ReferenceEquals(from, From))
        return;

      SetFromCore(from);
      DeferPropertyChanged("from");
    }

    /// <summary>
    /// The base only stores the value. An override runs under the lock and only for a reference
    /// that differs from the current one.
    /// </summary>
    protected virtual void SetFromCore(IAcfSfcElement from)
    {
      _from = from;
    }

    public IAcfSfcElement To
    {
      get
      {
        return _to;
      }
      set
      {
        lock (SyncRoot)
          SetTo(value);
        NotifyPropertiesChanged();
      }
    }

    private void SetTo(IAcfSfcElement to)
    {
      if (ReferenceEquals(to, To))
        return;

      SetToCore(to);
      DeferPropertyChanged("to");
    }

    protected virtual void SetToCore(IAcfSfcElement to)
    {
      _to = to;
    }

    /// <summary>
    /// Reads the field rather than BrokenLine, so checking the points never creates a line.
    /// </summary>
    private bool IsLinkPointsValid() { return _brokenLine != null && _brokenLine.Points.Count >= 2; }

    #endregion

    #region Static Implementation

    private static SfcLanguageContainerParser.Isa5SfcSymbolType SequenceQualifierToSymbolType(AcfSequenceQualifier qualifier)
    {
      switch (qualifier)
      {
        case AcfSequenceQualifier.SelectionDivergence:  return SfcLanguageContainerParser.Isa5SfcSymbolType.SYMB_ORDIV;
        case AcfSequenceQualifier.SelectionConvergence:   return SfcLanguageContainerParser.Isa5SfcSymbolType.SYMB_ORCONV;
        case AcfSequenceQualifier.SimultaneousDivergence:       return SfcLanguageContainerParser.Isa5SfcSymbolType.SYMB_ANDDIV;
        case AcfSequenceQualifier.SimultaneousConvergence:     return SfcLanguageContainerParser.Isa5SfcSymbolType.SYMB_ANDCONV;
        default:            return SfcLanguageContainerParser.Isa5SfcSymbolType.SYMB_ERROR;
      }
    }

    #endregion

    #region Implementation of IAcfBrokenLineProvider

    public IAcfBrokenLine BrokenLine
    {
      get
      {
        if (_brokenLine == null)
        {
          // The first read creates an Isa5SfcBrokenLine and passes it to PostInitializeChild.
          // Later reads return that same instance.
          return InitializeBrokenLine();
        }
        else
          return _brokenLine;
      }
    }
    private IAcfBrokenLine InitializeBrokenLine()
    {
      _brokenLine = new Isa5SfcBrokenLine();
      PostInitializeChild(_brokenLine);
      return _brokenLine;
    }
    #endregion

    #region Overrides of Isa5SfcElement

    public override int GetHashCode()
    {
      int hashCode = From != null ? 1 : 0;
      // The shift amount is 1 plus 1 if To is set, so the hash is 4 when both ends are set, 2 when
      // only From is set, and 0 whenever From is null. It reflects only which ends are present.
      hashCode <<= 1 + (To != null ? 1 : 0);
      return hashCode;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(obj, this))
        return true;

      if (obj == null)
        return false;

      if (obj.GetHashCode() != GetHashCode())
        return false;

      var link = obj as Isa5SfcLinkBase;
      if (link == null)
        return false;

      // Each end must be null on both links, or set on both and equal by Equals. From is checked
      // first, then To.
      if ((link.From == null && From != null) || (link.From != null && From == null))
        return false;

      if ((link.From != null && From != null) && !link.From.Equals(From))
        return false;

      if ((link.To == null && To != null) || (link.To != null && To == null))
        return false;

      if ((link.To != null && To != null) && !link.To.Equals(To))
        return false;

      // Reading BrokenLine creates a line on a link that has none, so comparing links can create
      // lines.
      return link.BrokenLine.Equals(BrokenLine);
    }

    public override string ToString()
    {
      // An unset end prints as "<???>", so a link with only From set prints that element's text
      // followed by " --> <???>".
      string fromString = From == null ? "<???>" : From.ToString();
      string toString = To == null ? "<???>" : To.ToString();

      return fromString + " --> " + toString;
    }

    #endregion
  }
}
