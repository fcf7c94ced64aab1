// Stand-in for the CefSharp browser library (an embedded Chromium), which no registry here serves:
// the members that the trend window calls. It renders nothing and runs no JavaScript: a frame keeps
// the scripts it is given, in order, and a resource handler serves the stream it was given.
using System;
using System.Collections.Generic;
using System.IO;

namespace CefSharp
{
    /// <summary>Modifier keys held during a key event.</summary>
    [Flags]
    public enum CefEventFlags
    {
        None = 0,
        ShiftDown = 1 << 1,
        ControlDown = 1 << 2,
        AltDown = 1 << 3,
    }

    /// <summary>Kind of a key event.</summary>
    public enum KeyType
    {
        RawKeyDown,
        KeyDown,
        KeyUp,
        Char,
    }

    public interface IBrowser
    {
    }

    /// <summary>A frame of the page; scripts sent to it run in the page.</summary>
    public interface IFrame
    {
        void ExecuteJavaScriptAsync(string code, string scriptUrl, int startLine);
    }

    public interface IWebBrowser : IDisposable
    {
        bool IsBrowserInitialized { get; }
        IKeyboardHandler KeyboardHandler { get; set; }
        IContextMenuHandler MenuHandler { get; set; }
    }

    /// <summary>Sees the page's key events; true marks one handled.</summary>
    public interface IKeyboardHandler
    {
        bool OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut);
        bool OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey);
    }

    /// <summary>The entries of a context menu.</summary>
    public interface IMenuModel
    {
        bool Clear();
    }

    /// <summary>Sees a context menu before it opens.</summary>
    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IMenuModel model);
    }

    public interface IRequest
    {
        string Url { get; }
    }

    public interface ICallback : IDisposable
    {
        void Continue();
    }

    public interface IResourceHandler
    {
    }

    /// <summary>Makes the handler of a request of a registered scheme.</summary>
    public interface ISchemeHandlerFactory
    {
        IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request);
    }

    /// <summary>Serves a response from a stream, with a MIME type.</summary>
    public class ResourceHandler : IResourceHandler
    {
        public const string DefaultMimeType = "text/html";

        public ResourceHandler(string mimeType = DefaultMimeType, Stream stream = null, bool autoDisposeStream = false)
        {
            MimeType = mimeType;
            Stream = stream;
            AutoDisposeStream = autoDisposeStream;
        }

        public Stream Stream { get; set; }

        public string MimeType { get; set; }

        public bool AutoDisposeStream { get; set; }

        /// <summary>Takes the request; true when it is served (Stream and MimeType set).</summary>
        public virtual bool ProcessRequestAsync(IRequest request, ICallback callback)
        {
            callback.Continue();
            return true;
        }

        /// <summary>The MIME type of a file extension such as ".js".</summary>
        public static string GetMimeType(string extension)
        {
            return System.Web.MimeMapping.GetMimeMapping("file" + extension);
        }
    }

    /// <summary>A scheme whose requests a factory's handlers serve.</summary>
    public class CefCustomScheme
    {
        public string SchemeName { get; set; }
        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }

    /// <summary>Settings the browser process starts with.</summary>
    public class CefSettings
    {
        private readonly List<CefCustomScheme> m_schemes = new List<CefCustomScheme>();

        public string BrowserSubprocessPath { get; set; }

        public IList<CefCustomScheme> CefCustomSchemes { get { return m_schemes; } }

        public void RegisterScheme(CefCustomScheme scheme)
        {
            m_schemes.Add(scheme);
        }
    }

    /// <summary>Process-wide switches.</summary>
    public static class CefSharpSettings
    {
        public static bool ShutdownOnExit { get; set; } = true;
    }

    /// <summary>The browser process: started once, shut down once.</summary>
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static CefSettings Settings { get; private set; }

        public static bool Initialize(CefSettings settings)
        {
            if (IsInitialized) throw new InvalidOperationException("Cef can only be initialized once per process.");
            Settings = settings;
            IsInitialized = true;
            return true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }
    }

    public static class WebBrowserExtensions
    {
        /// <summary>Opens the developer tools of the browser; the stand-in has none to open.</summary>
        public static void ShowDevTools(this IWebBrowser browser)
        {
        }
    }
}

namespace CefSharp.WinForms
{
    /// <summary>The browser control: the page at an address, with objects registered for its scripts.</summary>
    public class ChromiumWebBrowser : System.Windows.Forms.Control, IWebBrowser, IBrowser
    {
        private readonly Frame m_mainFrame = new Frame();
        private readonly Dictionary<string, object> m_jsObjects = new Dictionary<string, object>();

        public ChromiumWebBrowser(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }

        public bool IsBrowserInitialized { get { return IsHandleCreated; } }

        public IKeyboardHandler KeyboardHandler { get; set; }

        public IContextMenuHandler MenuHandler { get; set; }

        public IDictionary<string, object> JavascriptObjects { get { return m_jsObjects; } }

        public IFrame GetMainFrame()
        {
            return m_mainFrame;
        }

        /// <summary>Makes the object reachable from the page's scripts under the name.</summary>
        public void RegisterJsObject(string name, object objectToBind)
        {
            m_jsObjects.Add(name, objectToBind);
        }

        /// <summary>The main frame: it keeps the scripts it is given, as no engine runs them.</summary>
        public sealed class Frame : IFrame
        {
            public List<string> Scripts { get; } = new List<string>();

            public void ExecuteJavaScriptAsync(string code, string scriptUrl, int startLine)
            {
                Scripts.Add(code);
            }
        }
    }
}
