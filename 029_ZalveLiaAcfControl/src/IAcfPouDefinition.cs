/*
 * A program unit with a scope, documentation and variables, which reports its category and kind as
 * read-only values.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Control
{
    public interface IAcfPouDefinition : IAcfSymbolicElement, IAcfNamedPart, IAcfScope, IAcfDocumentedPart, IAcfVariableCollectionProvider
    {
        AcfPouCategory Category { get; }

        AcfPouKind Kind { get; }
    }
}
