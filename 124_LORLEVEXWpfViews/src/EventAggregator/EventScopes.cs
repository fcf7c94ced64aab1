using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.EventAggregator;
using System;
using System.Collections.Generic;

namespace LORLEVEX.WpfViews.EventAggregator
{
    /// <summary>
    /// A container class which manages event aggregator scopes
    /// </summary>
    public class EventScopes : IEventScopes, IRepositoryItem
    {
        /// <summary>
        /// Dictionary keys for the scopes. They are per-instance, not static, even though they
        /// carry the s_ prefix.
        /// </summary>
        readonly string s_udcGlobalEventScopeString = "UdcGlobalEventScope";
        readonly string s_dashboardIdentityPageScopeString = "DashboardPageScope";
        readonly string s_identityPageScopeString = "IdentityPageScope";
        readonly string s_connectionPageScopeString = "ConnectionPageScope";
        readonly string s_mainModalScopeString = "MainModalScope";
        readonly string s_deviceDefinitionScopeString = "DeviceDefinitionModalScope";

        /// <summary>
        /// Each key maps to a guid used as an event aggregator scope. Guids are fresh per instance,
        /// so two EventScopes objects never share a scope.
        /// </summary>
        public Dictionary<String, Guid> Scopes { get; private set; }

        /// <summary>
        /// The scope which all UDC components receive messages at login time
        /// </summary>
        public Guid UDCGlobalEventScopeIdentifier
        {
            // Throws KeyNotFoundException only if the key was removed from the public Scopes
            // dictionary.
            get
            {
                return this.Scopes[s_udcGlobalEventScopeString];
            }
        }

        /// <summary>
        /// When in the dashboard, if the dashboard identity page is never shown, then this scope is used initially
        /// for the event aggregator
        /// </summary>
        public Guid DashboardIdentityPageScopeIdentifier
        {
            get
            {
                return this.Scopes[s_dashboardIdentityPageScopeString];
            }
        }

        /// <summary>
        /// When in the legacy identity wizard, or when in the dashboard and the identity page is shown,
        /// the scope for    the event aggregator is switched to this value and then back
        /// to IdentityPageScopeIdentifier when     leaving.
        /// </summary>
        public Guid IdentityPageScopeIdentifier
        {
            get
            {
                return this.Scopes[s_identityPageScopeString];
            }
        }

        /// <summary>
        /// When in the legacy identity wizard, or when in the dashboard and the connection page is shown,
        /// the scope for    the event aggregator is switched to this value and then back
        /// to IdentityPageScopeIdentifier when     leaving
        /// </summary>
        public Guid ConnectionPageScopeIdentifier
        {
            get
            {
                return this.Scopes[s_connectionPageScopeString];
            }
        }

        /// <summary>
        /// When in the main modal UI, this scope should be used for all pages shown
        /// </summary>
        public Guid MainModalScope
        {
            get
            {
                return this.Scopes[s_mainModalScopeString];
            }
        }

        /// <summary>
        /// When editing a device definition this scope is set
        /// </summary>
        public Guid DeviceDefinitionModalScope
        {
            get
            {
                return this.Scopes[s_deviceDefinitionScopeString];
            }
            // The only settable scope, so editing a device definition can move into a new or
            // shared scope without rebuilding the other scopes.
            set
            {
                this.Scopes[s_deviceDefinitionScopeString] = value;
            }
        }

        /// <summary>
        /// Creates a new instance of all event aggregator scopes
        /// </summary>
        public EventScopes()
        {
            // All six keys must be added here, because the getters index the dictionary directly
            // and have no fallback.
            this.Scopes = new Dictionary<String, Guid>();
            this.Scopes.Add(s_udcGlobalEventScopeString, Guid.NewGuid());
            this.Scopes.Add(s_dashboardIdentityPageScopeString, Guid.NewGuid());
            this.Scopes.Add(s_identityPageScopeString, Guid.NewGuid());
            this.Scopes.Add(s_connectionPageScopeString, Guid.NewGuid());
            this.Scopes.Add(s_mainModalScopeString, Guid.NewGuid());
            this.Scopes.Add(s_deviceDefinitionScopeString, Guid.NewGuid());
        }
    }
}
