/*
 * Repository builder that wraps an operation manager in HostPresentationModel_Operations and
 * reports IOperations as the item type it produces.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using System;

namespace SELDALOR.DeviceManager.PresentationModels
{
    public class HostPresentationBuilder_Operations : IRepositoryItemBuilder
    {
        public IRepositoryItem Create(object source)
        {
            // Source must be an IOperationManager; other objects throw InvalidCastException.
            IRepositoryItem operation = new HostPresentationModel_Operations((LORLEVEX.OperationComponents.IOperationManager)source);
            return operation;
        }
        public Type GetInterfaceItemType
        {
            get
            {
                return typeof(IOperations);
            }
        }
    }
}
