/*
 * Monitoring session backed by OPC DA subscriptions, whose properties and item map are filled from
 * outside. Registration of variables or variable accesses is handed to the
 * Isa5OnlineSessionManager given at construction, with physical and lock values enabled. IsActive
 * always reads false, and setting it has no effect.
 */
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.DeviceManagement;
using System.Collections.Generic;

using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen.DeviceManagement
{
	using OPC = Softing.OPCToolbox;

	public class Isa5MonitoringSession 
		: AcfMonitoringSession, IAcfMonitoringSession
	{
		public OPC.Client.DaSubscription DaSubscription
		{
			get;
			set;
		}

		public OPC.Client.DaSubscription LockDaSubscription
		{
			get;
			set;
		}

        /// <summary>
        /// Starts empty in the constructor and maps each DA item to its monitoring subscription.
        /// </summary>
        public Dictionary<OPC.Client.DaItem, Isa5MonitoringSubscription> Hashtable
        {
            get;
            set;
        }

        private Isa5OnlineSessionManager _manager;

        public Isa5MonitoringSession(Isa5OnlineSessionManager manager)
        {
            this._manager = manager;
            // Creating the map here lets callers add entries without a null check.
            Hashtable = new Dictionary<OPC.Client.DaItem, Isa5MonitoringSubscription>();
        }

		protected override bool GetIsActiveCore()
		{
			return false;
		}

		protected override void SetIsActiveCore(bool value)
		{

		}

		protected override IAcfCollection<IAcfMonitoringSubscription> CreateSubscriptionsCore()
		{
			return new Isa5Collection<IAcfMonitoringSubscription>();
		}

		protected override void UpdateMonitoringSubscriptionsCollectionCore(ICollection<IAcfVariable> variables)
		{
            _manager.RegisterVariables(
			    variables,
			    physicalValueEnabled : true,
			    lockValueEnabled : true,
			    monitoringSession : this);
		}

		protected override void UpdateMonitoringSubscriptionsCollectionCore(ICollection<IAcfVariableAccess> variables)
		{
            _manager.RegisterVariables(
			    variables,
			    physicalValueEnabled: true,
			    lockValueEnabled: true,
			    monitoringSession: this);
		}

        public void Refresh()
        {
            // Throws NullReferenceException if DaSubscription was never assigned.
            DaSubscription.Refresh(0,null);
        }
	}
}
