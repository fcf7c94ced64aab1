/*
 * Receives COM callbacks for four browse notifications and forwards each to the delegate stored
 * for it, skipping the call when that delegate is null. The event provider sets one delegate per
 * instance plus the Advise cookie. No constructor assigns the fields, so they start at null and
 * zero.
 */
namespace TelnoRa
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IOnlineDeviceNotify_SinkHelper : IOnlineDeviceNotify
    {
        public IOnlineDeviceNotify_BrowseStartedEventHandler m_BrowseStartedDelegate;
        public IOnlineDeviceNotify_BrowseEndedEventHandler m_BrowseEndedDelegate;
        public IOnlineDeviceNotify_FoundEventHandler m_FoundDelegate;
        public IOnlineDeviceNotify_NotFoundEventHandler m_NotFoundDelegate;
        /// <summary>
        /// Cookie returned by Advise, read back when this sink is unadvised.
        /// </summary>
        public int m_dwCookie;

        public void BrowseStarted()
        {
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
        /// The key type and key array reach the handler unchanged.
        /// </summary>
        public void Found(TelnoRa.RSDeviceKeyType aKeyType, TelnoRa.RSTOPOLOGY_ASAKEY3[] aKeys)
        {
            if (this.m_FoundDelegate != null)
            {
                this.m_FoundDelegate(aKeyType,aKeys);
            }
        }
        public void NotFound()
        {
            if (this.m_NotFoundDelegate != null)
            {
                this.m_NotFoundDelegate();
            }
        }
    }
}
