/*
 * Internal contract for objects that write to an OptimusWriter and restore from an OptimusReader.
 */
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    internal interface IPacketElement
    {
        void ToPacket(OptimusWriter writer);
        void FromPacket(OptimusReader reader);
    }
}
