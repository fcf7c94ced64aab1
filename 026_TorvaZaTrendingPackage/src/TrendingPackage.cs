using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using SELDALOR.CatalogService;
using TorvaZa.TrendingPackage.Nodes;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.Authoring;

namespace TorvaZa.TrendingPackage
{
    /// <summary>
    /// The trending package: the trend project (its document manager and node types), the trend
    /// windows, and the catalog entry that adds a trend to the project.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideToolWindow(typeof(TrendWindow), MultiInstances = true, Style = VsDockStyle.MDI, Transient = true)]
    [AcfTreeNodeType(typeof(TrendProjectNodeType), AcfCamProjectType = typeof(TrendingLib))]
    [AcfTreeNodeType(typeof(TrendNodeType), AcfCamProjectType = typeof(TrendingLib))]
    [ProvideService(typeof(TrendDocumentManager))]
    [AcfDocumentManager(typeof(TrendDocumentManager), 0x7FFFFFFD)]
    [CcwCatalogService(typeof(TrendCatalogService), 200)]
    [Guid(Guids.GuidTrendingPackagePkgString)]
    public sealed class TrendingPackage : Package
    {
        private ServiceContainer m_services;

        protected override void Initialize()
        {
            base.Initialize();
            this.m_services = new ServiceContainer(this);
            this.m_services.AddService(typeof(TrendDocumentManager), new TrendDocumentManager(this.m_services), true);

            var styles = GetService(typeof(IAcfStyleManager)) as IAcfStyleManager;
            if (styles != null)
            {
                styles.RegisterStyle(Guids.GuidTrendProjectNode, "Trend Project", string.Empty, Resources.Trend);
                styles.RegisterStyle(Guids.GuidTrendNodeTypeStyle, "Trend", string.Empty, Resources.Trend);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.m_services?.Dispose();
                this.m_services = null;
            }
            base.Dispose(disposing);
        }
    }
}
