using LORLEVEX.PresentationModels.Models;
using System;

namespace SELDALOR.DeviceManager.PresentationModels
{
    /// <summary>
    /// Host presentation builder for device definition operations.
    ///
    /// This essentially connects the Device Definition page to the Device Definition
    /// catalog service, by way of grabbing the DeviceDefinitionOperations object.
    /// </summary>
    public class HostPresentationBuilder_DeviceDefinitionOperations : LORLEVEX.PresentationModels.Repository.IRepositoryItemBuilder
    {
        /// <summary>
        /// Called when the repository is setting up shop. Stores the device definition operations.
        /// </summary>
        /// <param name="source">Should be a PresentationModelOperationWrapper.</param>
        /// <returns>HostPresentationModel_DeviceDefinitionOperations.</returns>
        public LORLEVEX.PresentationModels.Repository.IRepositoryItem Create(object source)
        {
            // The cast throws unless the source is a PresentationModelOperationWrapper.
            PresentationModelOperationWrapper opsWrapper = (PresentationModelOperationWrapper)source;
            // Unlike the identity builder, nothing is retrieved at creation time; the model is
            // returned as constructed.
            HostPresentationModel_DeviceDefinitionOperations deviceDefOps = new HostPresentationModel_DeviceDefinitionOperations(opsWrapper.NodeInfo, opsWrapper.Operations);
            return deviceDefOps;
        }

        /// <summary>
        /// Gets the item type.
        /// </summary>
        public Type GetInterfaceItemType
        {
            get
            {
                return typeof(IDeviceDefinitionOperationsModel);
            }
        }
    }
}
