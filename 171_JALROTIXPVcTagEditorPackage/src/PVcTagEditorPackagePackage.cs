using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows;

using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;

using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcTagEditorPackage.VM;
using JALROTIX.PVcCommonLibrary;

namespace JALROTIX.PVcTagEditorPackage
{
    // This attribute is used to register the informations needed to show the this package
    // in the Help/About dialog of Visual Studio.
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    [Microsoft.VisualStudio.Shell.PackageRegistration(UseManagedResourcesOnly = true)]
    // In order be loaded inside Visual Studio in an efficient way, the Visual Studio shell
    // specified to ignore myself until one of the environment services is requested
    // This attribute is needed to let the shell know that when this package is needed a specified service
    // broker should be loaded as well.
    [ProvideService(typeof(STagEditorService))]
    // this attribute is needed so that the package can be hosted in the shell
    // the GUID MUST be the same as that in the .pkgdef file
    [Guid(GuidList.guidPVcTagEditorPackagePkgString)]
    // these attributes are needed for VSIP integration
    [ProvideMenuResource(1000, 1)]
    [ProvideToolWindow(typeof(TagEditorToolWindow), MultiInstances = false, Transient = true,
     Style = VsDockStyle.MDI)]
    public sealed class PVcTagEditorPackagePackage : Package
    {
        /// <summary>
        /// A single service instance is created in the constructor and handed out on every request
        /// for the service.
        /// </summary>
        private TagEditorService m_TagEditorSvc;

        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require 
        /// any Visual Studio service because at this point the package object is created but 
        /// not sited yet inside Visual Studio environment. The place to do all the other 
        /// initialization is the Initialize method.
        /// </summary>
        public PVcTagEditorPackagePackage()
        {
            // The constructor runs before the package is sited, so only work that needs no shell
            // service belongs here.
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering constructor for: {0}", this.ToString()));
            // create the TagEditor service object
            m_TagEditorSvc = new TagEditorService(this);
            // add the TagEditor service
            ((IServiceContainer)this).AddService(typeof(STagEditorService), new ServiceCreatorCallback(CreateService), true);
        }

        /// <summary>
        /// Returns null for any other service type, so the container treats that request as not
        /// provided here.
        /// </summary>
        private object CreateService(IServiceContainer container, Type serviceType)
        {
            if (typeof(STagEditorService) == serviceType)
            {
                return m_TagEditorSvc;
            }
            return null;
        }

        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString()));
            base.Initialize();
        }
    }
}
