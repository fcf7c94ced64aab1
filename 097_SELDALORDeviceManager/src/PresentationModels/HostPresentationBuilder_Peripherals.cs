namespace SELDALOR.DeviceManager.PresentationModels
{
    using LORLEVEX.Model.DPI.Node;
    using LORLEVEX.Model.DSI.Node;
    using LORLEVEX.PresentationModels.Repository;
    using System;

    /// <summary>
    /// Builds the peripherals presentation model from a PresentationModelNodeWrapper, picking the
    /// DSI or DPI implementation by the node's runtime type.
    /// </summary>
    public class HostPresentationBuilder_Peripherals : IRepositoryItemBuilder
    {
        /// <summary>
        /// Create the host presentation model using the given data.
        /// </summary>
        /// <param name="source">The data source for the view model.</param>
        /// <returns>The host presentation item to share throughout the application.</returns>
        public IRepositoryItem Create(object source)
        {
            // A direct cast, so a source of any other type throws InvalidCastException before the
            // node type is checked at all.
            var presModelSource = (PresentationModelNodeWrapper)source;
            // DSI is tested first, so a node implementing both interfaces gets the DSI model.
            var dsiNode = presModelSource.Node as IDsiNode;
            if (dsiNode != null)
            {
                return new DSIPeripherals(dsiNode, presModelSource.NodeInfo);
            }

            var dpiNode = presModelSource.Node as IDpiNode;
            if (dpiNode != null)
            {
                return new DpiPeripherals(dpiNode, presModelSource.NodeInfo);
            }

            // Reached only when the node is neither DSI nor DPI, including when the node is null.
            throw new Exception("Cannot construct the Peripherals presentation model. Node type must be either DSI or DPI.");
        }
        /// <summary>
        /// Gets the type of the interface item.
        /// </summary>
        /// <value>
        /// The type of the interface item.
        /// </value>
        public Type GetInterfaceItemType
        {
            get
            {
                return typeof(global::LORLEVEX.DrivePresentationModels.Models.IPeripherals);
            }
        }
    }
}
