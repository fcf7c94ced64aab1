using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Globalization;
using System.ComponentModel.Design;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

using ZalveLia.Acf;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.Workbench.Aam.Dependencies;

namespace ZalveLia.Workbench.DependencyTree
{
    #region Package definition
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the 
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell.
    /// To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VisualStudio.VsPackage" ...&gt; in .vsixmanifest file.
    /// </summary>
    [Guid(DependencyVsct.guidDependencyTreePkgString)]
    [DefaultRegistryRoot("Software\\Microsoft\\VisualStudio\\9.0")]
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [ProvideMenuResource(1000, 1)]
    [InstalledProductRegistration("#110" /* product name resource ID */, "#112" /* product description resource ID */, "1.0", IconResourceID = 400)]
    [ProvideLoadKey("Standard", "1.0", "DependencyTreePackage", "ZalveLia", 1)]
    [ProvideKeyBindingTable("98260959-eebb-49c4-a143-91696f4ce283", 102)]
    [ProvideEditorExtension(typeof(EditorFactory), ".dependencyTree", 50, ProjectGuid = "{A2FE74E1-B743-11d0-AE1A-00A0C90FFFC3}", DefaultName = "DependencyTreePackage", TemplateDir = @"..\..\Templates", NameResourceID = 105)]
    [ProvideEditorLogicalView(typeof(EditorFactory), "{7651a703-06e5-11d1-8ebd-00a0c90f26ea}")]
    [ProvideService(typeof(IWbDependencyTreeService))]
    [AcfTreeNodeType(typeof(DependencyTreeNodeType)), AcfTreeNodeEditor("98260959-eebb-49c4-a143-91696f4ce283", "0558edaf-778b-4ed3-b472-73155453ba37", 1)]
    public sealed class DependencyTreePackage : AcfPackage
    {
        #region Fields
        /// <summary>
        /// Owns the service instances; it is disposed together with the package.
        /// </summary>
        private ServiceContainer _services;
        #endregion Fields

        #region .ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="DependencyTreePackage"/> class.
        /// </summary>
        public DependencyTreePackage()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
        }
        #endregion

        #region Package Members

        #region Overriden implementation of Package

        #region Methods

        /// <summary>
        /// Any failure during initialization is reported through the shell instead of propagating,
        /// so the package stays loaded even if it is half-initialized.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));

            // The editor factory is registered before the service, so by the time the service
            // exists it can already open documents through the factory.
            try
            {
                base.Initialize();

                // Register the editor factory.
                base.RegisterEditorFactory(new EditorFactory(this));

                // Registered with promote set to true, so the service is also offered to the
                // parent provider where other packages can reach it.
                RegisterServices();

                // Monitor VS shell changes.
                StartVsShellPropertyChangesMonitoring();
            }
            catch (Exception ex)
            {
                // The error is not reported when the UI shell service is unavailable.
                var shell = GetService(typeof(SAcfUIShell)) as IAcfUIShell;
                if (shell != null)
                {
                    shell.ReportFatalError("DependencyTreePackage", ex, GetType(), string.Empty);
                }
            }
        }

        private void RegisterServices()
        {
            _services = new ServiceContainer(this);
            _services.AddService(typeof(IWbDependencyTreeService), new DependencyTreeService(), true);
        }

        protected override void Dispose(bool disposing)
        {
            // Set to null after disposing, so a second Dispose call does nothing.
            if (disposing && _services != null) _services.Dispose();
            _services = null;

            base.Dispose(disposing);
        }
        #endregion

        #endregion
        #endregion

    }
    #endregion

}
