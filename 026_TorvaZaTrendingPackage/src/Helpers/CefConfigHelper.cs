using System;
using System.IO;
using CefSharp;
using TorvaZa.TrendingPackage.ExtendedFileProtocol;

namespace TorvaZa.TrendingPackage.Helpers
{
    /// <summary>
    /// Settings of the browser that shows the trend page: its sub-process beside this assembly, the
    /// extended file protocol that serves the page from the installed front-end folder, and the
    /// address the page starts at.
    /// </summary>
    internal static class CefConfigHelper
    {
        /// <summary>
        /// The browser process is shut down by the trend control when the dispatcher shuts down,
        /// not when the process exits.
        /// </summary>
        public static void SetCefSharpSettings()
        {
            CefSharpSettings.ShutdownOnExit = false;
        }

        public static CefSettings GetSettings()
        {
            var settings = new CefSettings
            {
                BrowserSubprocessPath = Path.Combine(Path.GetDirectoryName(typeof(CefConfigHelper).Assembly.Location), Constants.CefExecutable),
            };
            settings.RegisterScheme(new CefCustomScheme
            {
                SchemeName = Constants.FileProtocolSchemeName,
                SchemeHandlerFactory = new ExtendedFileProtocolSchemeHandlerFactory(),
            });
            return settings;
        }

        /// <summary>
        /// The front end served by a development web server, or else the installed one.
        /// </summary>
        public static string GetStartupUrl(bool useUrl)
        {
            return useUrl ? Constants.DebugStartupUrl : Constants.ReleaseStartupUrl;
        }
    }
}
