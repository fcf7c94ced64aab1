/*
 * Binds a moniker to a document and synchronizes a document, returning a bool; it is visible to
 * COM.
 */
using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Core.Authoring
{
    [ComVisible(true)]
    public interface IAcfDocumentManager : IAcfPart
    {
        IAcfDocument Bind(string moniker);

        bool Synchronize(IAcfDocument document);
    }
}
