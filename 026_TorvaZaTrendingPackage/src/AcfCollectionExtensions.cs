/*
 * Reads and refreshes the drive display nodes behind a collection of device nodes. Both public
 * extensions go through GetDriveNode, which reaches an IStdDriveNode only through
 * RADeviceNode.DeviceNodeInfo.DisplayNode. UpdateDeviceNodeNames copies each node's info name onto
 * that drive node.
 */
using System.Collections.Generic;
using System.Linq;

using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;

using SELDALOR.DeviceManager;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Node;

namespace TorvaZa.TrendingPackage
{
    public static class AcfCollectionExtensions
    {
        public static void UpdateDeviceNodeNames(this IAcfCollection<IAcfDeviceNode> deviceNodes)
        {
            foreach (var deviceNode in deviceNodes)
            {
                UpdateDeviceNodeName(deviceNode);
            }
        }

        public static List<IStdDriveNode> GetDeviceNodes(this IAcfCollection<IAcfDeviceNode> deviceNodes)
        {
            // Yields one entry per input node, in order, with null for any node GetDriveNode
            // cannot resolve, so the list count equals the collection count.
            return deviceNodes.Select(node => GetDriveNode(node)).ToList();
        }

        private static void UpdateDeviceNodeName(IAcfDeviceNode node)
        {
            var radeviceNode = node as RADeviceNode;
            // Skipped when the node has no drive display node, because GetDriveNode returns null.
            var driveNode = GetDriveNode(node);
            if (driveNode != null)
                driveNode.ApplicationName = radeviceNode?.DeviceNodeInfo?.Name;
        }

        private static IStdDriveNode GetDriveNode(IAcfDeviceNode node)
        {
            return (node as RADeviceNode)?.DeviceNodeInfo?.DisplayNode as IStdDriveNode;
        }
    }
}
