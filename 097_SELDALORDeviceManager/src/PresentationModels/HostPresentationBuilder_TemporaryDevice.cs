namespace SELDALOR.DeviceManager.PresentationModels
{
    using System;
    using LORLEVEX.DefaultPresentationBuilders;
    using LORLEVEX.PresentationModels.Repository;

    /// <summary>
    /// A builder for the temporary device presentation model.
    /// </summary>
    public class HostPresentationBuilder_TemporaryDevice : IRepositoryItemBuilder
    {
        /// <summary>
        /// Gets the type of the interface item.
        /// </summary>
        /// <value>
        /// The type of the interface item.
        /// </value>
        public Type GetInterfaceItemType { get { return typeof(ITemporaryDeviceModel); } }

        /// <summary>
        /// Create the host presentation model using the given data.
        /// </summary>
        /// <param name="source">The data source for the view model.</param>
        /// <returns>The host presentation item to share throughout the application.</returns>
        public IRepositoryItem Create(object source)
        {
            // A direct cast, so any source other than a PresentationModelNodeWrapper throws.
            var presModelSource = (PresentationModelNodeWrapper)source;
            // Returns null for devices that are not temporary, so callers must handle a missing
            // model.
            return presModelSource.NodeInfo.IsTemporaryDevice ? new HostPresentationModel_TemporaryDevice(presModelSource.LoadNode) : null;
        }
    }
}
