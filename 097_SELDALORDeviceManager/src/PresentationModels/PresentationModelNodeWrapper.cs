namespace SELDALOR.DeviceManager.PresentationModels
{
    using LORLEVEX.Model.Core;

    /// <summary>
    /// Wrapper class to contain multiple types for the construction of a presentation model
    /// </summary>
    public class PresentationModelNodeWrapper
    {
        /// <summary>
        /// Private constructor. Instances are made only through BuildPresentationModelNodeWrapper.
        /// </summary>
        PresentationModelNodeWrapper(RADeviceNodeInfo nodeInfo, INode node, ILoadNode loadNode)
        {
            NodeInfo = nodeInfo;
            Node = node;
            LoadNode = loadNode;
        }

        /// <summary>
        /// The device node information
        /// </summary>
        public RADeviceNodeInfo NodeInfo { get; private set; }

        /// <summary>
        /// The maintained <code>INode</code> which maintains all the devices connected to the host and the network
        /// </summary>
        public INode Node { get; private set; }

        /// <summary>
        /// Helper interface to control loading of the model during load and unload for the purpose of resource management.
        /// </summary>
        public ILoadNode LoadNode { get; private set; }
        
        /// <summary>
        /// Build a wrapper class to be used in the construction of the presentation model
        /// </summary>
        /// <param name="nodeInfo">Additional node information</param>
        /// <param name="node">the node created by the host indicating the connected devices</param>
        /// <param name="loadNode">Helper interface to control loading of the model during load and unload for the purpose of resource management.</param>
        /// <returns>the wrapper class</returns>
        public static PresentationModelNodeWrapper BuildPresentationModelNodeWrapper(
            RADeviceNodeInfo nodeInfo,
            INode node,
            ILoadNode loadNode)
        {
            // No argument is checked for null. Builders that read NodeInfo or Node rely on both
            // being set.
            return new PresentationModelNodeWrapper(nodeInfo, node, loadNode);
        }
    }
}
