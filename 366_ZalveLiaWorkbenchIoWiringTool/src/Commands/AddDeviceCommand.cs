/*
 * Adds an IO device node to a device collection as an undoable command. Execute asks the provider
 * for a device-node factory, creates a node from the stored device info at the stored order, then
 * copies in the alias and comment. Reverse finds the node by that same order and removes it, so
 * the order value is the only link between the two calls.
 */
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.Internal.Command;

namespace ZalveLia.Workbench.IoWiringTool.Commands
{
    public class AddDeviceCommand : IWbCommand
    {
        private readonly IAcfDeviceNodeCollectionProvider _deviceNodeCollectionProvider;
        private readonly IAcfIoDeviceInfo _deviceSource;
        private readonly int _order;

        private readonly string _alias;
        private readonly string _comment;

        public AddDeviceCommand(
            IAcfDeviceNodeCollectionProvider deviceNodeCollectionProvider,
            IAcfIoDeviceInfo deviceSource,
            int order, 
            string alias, 
            string comment)
        {
            _deviceNodeCollectionProvider = deviceNodeCollectionProvider;
            _deviceSource = deviceSource;
            _order = order;
            _alias = alias;
            _comment = comment;
        }

        public void Execute()
        {
            var deviceNodeManager = _deviceNodeCollectionProvider.FindSubpart<IAcfFactory<IAcfDeviceInfo, int, IAcfDeviceNode>>();
            // Without a factory subpart Execute returns and creates nothing.
            if (deviceNodeManager == null)
                return;

            var parameter = deviceNodeManager.CreatePart(_deviceSource, _order);
            // Alias is set only when the created node supports it; the comment is set on every
            // node.
            if (parameter is IAcfAlias)
                ((IAcfAlias)parameter).Alias = _alias;
            parameter.Comment = _comment;
        }

        public void Reverse()
        {
            // SingleOrDefault throws if more than one IO device node has this order; with none it
            // yields null and nothing is removed.
            var deviceNode = _deviceNodeCollectionProvider.DevicesNodes.OfType<IAcfIoDeviceNode>().Where(d => d.Order == _order).SingleOrDefault();
            if (deviceNode != null)
                _deviceNodeCollectionProvider.DevicesNodes.Remove(deviceNode);
        }
    }
}
