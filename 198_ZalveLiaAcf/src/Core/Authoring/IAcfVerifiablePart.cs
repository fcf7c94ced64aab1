/*
 * Gives a part the IAcfValidator used to check it.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfVerifiablePart : IAcfPart
    {
        IAcfValidator Validator { get; }
    }
}
