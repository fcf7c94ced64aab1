/*
 * Adds to a tree node a display name per integer command and its document.
 */
using ZalveLia.Acf.Control;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfTreeNode2 : IAcfTreeNode, IAcfDocumentProvider
    {
        string GetCommandDisplayName(int command);

        IAcfDocument Document { get; }
    }
}
