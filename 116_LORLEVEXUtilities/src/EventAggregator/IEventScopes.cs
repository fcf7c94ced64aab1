namespace LORLEVEX.Utilities.EventAggregator
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// To be referred to as the 'IEventScopes' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'IEventScopes'.
    /// </summary>
    public interface IEventScopes
    {
        /// <summary>
        /// Scope identifiers keyed by name.
        /// </summary>
        Dictionary<String, Guid> Scopes { get; }
        Guid UDCGlobalEventScopeIdentifier { get; }
        Guid DashboardIdentityPageScopeIdentifier { get; }
        Guid IdentityPageScopeIdentifier { get; }
        Guid ConnectionPageScopeIdentifier { get; }
        Guid MainModalScope { get; }
        /// <summary>
        /// The only scope that can be set, so it can be replaced at run time.
        /// </summary>
        Guid DeviceDefinitionModalScope { get; set; }
    }
}
