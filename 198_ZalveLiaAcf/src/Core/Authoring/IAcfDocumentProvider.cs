/*
 * Exposes the IAcfDocumentFactory that turns relative paths into document file information.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfDocumentProvider
    {
        IAcfDocumentFactory DocumentFactory { get; }
    }
}
