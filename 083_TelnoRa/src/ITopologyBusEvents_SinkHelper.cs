/*
 * Serves as one COM sink for the nine ITopologyBusEvents callbacks, passing each to its delegate
 * field and dropping it when that field is null. ITopologyBusEvents_EventProvider creates one sink
 * per subscription, writes the Advise cookie into m_dwCookie and sets a single delegate, so each
 * instance forwards one kind of callback.
 */
namespace TelnoRa
{
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class ITopologyBusEvents_SinkHelper : ITopologyBusEvents
    {
        /// <summary>
        /// Written through the out argument of the provider's Advise call and read back when the
        /// provider unadvises this sink.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// For a given sink the provider sets at most one of these fields, and the rest stay null.
        /// </summary>
        public ITopologyBusEvents_OnPortConnectEventHandler m_OnPortConnectDelegate;
        public ITopologyBusEvents_OnPortDisconnectEventHandler m_OnPortDisconnectDelegate;
        public ITopologyBusEvents_OnPortChangeAddressEventHandler m_OnPortChangeAddressDelegate;
        public ITopologyBusEvents_OnPortChangeStateEventHandler m_OnPortChangeStateDelegate;
        public ITopologyBusEvents_OnBrowseStartedEventHandler m_OnBrowseStartedDelegate;
        public ITopologyBusEvents_OnBrowseCycledEventHandler m_OnBrowseCycledDelegate;
        public ITopologyBusEvents_OnBrowseEndedEventHandler m_OnBrowseEndedDelegate;
        public ITopologyBusEvents_OnBrowseAddressFoundEventHandler m_OnBrowseAddressFoundDelegate;
        public ITopologyBusEvents_OnBrowseAddressNotFoundEventHandler m_OnBrowseAddressNotFoundDelegate;

        public void OnPortConnect(ITopologyBus pTopologyBus, ITopologyPort pPort, object vAddress)
        {
            // The COM source calls every method on every advised sink, so the null check lets this
            // sink ignore callbacks meant for other subscriptions.
            if (this.m_OnPortConnectDelegate != null)
            {
                this.m_OnPortConnectDelegate(pTopologyBus, pPort, vAddress);
            }
        }

        public void OnPortDisconnect(ITopologyBus pTopologyBus, ITopologyPort pPort, object vAddress)
        {
            if (this.m_OnPortDisconnectDelegate != null)
            {
                this.m_OnPortDisconnectDelegate(pTopologyBus, pPort, vAddress);
            }
        }

        /// <summary>
        /// The old and new addresses pass through as plain objects; this method does not check
        /// their type.
        /// </summary>
        public void OnPortChangeAddress(ITopologyBus pTopologyBus, ITopologyPort pPort, object vOldAddress, object vNewAddress)
        {
            if (this.m_OnPortChangeAddressDelegate != null)
            {
                this.m_OnPortChangeAddressDelegate(pTopologyBus, pPort, vOldAddress, vNewAddress);
            }
        }

        /// <summary>
        /// Unlike the other callbacks, this one carries no bus, only the port and its new state.
        /// </summary>
        public void OnPortChangeState(ITopologyPort pPort, RSPortState eState)
        {
            if (this.m_OnPortChangeStateDelegate != null)
            {
                this.m_OnPortChangeStateDelegate(pPort, eState);
            }
        }

        public void OnBrowseStarted(ITopologyBus pTopologyBus)
        {
            if (this.m_OnBrowseStartedDelegate != null)
            {
                this.m_OnBrowseStartedDelegate(pTopologyBus);
            }
        }

        public void OnBrowseCycled(ITopologyBus pTopologyBus)
        {
            if (this.m_OnBrowseCycledDelegate != null)
            {
                this.m_OnBrowseCycledDelegate(pTopologyBus);
            }
        }

        public void OnBrowseEnded(ITopologyBus pTopologyBus)
        {
            if (this.m_OnBrowseEndedDelegate != null)
            {
                this.m_OnBrowseEndedDelegate(pTopologyBus);
            }
        }

        public void OnBrowseAddressFound(ITopologyBus pTopologyBus, object vAddress)
        {
            if (this.m_OnBrowseAddressFoundDelegate != null)
            {
                this.m_OnBrowseAddressFoundDelegate(pTopologyBus, vAddress);
            }
        }

        public void OnBrowseAddressNotFound(ITopologyBus pTopologyBus, object vAddress)
        {
            if (this.m_OnBrowseAddressNotFoundDelegate != null)
            {
                this.m_OnBrowseAddressNotFoundDelegate(pTopologyBus, vAddress);
            }
        }

        /// <summary>
        /// Internal, so the provider in this assembly creates the sinks and then fills in the
        /// cookie and one delegate.
        /// </summary>
        internal ITopologyBusEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnPortConnectDelegate = null;
            this.m_OnPortDisconnectDelegate = null;
            this.m_OnPortChangeAddressDelegate = null;
            this.m_OnPortChangeStateDelegate = null;
            this.m_OnBrowseStartedDelegate = null;
            this.m_OnBrowseCycledDelegate = null;
            this.m_OnBrowseEndedDelegate = null;
            this.m_OnBrowseAddressFoundDelegate = null;
            this.m_OnBrowseAddressNotFoundDelegate = null;
        }
    }
}
