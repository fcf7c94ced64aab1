/*
 * Plugs an Isa5Collection into the base monitoring-subscription provider: its one override returns
 * a new, empty Isa5Collection of IAcfMonitoringSubscription whenever CreateSubscriptionsCore is
 * called.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
	public class Isa5MonitoringSubscriptionCollectionProvider : AcfMonitoringSubscriptionCollectionProvider
	{
		protected override IAcfCollection<ZalveLia.Acf.Fieldbus.Monitor.IAcfMonitoringSubscription> CreateSubscriptionsCore()
		{
			return new ZalveLia.ObviFen.ComponentModel.Isa5Collection<ZalveLia.Acf.Fieldbus.Monitor.IAcfMonitoringSubscription>();
		}
	}
}
