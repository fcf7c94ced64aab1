using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using CefSharp;
using CefSharp.WinForms;
using Microsoft.VisualStudio.Shell;
using PanelComms.Tests;
using TorvaZa.TrendingPackage;
using TorvaZa.TrendingPackage.ExtendedFileProtocol;
using TorvaZa.TrendingPackage.Extensions;
using TorvaZa.TrendingPackage.Nodes;
using Trending.JsProxy;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;
using Xunit;

namespace Trending.Tests
{
    /// <summary>
    /// The trend project of the trending package: a trend added to it keeps its page's files beside
    /// the project and saves them when the project saves. The project tree and the trend window are
    /// the IDE's; their calls are made here as they make them. The shell offers the solution as the
    /// project type package registers it (205's AcfSolution, on no IVsSolution of the host); the IDE's
    /// project tree, which adds the projects to it, isn't run, so it holds no device.
    /// </summary>
    public class TrendProjectJobTests
    {
        private sealed class Request : IRequest
        {
            public string Url { get; set; }
        }

        private sealed class Callback : ICallback
        {
            public bool Continued;
            public void Continue() { Continued = true; }
            public void Dispose() { }
        }

        [Fact]
        public void ATrendAddedToTheProjectSavesItsPageConfigurationWhenTheProjectSaves()
        {
            string folder = Path.Combine(Path.GetTempPath(), "TrendProject-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            PanelShell.Instance.Set(typeof(IAcfSolution), new AcfSolution(new ServiceProvider(PanelShell.Instance), null));
            var lib = (TrendingLib)new TrendDocumentManager(null).Bind(folder + "\\Library.trendlib");

            // TrendNodeType.CreateProjectNode on the node that the tree's factory made.
            var node = new TrendNode { Name = new ReadOnlyCollection<IAcfTreeNode>(new List<IAcfTreeNode>()).FindAvaliableName(), CatalogName = "Trend" };
            lib.TrendNodes.Add(node);
            node.IsDirty = true;
            Assert.Equal(folder, node.ProjectPath);
            Assert.Equal("Trend1*", node.Caption);

            // The proxy as TrendControl (a WPF view, which Mono can't make) has it made, then TrendWindow.LoadTrend and NodePropertiesChanged.
            var proxy = (TrendJsProxy)typeof(TrendingLib).Assembly.GetType("TorvaZa.TrendingPackage.TrendDataProxyFactory").GetMethod("Create")
                .Invoke(null, new object[] { new HelpViewer(), new ChromiumWebBrowser("") });
            proxy.UpdatePaths(node.GetConfigurationFilePath(), node.GetDataDirectoryPath(), node.GetTempDataDirectoryPath());
            proxy.NotifyFrontendIsLoaded();
            node.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == TrendNodePropertyChangeTypes.SaveRequested)
                {
                    proxy.Save();
                    node.IsDirty = false;
                }
            };

            node.SaveRequested();

            Assert.Equal("Trend1", node.Caption);
            Assert.Contains("\"releaseVersion\":2", File.ReadAllText(Path.Combine(folder, "Trend1.trenddata")));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ThePageFilesAreServedFromTheFrontEndFolderAndMissingOnesRefused()
        {
            string frontEnd = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PackagesToLoad", "Trend");
            Directory.CreateDirectory(frontEnd);
            File.WriteAllText(Path.Combine(frontEnd, "index.html"), "<html></html>");

            var page = new ExtendedFileProtocolSchemeHandler();
            var served = new Callback();
            Assert.True(page.ProcessRequestAsync(new Request { Url = "extendedfileprotocol://local-pc/index.html" }, served));
            Assert.True(served.Continued);
            Assert.Equal("text/html", page.MimeType);
            Assert.Equal("<html></html>", new StreamReader(page.Stream).ReadToEnd());

            var missing = new Callback();
            Assert.False(new ExtendedFileProtocolSchemeHandler().ProcessRequestAsync(new Request { Url = "extendedfileprotocol://local-pc/main.js" }, missing));
            Assert.False(missing.Continued);
        }
    }
}
