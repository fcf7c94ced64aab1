/*
 * Receives IOnlineDeviceNotify callbacks and passes each one to the matching delegate field, so
 * managed handlers can listen to a COM source. A callback whose field is null is dropped. Whoever
 * advises the object keeps the connection cookie in m_dwCookie.
 */
namespace TelnoRa
{
    using System;
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class IOnlineDeviceNotify_SinkHelper : IOnlineDeviceNotify
    {
        /// <summary>
        /// Holds the cookie a connection point hands out when this sink is advised; it stays 0
        /// until then.
        /// </summary>
        public int m_dwCookie;
        public IOnlineDeviceNotify_BrowseStartedEventHandler m_BrowseStartedDelegate;
        public IOnlineDeviceNotify_BrowseEndedEventHandler m_BrowseEndedDelegate;
        public IOnlineDeviceNotify_FoundEventHandler m_FoundDelegate;
        public IOnlineDeviceNotify_NotFoundEventHandler m_NotFoundDelegate;

        public void BrowseStarted()
        {
            // A null field means nobody subscribed to this callback, so the call returns without
            // doing anything instead of throwing.
            if (this.m_BrowseStartedDelegate != null)
            {
                this.m_BrowseStartedDelegate();
            }
        }

        public void BrowseEnded()
        {
            if (this.m_BrowseEndedDelegate != null)
            {
                this.m_BrowseEndedDelegate();
            }
        }

        /// <summary>
        /// The handler receives hRemoteDBManager as out and must assign it. That value flows back
        /// to the COM caller as the interface's out pointer. With no handler, it comes back null.
        /// </summary>
        public void Found(ref _RSONLINEDEVICENOTIFY DevInfo, ref Guid BusGUID, out IntPtr hRemoteDBManager)
        {
            // C# requires an out parameter to be assigned on every path, and this line covers the
            // path with no handler.
            hRemoteDBManager = IntPtr.Zero;
            if (this.m_FoundDelegate != null)
            {
                this.m_FoundDelegate(ref DevInfo, ref BusGUID, out hRemoteDBManager);
            }
        }

        public void NotFound(string pDeviceName)
        {
            if (this.m_NotFoundDelegate != null)
            {
                this.m_NotFoundDelegate(pDeviceName);
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create sinks; every field starts empty until
        /// the creator sets a cookie and handlers.
        /// </summary>
        internal IOnlineDeviceNotify_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_BrowseStartedDelegate = null;
            this.m_BrowseEndedDelegate = null;
            this.m_FoundDelegate = null;
            this.m_NotFoundDelegate = null;
        }
    }
}
