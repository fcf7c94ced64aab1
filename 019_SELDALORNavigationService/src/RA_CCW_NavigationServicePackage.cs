using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.Framework.Types;
using SELDALOR.NavigationService;

namespace SELDALOR.NavigationService
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF) to do it:
    /// it derives from the Package class that provides the implementation of the IVsPackage interface
    /// and uses the registration attributes defined in the framework to register itself and its components
    /// with the shell. These attributes tell the pkgdef creation utility what data to put into .pkgdef file.
    ///
    /// To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VisualStudio.VsPackage" ...&gt; in .vsixmanifest file.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)] // Info on this package for Help/About
    [Guid(GuidList.guidRA_CCW_NavigationServicePkgString)]
    [ProvideAutoLoad(UIContextGuids80.NoSolution)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Created by package creator")]
    public sealed class RA_CCW_NavigationServicePackage : Package
    {
        /// <summary>
        /// Built in Initialize and handed out by CreateService, so it stays null until the package
        /// has loaded.
        /// </summary>
        NavigationService navigationService;

        /////////////////////////////////////////////////////////////////////////////
        // Overridden Package Implementation

        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            // Must run first so the package is sited and its service container is ready before the
            // service is added.
            base.Initialize();

            // Created once here, so every caller of the service shares one instance and one
            // handler list.
            navigationService = new NavigationService();
            ((IServiceContainer)this).AddService(typeof(SNavigationService), CreateService, true);
        }

        private object CreateService(IServiceContainer container, Type serviceType)
        {
            // The callback only answers for this package's own container and the service type it
            // registered. Any other pair gets null, which the shell treats as no service.
            if (container == this && typeof(SNavigationService) == serviceType)
                return navigationService;

            return null;
        }

        #endregion

    }
}
