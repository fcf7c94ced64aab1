/*
 * Turns a relative path into an IAcfDocumentInfo that describes that document's file.
 */
namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfDocumentFactory
    {
        IAcfDocumentInfo GetDocumentInfo(string relativePath);
    }
}
