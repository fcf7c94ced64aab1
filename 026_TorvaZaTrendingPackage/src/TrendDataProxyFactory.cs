using CefSharp.WinForms;
using Trending.Common;
using Trending.JsProxy;
using Trending.Lanretec;
using Trending.Micro800;
using TorvaZa.TrendingPackage.Helpers;

namespace TorvaZa.TrendingPackage
{
    /// <summary>
    /// Makes the object the trend page calls: the trend providers of drives and of Micro800
    /// controllers over the devices of the open solution; its help requests go to the help viewer.
    /// </summary>
    internal static class TrendDataProxyFactory
    {
        public static TrendJsProxy Create(HelpViewer helpViewer, ChromiumWebBrowser browser)
        {
            var proxy = new TrendJsProxy(
                new ITrendProvider[] { new UdcTrend(), new Micro800Trend() },
                new AcfSolutionTrendDeviceNodeProvider(VSPackageHelper.GetSolution()));
            proxy.HelpTopicChanged += helpViewer.UpdateHelpTopic;
            proxy.HelpViewerRequested += helpViewer.LaunchHelpViewer;
            return proxy;
        }
    }
}
