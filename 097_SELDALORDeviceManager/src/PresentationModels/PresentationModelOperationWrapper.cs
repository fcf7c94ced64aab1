namespace SELDALOR.DeviceManager.PresentationModels
{
    using LORLEVEX.OperationComponents;

    /// <summary>
    /// Wrapper class to contain multiple types for the construction of a presentation model when a drive does not implement NodeOperations
    /// </summary>
    public class PresentationModelOperationWrapper
    {
        /// <summary>
        /// Private constructor. Instances are made only through
        /// BuildPresentationModelOperationWrapper.
        /// </summary>
        PresentationModelOperationWrapper(RADeviceNodeInfo nodeInfo, IOperationManager operations)
        {
            NodeInfo = nodeInfo;
            Operations = operations;
        }

        /// <summary>
        /// The device node information
        /// </summary>
        public RADeviceNodeInfo NodeInfo { get; private set; }

        /// <summary>
        /// The operations implemented keyed by type
        /// </summary>
        public IOperationManager Operations { get; private set; }

        /// <summary>
        /// Build a wrapper class to be used in the construction of the presentation model
        /// </summary>
        /// <param name="nodeInfo">Additional node information</param>
        /// <param name="operations">the operations implemented keyed by type</param>
        /// <returns>the wrapper class</returns>
        public static PresentationModelOperationWrapper BuildPresentationModelOperationWrapper(
            RADeviceNodeInfo nodeInfo,
            IOperationManager operations)
        {
            // Neither argument is checked for null.
            return new PresentationModelOperationWrapper(nodeInfo, operations);
        }
    }
}
