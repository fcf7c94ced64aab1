/*
 * A persisted identifier that binds an expression within a library from two integer identifiers.
 */
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Control
{
    public interface IAcfLanguageContainerPersistId : IAcfPersistId, IAcfId
    {
        IAcfExpression BindExpression(Core.Authoring.IAcfLibrary root, int leftIdentifier, int rightIdentifier);
    }
}
