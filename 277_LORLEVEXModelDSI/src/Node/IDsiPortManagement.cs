/*
 * Port arrangement data of a DSI node, writable as a FullPortArrangement and linked to its node.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.Node;

namespace LORLEVEX.Model.DSI.Node
{
    public interface IDsiPortManagement : IStdDrivePortManagement, IWritableData<FullPortArrangement>
    {
        IDsiNode Manager { get; }
    }
}
