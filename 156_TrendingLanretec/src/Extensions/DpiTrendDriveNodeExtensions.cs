/*
 * Turns a DPI trend drive node into the selection tree used for trending: the device, one port
 * item per entry of the node's Ports, then each port's real and virtual module parameters, and
 * finally the bit items from the DPI GetBitParameters extension. Parameters are either grouped
 * under files and groups or given as a flat list. The Select calls are deferred, so the child
 * builders run again each time a Children sequence is enumerated, against the node's state at that
 * time.
 */
namespace Trending.Lanretec.Extensions
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Trending.Common;
    using Trending.Common.Nodes;
    using Trending.Dto;
    using LORLEVEX.Model.DPI.Node;
    using LORLEVEX.Model.DPI;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Model.DPI.Parameters;

    /// <summary>
    /// Provides extension methods for the dpi <see cref="TrendDriveNode"/> type.
    /// </summary>
    public static class DpiTrendDriveNodeExtensions
    {
        /// <summary>
        /// Gets the hierarchy elements of the dpi <see cref="TrendDriveNode"/>.
        /// </summary>
        /// <param name="dpiTrendDriveNode">The dpi <see cref="TrendDriveNode"/>.</param>
        /// <returns>The hierarchy elements of the dpi <see cref="TrendDriveNode"/>.</returns>
        public static DeviceSelectionItem GetDpiNodeHierarchyElements(this TrendDriveNode dpiTrendDriveNode)
        {
            // A null node throws, but a node without an IDpiNode gives an item with an empty name
            // and null Children.
            GuardHelper.ThrowIfNull(dpiTrendDriveNode, nameof(dpiTrendDriveNode));

            var dpiNode = dpiTrendDriveNode.GetNode<IDpiNode>();
            // If DefaultModule or its DeviceInfo is null, the port name ends with an empty family
            // text, e.g. "Port 2 - ".
            var deviceTreeNode = new DeviceSelectionItem(DeviceType.Drive)
                                    {
                                        Name = dpiNode?.ApplicationName ?? string.Empty,
                                        DeviceIdentifier = dpiTrendDriveNode.DeviceIdentifier,
                                        Children = dpiNode?.Ports.Select(port => new PortSelectionItem(DeviceType.Drive, true)
                                                                                 {
                                                                                     Name = string.Format(CultureInfo.CurrentUICulture, "Port {0} - {1}", port.Value.Number, port.Value.DefaultModule?.DeviceInfo?.FamilyText),
                                                                                     Number = port.Value.Number,
                                                                                     Children = GetDpiPortChildren(port)
                                                                                 })
                                    };

            return deviceTreeNode;
        }

        /// <summary>
        /// Real module children come before virtual ones in one list, and a port with neither
        /// module gives an empty list, not null.
        /// </summary>
        private static IEnumerable<TraceSelectionBaseItem> GetDpiPortChildren(KeyValuePair<byte, IDpiPort> port)
        {
            var portChildren = new List<TraceSelectionBaseItem>();

            if (port.Value.Real != null)
            {
                // A module with any files gets the file/group tree; otherwise its parameters are
                // listed flat, with the dictionary key as Id.
                if (port.Value.Real.FileGroup.Files.Any())
                {
                    portChildren.AddRange(GetDpiModuleChildren(port.Value.Real));
                }
                else
                {
                    // IsVirtual is left at its default here, and GetBitParameters is called with
                    // its default of false.
                    portChildren.AddRange(port.Value.Real.Parameters.Items.Select(param =>
                                           new ParameterSelectionItem(DeviceType.Drive)
                                           {
                                               Name = param.Value.Name.Data.String,
                                               Id = param.Key,
                                               Children = param.Value.GetBitParameters()
                                           }));
                }
            }

            if (port.Value.Virtual != null)
            {
                if (port.Value.Virtual.FileGroup.Files.Any())
                {
                    portChildren.AddRange(GetDpiModuleChildren(port.Value.Virtual, true));
                }
                else
                {
                    // Virtual parameters are flagged on the parameter item and, through the true
                    // argument, on each of its bit items.
                    portChildren.AddRange(port.Value.Virtual.Parameters.Items.Select(param =>
                                           new ParameterSelectionItem(DeviceType.Drive)
                                           {
                                               Name = param.Value.Name.Data.String,
                                               Id = param.Key,
                                               IsVirtual = true,
                                               Children = param.Value.GetBitParameters(true)
                                           }));
                }
            }

            return portChildren;
        }

        /// <summary>
        /// Builds File, Group and Parameter items from the module's FileGroup and passes isVirtual
        /// down to every parameter and its bits. It is declared as an extension but called here as
        /// a plain static method.
        /// </summary>
        private static IEnumerable<TraceSelectionBaseItem> GetDpiModuleChildren(this IDpiModule dpiModule, bool isVirtual = false)
        {
            // Each parameter's Id comes from scanning its Manager.Items for the pair whose value
            // equals the parameter. Single throws if that parameter appears there zero times or
            // more than once, and the scan is repeated for every parameter.
            return dpiModule.FileGroup.Files.Values.Select(file => new FileSelectionItem(DeviceType.Drive)
                                                                     {
                                                                         Name = file.Name,
                                                                         Children = file.Groups.Values.Select(group =>
                                                                                         new GroupSelectionItem(DeviceType.Drive)
                                                                                         {
                                                                                             Name = group.Name,
                                                                                             Children = group.GroupParamters.Select(param =>
                                                                                                        new ParameterSelectionItem(DeviceType.Drive)
                                                                                                        {
                                                                                                            Name = param.Name.Data.String,
                                                                                                            Id = param.Manager.Items.Single(pair => pair.Value == param).Key,
                                                                                                            IsVirtual = isVirtual,
                                                                                                            Children = param.GetBitParameters(isVirtual)
                                                                                                        })
                                                                                         })
                                                                     });
        }
    }
}
