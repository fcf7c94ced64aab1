/*
 * Removes an IO device node from a device collection as an undoable command. The constructor
 * snapshots the node's device info, order, alias when it has one, and comment. Execute removes the
 * node found at that order, and Reverse rebuilds a node from the saved info and order through the
 * collection's factory subpart, then reapplies alias and comment.
 */
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.Internal.Command;

namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    public class RemoveDeviceCommand : IWbCommand
    {
        private readonly IAcfDeviceNodeCollectionProvider _deviceNodeCollectionProvider;
        private readonly IAcfDeviceInfo _deviceInfo;
        private readonly int _oldOrder;

        private readonly string _oldAlias;
        private readonly string _oldComment;

        public RemoveDeviceCommand(IAcfDeviceNodeCollectionProvider deviceNodeCollectionProvider, IAcfIoDeviceNode deviceNode)
        {
            _deviceNodeCollectionProvider = deviceNodeCollectionProvider;
            _deviceInfo = deviceNode.Info;
            _oldOrder = deviceNode.Order;

            if(deviceNode is IAcfAlias)
                _oldAlias = ((IAcfAlias)deviceNode).Alias;
            _oldComment = deviceNode.Comment;
        }

        public void Execute()
        {
            // SingleOrDefault throws if more than one IO device node shares this order; with none
            // nothing is removed.
            var deviceNode = _deviceNodeCollectionProvider.DevicesNodes.OfType<IAcfIoDeviceNode>().Where(d => d.Order == _oldOrder).SingleOrDefault();
            if (deviceNode != null)
                _deviceNodeCollectionProvider.DevicesNodes.Remove(deviceNode);

        }

        public void Reverse()
        {
            var deviceNodeManager = _deviceNodeCollectionProvider.FindSubpart<IAcfFactory<IAcfDeviceInfo, int, IAcfDeviceNode>>();
            if (deviceNodeManager == null)
                return;

            // The explicit cast throws if the factory returns a node that is not an IO device
            // node.
            var parameter = (IAcfIoDeviceNode)deviceNodeManager.CreatePart(_deviceInfo, _oldOrder);
            if (parameter is IAcfAlias)
                ((IAcfAlias)parameter).Alias = _oldAlias;
            parameter.Comment = _oldComment;
        }
    }
}
