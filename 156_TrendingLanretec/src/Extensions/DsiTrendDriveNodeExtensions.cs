/*
 * Turns a DSI trend drive node into the trending selection tree: the device, one port item per
 * entry of Ports, then each port's parameters, grouped under files and groups or given as a flat
 * list, each with bit items from the DSI GetBitParameters extension. Unlike the DPI tree, a port
 * maps straight to one module, so there is no real/virtual split and no item is flagged virtual.
 * Child sequences come from deferred Select calls and are rebuilt on each enumeration.
 */
namespace Trending.Lanretec.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Trending.Common;
    using Trending.Common.Nodes;
    using Trending.Dto;
    using LORLEVEX.Model.DSI.Node;
    using LORLEVEX.Model.DSI;
    using LORLEVEX.Model.DSI.Parameters;

    /// <summary>
    /// Provides extension methods for the dsi <see cref="TrendDriveNode"/> type.
    /// </summary>
    public static class DsiTrendDriveNodeExtensions
    {
        /// <summary>
        /// Gets the hierarchy elements of the dsi <see cref="TrendDriveNode"/>.
        /// </summary>
        /// <param name="dsiTrendDriveNode">The dsi <see cref="TrendDriveNode"/>.</param>
        /// <returns>The hierarchy elements of the dsi <see cref="TrendDriveNode"/>.</returns>
        public static DeviceSelectionItem GetDsiNodeHierarchyElements(this TrendDriveNode dsiTrendDriveNode)
        {
            // A null node throws, but a node without a DsiNode gives an empty name and null
            // Children.
            GuardHelper.ThrowIfNull(dsiTrendDriveNode, nameof(dsiTrendDriveNode));

            var dsiNode = dsiTrendDriveNode.GetNode<DsiNode>();
            // The port label uses PortNumber and the module's own DeviceInfo, and a null
            // DeviceInfo leaves the family part empty, e.g. "Port 1 - ".
            var deviceTreeNode = new DeviceSelectionItem(DeviceType.Drive)
                               {
                                   Name = dsiNode?.ApplicationName ?? string.Empty,
                                   DeviceIdentifier = dsiTrendDriveNode.DeviceIdentifier,
                                   Children = dsiNode?.Ports.Select(port => new PortSelectionItem(DeviceType.Drive)
                                                                            {
                                                                                Name = string.Format(CultureInfo.CurrentUICulture, "Port {0} - {1}", port.Value.PortNumber, port.Value.DeviceInfo?.FamilyText),
                                                                                Number = port.Value.PortNumber,
                                                                                Children = GetDsiPortChildren(port)
                                                                            })
                               };

            // The device item is returned even when the node is missing, so a call that does not
            // throw gives a non-null root.
            return deviceTreeNode;
        }

        /// <summary>
        /// Each port gets one shape: the file/group tree when the module's FileGroup has any files,
        /// otherwise the flat list from Parameters.Items. When files exist, only parameters reached
        /// through the groups appear.
        /// </summary>
        private static IEnumerable<TraceSelectionBaseItem> GetDsiPortChildren(KeyValuePair<byte, IDsiModule> port)
        {
            // In the tree branch the parameters come from the group's CustomElements via
            // GetGroupParameters and use their own Number as Id, while the flat branch uses the
            // Items dictionary key. Bit children are null for parameters not of type
            // DsiParameterItemBitEnum. For those that are, any missing bit numbers 0 to 15 are
            // filled in, so named bits 0 and 7 gain 14 numbered ones.
            return port.Value.FileGroup.Files.Any() ? port.Value.FileGroup.Files.Values.Select(file => new FileSelectionItem(DeviceType.Drive)
                                                                                    {
                                                                                        Name = file.Name,
                                                                                        Children = file.Groups.Values.Select(group => new GroupSelectionItem(DeviceType.Drive)
                                                                                                                                        {
                                                                                                                                            Name = group.Name,
                                                                                                                                            Children = group.CustomElements.GetGroupParameters().Select(param => new ParameterSelectionItem(DeviceType.Drive)
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    Name = param.Name.Data.String,
                                                                                                                                                                                                                    Id = param.Number,
                                                                                                                                                                                                                    Children = param.GetBitParameters()
                                                                                                                                                                                                                })
                                                                                                                                        })
                                                                                    }) : port.Value.Parameters.Items.Select(param =>
                                                                                                                                new ParameterSelectionItem(DeviceType.Drive)
                                                                                                                                {
                                                                                                                                    Name = param.Value.Name.Data.String,
                                                                                                                                    Id = param.Key,
                                                                                                                                    Children = param.Value.GetBitParameters()
                                                                                                                                });
        }
    }
}
