/*
 * Query handlers take status and text by ref, so each handler sees earlier handlers' changes.
 */
using ZalveLia.Acf.Control.Iec61131;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfTreeNodeCommand
    {
        event TreeNodeCommandQueryHandler Query;

        event TreeNodeCommandInvokeHandler Invoke;
    }
}
