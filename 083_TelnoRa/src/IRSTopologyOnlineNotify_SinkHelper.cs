/*
 * Receives COM callbacks for five topology browse notifications and forwards each to the delegate
 * stored for it, doing nothing when that delegate is null. The event provider creates one helper
 * per added handler, fills only that handler's slot and records the Advise cookie. The other four
 * callbacks on a given helper are therefore ignored.
 */
namespace TelnoRa
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IRSTopologyOnlineNotify_SinkHelper : IRSTopologyOnlineNotify
    {
        public IRSTopologyOnlineNotify_BrowseStartedEventHandler m_BrowseStartedDelegate;
        public IRSTopologyOnlineNotify_BrowseCycledEventHandler m_BrowseCycledDelegate;
        public IRSTopologyOnlineNotify_BrowseEndedEventHandler m_BrowseEndedDelegate;
        public IRSTopologyOnlineNotify_FoundEventHandler m_FoundDelegate;
        public IRSTopologyOnlineNotify_NothingAtAddressEventHandler m_NothingAtAddressDelegate;
        /// <summary>
        /// Cookie from Advise, which the provider's remove passes to Unadvise.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Internal, so only code in this assembly, such as the event provider, creates helpers;
        /// every slot starts empty and the cookie stays zero until Advise returns.
        /// </summary>
        internal IRSTopologyOnlineNotify_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_BrowseStartedDelegate = null;
            this.m_BrowseCycledDelegate = null;
            this.m_BrowseEndedDelegate = null;
            this.m_FoundDelegate = null;
            this.m_NothingAtAddressDelegate = null;
        }
        public void BrowseStarted()
        {
            if (this.m_BrowseStartedDelegate != null)
            {
                this.m_BrowseStartedDelegate();
            }
        }
        public void BrowseCycled()
        {
            if (this.m_BrowseCycledDelegate != null)
            {
                this.m_BrowseCycledDelegate();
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
        /// abKey goes on by reference together with adwKeySize, so the handler receives the
        /// caller's storage location rather than a copy of the byte.
        /// </summary>
        public void Found(TelnoRa.RSDeviceKeyType aKeyType, ref byte abKey, uint adwKeySize, object avPathInfo, string asDriverDesc)
        {
            if (this.m_FoundDelegate != null)
            {
                this.m_FoundDelegate(aKeyType,ref abKey,adwKeySize,avPathInfo,asDriverDesc);
            }
        }
        /// <summary>
        /// The path info object is passed through unchanged.
        /// </summary>
        public void NothingAtAddress(object avPathInfo)
        {
            if (this.m_NothingAtAddressDelegate != null)
            {
                this.m_NothingAtAddressDelegate(avPathInfo);
            }
        }
    }
}
