/*
 * Operations model that can additionally be given a scope identifier.
 */
using System;

namespace LORLEVEX.PresentationModels.Models
{
    public interface IDeviceDefinitionOperationsModel : IOperations, IPropertyChangedModel
    {
        void SetScopeIdentifier(Guid scopeIdentifier);
    }
}
