using System;
using System.Collections.Generic;
using System.Linq;
using Trending.Common;
using Trending.Common.Nodes;
using LORLEVEX.Comm;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace Trending.Lanretec
{
    /// <summary>
    /// Node provider based on a list of commconnections
    /// </summary>
    public class CommConnectionTrendNodeProvider : INodeProvider<ITrendDeviceNode>
    {
        private readonly IEnumerable<CommConnection> commConnections;
        private readonly List<TrendDriveNode> trendDriveNodes;

        /// <summary>
        /// Instantiate the object
        /// </summary>
        /// <param name="commConnections">Discovered comm connections to use</param>
        public CommConnectionTrendNodeProvider(IEnumerable<CommConnection> commConnections)
        {
            GuardHelper.ThrowIfNull(commConnections, "commConnections");
            this.commConnections = commConnections;
            trendDriveNodes = new List<TrendDriveNode>();
        }

        /// <summary>
        /// Gets the nodes from comm connections
        /// </summary>
        /// <returns>List of nodes</returns>
        public IEnumerable<ITrendDeviceNode> GetNodes()
        {
            // Nodes are built lazily on the first call and cached. If no connection produced a
            // drive node, the list stays empty and every call retries the build.
            if (!trendDriveNodes.Any())
            {
                GetNodesFromConnections();
            }

            return trendDriveNodes;
        }

        private void GetNodesFromConnections()
        {
            foreach (CommConnection commConnection in this.commConnections)
            {
                INode node = this.CreateNode(commConnection);

                // Connections that cannot create a node yield null, and non-drive nodes are
                // skipped.
                IStdDriveNode drive = node as IStdDriveNode;
                if (drive != null)
                {
                    //Don't pull the UDC name from the device because it can cause lag if numerous devices.
                    drive.ApplicationName = commConnection.ConnectionPath;

                    // create a new trend node and add it to the list
                    this.trendDriveNodes.Add(new TrendDriveNode(drive, Guid.NewGuid()));
                }
            }
        }

        private INode CreateNode(CommConnection connection)
        {
            // The token is disposed when the method returns, so it only covers the synchronous
            // CreateNode call.
            using (TaskToken taskToken = new TaskToken())
            {
                CommNodeCreator commNodeCreator = new CommNodeCreator();
                var canCreateNode = commNodeCreator.CanCreateNode(connection);

                // The progress callback is deliberately empty. A node is created only when
                // CanCreateNode reports true; otherwise null is returned.
                return canCreateNode.Data ? commNodeCreator.CreateNode(taskToken, connection, connection.PrimaryConnectionType, n => { }) : null;
            }
        }
    }
}
