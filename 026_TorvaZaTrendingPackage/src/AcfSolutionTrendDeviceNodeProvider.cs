/*
 * Builds the list of trendable devices for a solution. GetNodes first refreshes the names of the
 * IdfCamLibrary project's device nodes through AcfCollectionExtensions and adds one TrendDriveNode
 * for each of them. It then adds a single Micro800Device when any cam project's class name is
 * Micro800CamLibrary, so drive nodes always come before the controller.
 */
using System.Collections.Generic;

using ZalveLia.Acf.Core.Authoring;

using SELDALOR.DeviceManager;
using TorvaZa.TrendingPackage.Extensions;

using Trending.Common.Nodes;
using Trending.Micro800;
using Trending.Lanretec;

using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

using System;

namespace TorvaZa.TrendingPackage
{
    public class AcfSolutionTrendDeviceNodeProvider : INodeProvider<ITrendDeviceNode>
    {
        private readonly IAcfSolution solution;

        public AcfSolutionTrendDeviceNodeProvider(IAcfSolution acfSolution)
        {
            Guard.ArgumentNotNull(acfSolution, nameof(acfSolution));
            this.solution = acfSolution;
        }

        public IEnumerable<ITrendDeviceNode> GetNodes()
        {
            var nodes = new List<ITrendDeviceNode>();

            if (this.solution.GetProject<IdfCamLibrary>().AnyDeviceNodes())
            {
                nodes.AddRange(this.GetDriveNodes());
            }

            if (this.solution.AnyCamProjectOfType(Constants.Micro800CamProjectTypeName))
            {
                // Only one controller node is added, and GetProject throws if more than one
                // project has this type name.
                nodes.Add(this.GetMicro800ControllerNode());
            }

            return nodes;
        }

        private List<ITrendDeviceNode> GetDriveNodes()
        {
            var nodes = new List<ITrendDeviceNode>();

            var deviceNodes = this.solution?.GetProject<IdfCamLibrary>()?.DevicesNodes;

            if (deviceNodes == null)
            {
                return nodes;
            }

            // Runs before the loop so that each drive node's ApplicationName already holds
            // DeviceNodeInfo.Name when it is wrapped.
            deviceNodes.UpdateDeviceNodeNames();

            foreach (var deviceNode in deviceNodes)
            {
                var torvaZaDeviceNode = deviceNode as RADeviceNode;
                // Each node's UniqueId must be a GUID string; Guid.Parse throws on null or on any
                // other text.
                var nodeId = Guid.Parse(torvaZaDeviceNode?.UniqueId);
                var driveNode = torvaZaDeviceNode?.DeviceNodeInfo?.DisplayNode as IStdDriveNode;
                nodes.Add(new TrendDriveNode(driveNode, nodeId));
            }

            return nodes;
        }

        private ITrendDeviceNode GetMicro800ControllerNode()
        {
            var micro800Controller = new Micro800.Micro800Controller(this.solution.GetProject(Constants.Micro800CamProjectTypeName), null);
            return new Micro800Device(micro800Controller);
        }
    }
}
