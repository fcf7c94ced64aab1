using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using JALROTIX.PVcSettingsPackage.VM;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the 
    /// IVsPackage interface and uses the registration attributes defined in the framework to
    /// register itself and its components with the shell. These attributes tell the pkgdef creation
    /// utility what data to put into .pkgdef file.
    /// 
    /// To get loaded into VS, the package must be referred by &lt;Asset Type="Microsoft.VisualStudio.VsPackage" ...&gt; in .vsixmanifest file.
    /// </summary>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]

    [ProvideToolWindow(typeof(SettingsToolWindow), MultiInstances = false, Transient = true, Style = VsDockStyle.MDI)]
    [ProvideToolWindow(typeof(ScreenSettingsToolWindow), MultiInstances = false, Transient = true, Style = VsDockStyle.MDI)]
    [Guid(GuidList.guidPVcSettingsPackagePkgString)]
    [ProvideService(typeof(SSettingsService))]
    public sealed class PVcSettingsPackagePackage : Package
    {
        /// <summary>
        /// Default constructor of the package.
        /// </summary>
        public PVcSettingsPackagePackage()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
            // The service object is built before it is registered, so the creation callback always
            // has an instance to return. The registration also promotes it to the global service
            // provider.
            m_SettingsSvc = new SettingsService(this);

            ((IServiceContainer)this).AddService(typeof(SSettingsService), CreateService, true);
        }

        private object CreateService(IServiceContainer container, Type serviceType)
        {
            // One shared instance for SSettingsService. Any other service type yields null.
            if (typeof(SSettingsService) == serviceType)
            {
                return m_SettingsSvc;
            }
            return null;
        }

        /// <summary>
        /// Builds the shared view model lazily. A null option means the current application is
        /// used. Once built, the option is ignored until ResetViewModel is called.
        /// </summary>
        public static SettingHomePageViewModel GetViewModel(object option)
        {
            if (m_Viewmodel == null)
            {
                var projectOrg = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
                if (projectOrg != null)
                {
                    CommonLibrary.Runtime.ApplicationManager.PVcApplication currApplicationObj = null;
                    if (option == null)
                    {
                        currApplicationObj = projectOrg.GetCurrentApplicationInfo();
                    }
                    else
                    {
                        // An option that is not a PVcApplication gives null, so no view model is
                        // built.
                        currApplicationObj = option as CommonLibrary.Runtime.ApplicationManager.PVcApplication;
                    }

                    // With no application, null is returned and the next call tries again.
                    if (currApplicationObj != null)
                        m_Viewmodel = new SettingHomePageViewModel(currApplicationObj);
                }
            }
            return m_Viewmodel;
        }

        public static void ResetViewModel()
        {
            // The next GetViewModel call builds a new view model.
            m_Viewmodel = null;
        }

        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            base.Initialize();   
        }

        #endregion
        private readonly SettingsService m_SettingsSvc;
        /// <summary>
        /// Static, so every caller in the process shares one view model.
        /// </summary>
        private static SettingHomePageViewModel m_Viewmodel = null;
    }
}
