/*
 * Bundles port differences with a cloned node and owns the clone: disposing this object disposes
 * the node, while the list is kept as passed in.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;

namespace LORLEVEX.OperationComponents
{
    public class MergeDataInfo : IDisposable
    {
        public List<IPortDifference> PortDifferences { get; }
        public INode ClonedNode { get; }

        public MergeDataInfo( List<IPortDifference> portDiffernces, INode clonedNode )
        {
            PortDifferences = portDiffernces;
            ClonedNode = clonedNode;
        }

        /// <summary>
        /// With a null clone, Dispose does nothing.
        /// </summary>
        public void Dispose() => ClonedNode?.Dispose();
    }
}
