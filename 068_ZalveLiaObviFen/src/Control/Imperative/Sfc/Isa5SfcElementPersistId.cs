/*
 * A serializable identifier for an SFC element, made of its text buffer line and column plus its
 * element type. BindStatement resolves it by asking the container for its statement tracer and
 * tracing the container's statements. It picks the first SFC element at the same line and column
 * whose type is the stored type or derives from it. It returns null when the container or tracer
 * is missing or nothing matches.
 */
using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
  [Serializable]
  public class Isa5SfcElementPersistId : Isa5StatementPersistId
  {
    private readonly int _textBufferColumn;
    private readonly int _textBufferLine;
    private readonly Type _elementType;

    public Isa5SfcElementPersistId(IAcfLanguageContainerPersistId outerPersistId, IAcfTextBufferLocationPart textBufferLocation, Type elementType) : base(outerPersistId)
    {
      _textBufferColumn = textBufferLocation.TextBufferColumn;
      _textBufferLine = textBufferLocation.TextBufferLine;
      _elementType = elementType;
    }

    public override IAcfElement BindStatement(IAcfLanguageContainer languageContainer)
    {
      if (languageContainer == null)
        return null;

      var statementTracer = languageContainer.GetService(typeof(IIsa5StatementTracer)) as IIsa5StatementTracer;
      if (statementTracer == null)
        return null;

      System.Collections.Generic.IEnumerable<IAcfSfcElement> statements = statementTracer.Trace(languageContainer).OfType<IAcfSfcElement>();

      return statements.FirstOrDefault(statement =>
          statement.TextBufferLocation.TextBufferColumn == _textBufferColumn
          && statement.TextBufferLocation.TextBufferLine == _textBufferLine
          && _elementType.IsAssignableFrom(statement.GetType()));
    }

    public override long ToInt64()
    {
      return (long) _textBufferLine << 32 | _textBufferColumn;
    }

    public override string ToString()
    {
      return string.Format("{0}{1}[REF:{2}, {3}]",
        OuterLanguageContainerPersistId != null ? string.Format("{0} +", OuterLanguageContainerPersistId) : string.Empty,
        _elementType.Name,
        _textBufferColumn, _textBufferLine);
    }
  }
}
