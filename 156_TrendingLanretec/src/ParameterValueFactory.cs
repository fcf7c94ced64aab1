using System;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;

namespace Trending.Lanretec
{
    /// <summary>
    /// Factory to get the ScaledValue of a parameter
    /// </summary>
    public class ParameterValueFactory
    {
        /// <summary>
        /// Creates a parameter value
        /// </summary>
        /// <param name="node">Node to get the parameter from</param>
        /// <param name="parameterId">Parameter ID</param>
        /// <param name="portId">Parameters port ID</param>
        /// <param name="isVirtual">Is the parameter virtual?</param>
        public static ParameterValue Create(IStdDriveNode node, ushort parameterId, byte portId, bool isVirtual)
        {
            // DPI and DSI expose parameters through different port layouts. Any other node type
            // throws.
            if (node is IDpiNode)
            {
                // Try getting using SC Node
                var dpiNode = node as IDpiNode;
                var parameterValue = new ParameterValue();
                if (isVirtual)
                    parameterValue.ScaledValue = dpiNode.Ports[portId].Virtual.Parameters.Items[parameterId].ScaledValue;
                else
                    parameterValue.ScaledValue = dpiNode.Ports[portId].DefaultModule.Parameters.Items[parameterId].ScaledValue;
                return parameterValue;
            }
            else if (node is IDsiNode)
            {
                // Try getting using SD Node
                var dsiNode = node as IDsiNode;
                return new ParameterValue()
                {
                    ScaledValue = dsiNode.Ports[portId].Parameters.Items[parameterId].ScaledValue
                };
            }

            // Callers such as TrendDriveNode.GetParameterValueById let this exception propagate.
            throw new ArgumentException("Node is not of a type that we can trend.");
        }
    }
}
