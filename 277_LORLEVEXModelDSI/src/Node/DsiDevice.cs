/*
 * Declares two small contracts that each link back to their owning DSI node: a changing list of
 * status and value pairs, and a writable integer setting.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Node
{
    public interface IDsiStatusFeedback : IChangingData<IReadOnlyList<Tuple<ControlIo.DsiCommonStatuses, ushort>>>
    {
        IDsiNode Manager { get; }
    }

    public interface IIgnoreOfflineComm : IWritableData<int>
    {
        IDsiNode Manager { get; }
    }
}
