using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELDALOR.PVC.vsx
{
    /// <summary>
    /// The web browser control with the browser event that the plain control leaves out: NewWindow2,
    /// raised before the page opens a window, which lets the page's new window be shown in a
    /// browser of the application's own (the handler hands back that browser's automation object
    /// in PPDisp) or be cancelled.
    /// </summary>
    public class ExtendedWebBrowser : WebBrowser
    {
        private AxHost.ConnectionPointCookie m_Cookie;
        private BrowserEvents m_Events;

        public event EventHandler<NewWindow2EventArgs> NewWindow2;

        /// <summary>The automation object of this browser (its IWebBrowser2 Application).</summary>
        public object Application
        {
            get
            {
                object browser = ActiveXInstance;
                return browser == null ? null : browser.GetType().InvokeMember("Application", BindingFlags.GetProperty, null, browser, null);
            }
        }

        protected override void CreateSink()
        {
            base.CreateSink();
            m_Events = new BrowserEvents(this);
            m_Cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, m_Events, typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            if (m_Cookie != null)
            {
                m_Cookie.Disconnect();
                m_Cookie = null;
            }
            base.DetachSink();
        }

        protected virtual void OnNewWindow2(NewWindow2EventArgs e)
        {
            EventHandler<NewWindow2EventArgs> handler = NewWindow2;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>Internet feature controls that CoInternetSetFeatureEnabled sets.</summary>
        public enum INTERNETFEATURELIST
        {
            FEATURE_OBJECT_CACHING = 0,
            FEATURE_ZONE_ELEVATION = 1,
            FEATURE_MIME_HANDLING = 2,
            FEATURE_MIME_SNIFFING = 3,
            FEATURE_WINDOW_RESTRICTIONS = 4,
            FEATURE_WEBOC_POPUPMANAGEMENT = 5,
            FEATURE_BEHAVIORS = 6,
            FEATURE_DISABLE_MK_PROTOCOL = 7,
            FEATURE_LOCALMACHINE_LOCKDOWN = 8,
            FEATURE_SECURITYBAND = 9,
            FEATURE_RESTRICT_ACTIVEXINSTALL = 10,
            FEATURE_VALIDATE_NAVIGATE_URL = 11,
            FEATURE_RESTRICT_FILEDOWNLOAD = 12,
            FEATURE_ADDON_MANAGEMENT = 13,
            FEATURE_PROTOCOL_LOCKDOWN = 14,
            FEATURE_HTTP_USERNAME_PASSWORD_DISABLE = 15,
            FEATURE_SAFE_BINDTOOBJECT = 16,
            FEATURE_UNC_SAVEDFILECHECK = 17,
            FEATURE_GET_URL_DOM_FILEPATH_UNENCODED = 18,
            FEATURE_ENTRY_COUNT = 19
        }

        /// <summary>Turns an internet feature control on or off; dwFlags 2 sets it for this process.</summary>
        [DllImport("urlmon.dll")]
        [return: MarshalAs(UnmanagedType.Error)]
        public static extern int CoInternetSetFeatureEnabled(INTERNETFEATURELIST featureEntry,
            [MarshalAs(UnmanagedType.U4)] int dwFlags, bool fEnable);

        /// <summary>The browser's event interface, of which only NewWindow2 is taken.</summary>
        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
        public interface DWebBrowserEvents2
        {
            [DispId(251)]
            void NewWindow2([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppDisp, [In, Out] ref bool cancel);
        }

        [ClassInterface(ClassInterfaceType.None)]
        private class BrowserEvents : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private readonly ExtendedWebBrowser m_Browser;

            public BrowserEvents(ExtendedWebBrowser browser)
            {
                m_Browser = browser;
            }

            public void NewWindow2(ref object ppDisp, ref bool cancel)
            {
                var e = new NewWindow2EventArgs(ref ppDisp, ref cancel);
                m_Browser.OnNewWindow2(e);
                ppDisp = e.PPDisp;
                cancel = e.Cancel;
            }
        }
    }
}
