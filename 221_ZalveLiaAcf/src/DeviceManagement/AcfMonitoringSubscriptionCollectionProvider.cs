using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Fieldbus.Monitor;

namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// The basic provider of the object model implementation for <see cref="IAcfMonitoringSubscriptionCollectionProvider"/>.
    /// </summary>
    /// <threadsafety
    ///     level="None"
    ///     meaning="See individual members for their thread safety."
    /// />
    public class AcfMonitoringSubscriptionCollectionProvider : AcfOnlineSession, IAcfMonitoringSubscriptionCollectionProvider
    {
        #region Private Fields

        // lazy, the initial value set to null
        private IAcfCollection<IAcfMonitoringSubscription> subscriptions;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Contains the implementaion of <see cref="UpdateMonitoringSubscriptionsCollection(ICollection{IAcfVariable})"/> method.
        /// </summary>
        /// <param name="variables">
        /// The collection of variables which will be monitored.
        /// </param>
        /// <remarks>
        /// <para>
        /// Override this method to implement your algorithm to update the collection of subscription.
        /// </para>
        /// </remarks>
        protected virtual void UpdateMonitoringSubscriptionsCollectionCore(ICollection<IAcfVariable> variables)
        {
        }

        /// <summary>
        /// Contains the implementaion of <see cref="UpdateMonitoringSubscriptionsCollection(ICollection{IAcfVariableAccess})"/> method.
        /// </summary>
        /// <param name="variables">
        /// The collection of variables which will be monitored.
        /// </param>
        /// <remarks>
        /// <para>
        /// Override this method to implement your algorithm to update the collection of subscription.
        /// </para>
        /// </remarks>
        protected virtual void UpdateMonitoringSubscriptionsCollectionCore(ICollection<IAcfVariableAccess> variables)
        {
        }

        /// <summary>
        /// Contains the implementaion of <see cref="Subscriptions"/> property.
        /// </summary>
        /// <returns>
        /// An object which provides the collection of subscription.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Override this method to create the collection of subscriptions.
        /// </para>
        /// </remarks>
        protected virtual IAcfCollection<IAcfMonitoringSubscription> CreateSubscriptionsCore()
        {
            // Null means no subscriptions; Subscriptions then returns null and the factory is
            // retried on each read.
            return null;
        }

        /// <summary>
        /// Gets the collection of monitoring subscriptions maintained by this instance.
        /// </summary>
        /// <returns>
        /// The collection of monitoring subscription.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method lazily creates the collection of monitoring subscriptions just in the first time it is calllled and 
        /// lets the subsequent calls to return the collection previously created.
        /// </para>
        /// </remarks>
        private IAcfCollection<IAcfMonitoringSubscription> InitializeSubscriptions()
        {
            // Caches even a null result in the field, but the null-coalescing getter still retries
            // while it stays null.
            subscriptions = CreateSubscriptionsCore();
            // The new collection is passed to PostInitializeChild before it is published to
            // callers; this runs even when the collection is null.
            PostInitializeChild(subscriptions);
            // The same instance is returned to every later caller once it is not null.
            return subscriptions;
        }

        #endregion

        #region IAcfMonitoringSubscription

        /// <summary>
        /// Gets the collection of monitoring subscriptions maintained by this instance.
        /// </summary>
        public IAcfCollection<IAcfMonitoringSubscription> Subscriptions
        {
            get
            {
                // There is no lock around this, so two threads can both create and initialise a
                // collection, and the last one stored is kept.
                return subscriptions ?? InitializeSubscriptions();
            }
        }

        /// <summary>
        /// Updates the monitoring subscriptions collection for a given variables.
        /// </summary>
        /// <param name="variables">
        /// The variables which will be monitored by the device.
        /// </param>
        public void UpdateMonitoringSubscriptionsCollection(ICollection<IAcfVariable> variables)
        {
            // No null check on variables; the base core method ignores the call.
            UpdateMonitoringSubscriptionsCollectionCore(variables);
        }

        /// <summary>
        /// Updates the monitoring subscriptions collection for a given variables.
        /// </summary>
        /// <param name="variables">
        /// The variables which will be monitored by the device.
        /// </param>
        public void UpdateMonitoringSubscriptionsCollection(ICollection<IAcfVariableAccess> variables)
        {
            // Resolves to the IAcfVariableAccess overload of the core method.
            UpdateMonitoringSubscriptionsCollectionCore(variables);
        }

        #endregion AcfMonitoringSubscriptionCollectionProvider
    }
}
