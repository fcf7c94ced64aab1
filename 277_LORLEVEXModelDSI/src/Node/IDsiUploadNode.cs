/*
 * A long-running read of a DSI node, with an added overload that takes upload options.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Node
{
    public interface IDsiUploadNode : ILongReadable
    {
        IDsiNode Manager { get; }
        void Read(TaskToken token, DsiUploadDataOptions options);
    }
}
