using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Fieldbus.Monitor
{
    /// <summary>
    /// The monitored variables of a session.
    /// </summary>
    public interface IAcfMonitoringSubscriptionCollectionProvider : IAcfOnlineSession
    {
        IAcfCollection<IAcfMonitoringSubscription> Subscriptions { get; }
        void UpdateMonitoringSubscriptionsCollection(ICollection<IAcfVariable> variables);
        void UpdateMonitoringSubscriptionsCollection(ICollection<IAcfVariableAccess> variables);
    }
}
