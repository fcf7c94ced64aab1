/*
 * Sink object handed to the native connection point. It implements the eight event callbacks and
 * forwards each call to the matching delegate field when that field is set, ignoring it otherwise.
 * The event provider creates one helper per subscription and sets just one delegate plus the
 * cookie, so each helper acts on one event kind and drops the other seven.
 */
namespace CONTROLFLASHLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// FHidden keeps the type out of type-library browsing, and ClassInterfaceType.None exposes
    /// only the event interface to COM.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IControlFlashEvents_SinkHelper : IControlFlashEvents {
        
        public IControlFlashEvents_OnProgressChangedEventHandler m_OnProgressChangedDelegate;
        
        public IControlFlashEvents_OnEventChangedEventHandler m_OnEventChangedDelegate;
        
        public IControlFlashEvents_OnDoneEventHandler m_OnDoneDelegate;
        
        public IControlFlashEvents_OnProgressChangedMTEventHandler m_OnProgressChangedMTDelegate;
        
        public IControlFlashEvents_OnEventChangedMTEventHandler m_OnEventChangedMTDelegate;
        
        public IControlFlashEvents_OnDoneMTEventHandler m_OnDoneMTDelegate;
        
        public IControlFlashEvents_OnRelativeDeviceChangedEventHandler m_OnRelativeDeviceChangedDelegate;
        
        public IControlFlashEvents_OnRelativeDeviceChangedMTEventHandler m_OnRelativeDeviceChangedMTDelegate;
        
        /// <summary>
        /// Cookie returned by Advise, which the provider hands back to Unadvise. It stays 0 until
        /// the provider stores the real value.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The arguments are passed through unchanged, and a null delegate turns the call into a
        /// no-op.
        /// </summary>
        public void OnProgressChanged(int a, string b) {
            if ((this.m_OnProgressChangedDelegate != null)) {
                this.m_OnProgressChangedDelegate(a, b);
                return;
            }
        }
        
        public void OnEventChanged(int a, int b, string c) {
            if ((this.m_OnEventChangedDelegate != null)) {
                this.m_OnEventChangedDelegate(a, b, c);
                return;
            }
        }
        
        public void OnDone(int a) {
            if ((this.m_OnDoneDelegate != null)) {
                this.m_OnDoneDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// The MT variant carries one more leading integer than OnProgressChanged and forwards all
        /// three arguments in order.
        /// </summary>
        public void OnProgressChangedMT(int a, int b, string c) {
            if ((this.m_OnProgressChangedMTDelegate != null)) {
                this.m_OnProgressChangedMTDelegate(a, b, c);
                return;
            }
        }
        
        /// <summary>
        /// Four arguments are forwarded in order, one more leading integer than OnEventChanged.
        /// </summary>
        public void OnEventChangedMT(int a, int b, int c, string d) {
            if ((this.m_OnEventChangedMTDelegate != null)) {
                this.m_OnEventChangedMTDelegate(a, b, c, d);
                return;
            }
        }
        
        public void OnDoneMT(int a, int b) {
            if ((this.m_OnDoneMTDelegate != null)) {
                this.m_OnDoneMTDelegate(a, b);
                return;
            }
        }
        
        public void OnRelativeDeviceChanged(int a) {
            if ((this.m_OnRelativeDeviceChangedDelegate != null)) {
                this.m_OnRelativeDeviceChangedDelegate(a);
                return;
            }
        }
        
        /// <summary>
        /// Unlike OnRelativeDeviceChanged, this callback also passes a string after the integer.
        /// </summary>
        public void OnRelativeDeviceChangedMT(int a, string b) {
            if ((this.m_OnRelativeDeviceChangedMTDelegate != null)) {
                this.m_OnRelativeDeviceChangedMTDelegate(a, b);
                return;
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly creates helpers. Every delegate starts null and
        /// the cookie starts at 0 until the provider fills them in after Advise.
        /// </summary>
        internal IControlFlashEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnProgressChangedDelegate = null;
            this.m_OnEventChangedDelegate = null;
            this.m_OnDoneDelegate = null;
            this.m_OnProgressChangedMTDelegate = null;
            this.m_OnEventChangedMTDelegate = null;
            this.m_OnDoneMTDelegate = null;
            this.m_OnRelativeDeviceChangedDelegate = null;
            this.m_OnRelativeDeviceChangedMTDelegate = null;
        }
    }
}
