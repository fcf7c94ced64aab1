using System;
using LORLEVEX.OperationComponents;
using LORLEVEX.PresentationModels.Repository;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    /// Repository builder for <see cref="IDeviceLogixOperation"/>.
    /// </summary>
    public class DeviceLogixOperationBuilder : IRepositoryItemBuilder
    {
        /// <summary>
        /// Creates the <see cref="IDeviceLogixOperation"/> model given the specified node.
        /// </summary>
        /// <param name="source">The node.</param>
        /// <returns>The created instance of the <see cref="IDeviceLogixOperation"/>.</returns>
        public IRepositoryItem Create(object source)
        {
            // A source that is not an IDpiNode reaches the model as null rather than failing here.
            return new DeviceLogixOperationModel(source as Model.DPI.Node.IDpiNode);
        }

        /// <summary>
        /// Gets the <see cref="Type"/> of interface that this builder will build.
        /// </summary>
        /// <value>The type of the interface that this builder will build.</value>
        public Type GetInterfaceItemType
        {
            // The repository matches this interface type to decide which builder creates an item.
            get { return typeof(IDeviceLogixOperation); }
        }
    }
}
