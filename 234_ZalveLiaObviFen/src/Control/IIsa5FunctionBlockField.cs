/*
 * A typed, aliased field that exposes the variable it adapts.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
    public interface IIsa5FunctionBlockField : IAcfField, IAcfTypedElement, IAcfAlias
    {
        IAcfVariable AdapteeVariable { get; }
    }
}
