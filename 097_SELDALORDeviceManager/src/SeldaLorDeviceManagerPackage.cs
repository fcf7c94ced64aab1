using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.Authoring;
using Microsoft.VisualStudio.Shell;
using SELDALOR.CatalogService;
using LORLEVEX.Utilities;

namespace SELDALOR.DeviceManager
{
   /// <summary>This is the class that implements the SELDALOR.DeviceManager. This is the 
    /// Globally Unique Identifier.</summary>
    /// <remarks>This attribute is defined in the Microsoft.VisualStudio.Shell assembly, 
    /// but it is a Visual Studio SDK assembly. See the Visual Studio SDK 
    /// documentation for more information about using the attribute.</remarks>
    [PackageRegistration(UseManagedResourcesOnly = true)]
    // Register the package so that it appears in Help->About
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)]
    // The project node menus
    [ProvideMenuResource("VSPackage.ctmenu", 1)]

    // Declare the window pane we are providing and it properties that Visual Studio uses to identify the window pane
    [ProvideToolWindow(typeof(DeviceWindow), 
        MultiInstances = true, // The Visual Studio framework will allow the editor window to be opened multiple times.
        Style = Microsoft.VisualStudio.Shell.VsDockStyle.MDI, // Docking style, initial location ==> opened as a document window.
        Transient = true)] // Closing the tool at end of session.


 // Tell Visual Studio to recognize nodes and note which project file element to use
    [AcfTreeNodeType(typeof(ProjectNodeType), AcfCamProjectType = typeof(IdfCamLibrary))]
    [AcfTreeNodeType(typeof(RADeviceNodeType), AcfCamProjectType = typeof(IdfCamLibrary))]
    // Register the services of this package
    [ProvideService(typeof(IdfCamDocumentManager))]

    // Register the document manager
    [AcfDocumentManager(typeof(IdfCamDocumentManager), 0x7FFFFFFE)]  
   
    [Guid(VSCT.GuidSeldaLorDeviceManagerPkgString)]
    [CcwCatalogService(typeof(UdcCatalogService), 100)]

    public sealed class SeldaLorDeviceManagerPackage : Package
    {
        #region Fields

        private static SeldaLorDeviceManagerPackage m_seldaLorDeviceManager;
        private ServiceContainer m_services;

        /// <summary>
        /// Provide a numeric ID to an editor window as it is instantiated.
        /// </summary>
        internal int m_nNextWindowID = 1;

        #endregion // Fields

        /// <summary>
        /// Static information from assembly version
        /// </summary>
        static SeldaLorDeviceManagerPackage()
        {
            // Runs before any instance exists; if the assembly lacks AssemblyFileVersionAttribute
            // this dereferences null, and a version string that is not a dotted number makes
            // Version.Parse throw, either way failing type initialization.
            string assemblyVersion = typeof(SeldaLorDeviceManagerPackage).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version;
            Version version = Version.Parse(assemblyVersion);

            UdcHost.HostId = new HostId(HostType.DrivesCCW, version);
        }

        /// <summary>
        /// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require 
        /// any Visual Studio service because at this point the package object is created but 
        /// not sited yet inside Visual Studio environment. The place to do all the other 
        /// initialization is the Initialize method.
        /// </summary>
        public SeldaLorDeviceManagerPackage()
        {
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Entering constructor for: {0}", this.ToString()));
            // The static accessor returns whichever instance was constructed last; it stays null
            // until Visual Studio creates the package.
            m_seldaLorDeviceManager = this;
        }

        /// <summary>
        /// Gets the singleton SeldaLorDeviceManager instance.
        /// </summary>
        static internal SeldaLorDeviceManagerPackage SeldaLorDeviceManager
        {
            // Null before the package constructor has run.
            get { return m_seldaLorDeviceManager; }
        }

        #region Package Members

        /// <summary>
        /// Initialization of the package; this method is called right after the package is sited, so this is the place
        /// where you can put all the initialization code that rely on services provided by VisualStudio.
        /// </summary>
        protected override void Initialize()
        {
            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Entering Initialize() of: {0}", this.ToString()));
       
            // Register Services
            base.Initialize();
            // Must follow base.Initialize so the package is sited and the container created from
            // it can resolve shell services.
            this.RegisterServices();

            // Initialize Styles
            this.InitializeStyles();
        }


        /// <summary>
        /// Style GUIDs here pair the tree node types with their icons; a node whose style GUID is
        /// not registered has no registered icon.
        /// </summary>
        private void InitializeStyles()
        {
            // The as-cast yields null if the style manager service is unavailable, and the first
            // RegisterStyle call would then throw.
            var acfStyleManager = GetService(typeof (IAcfStyleManager)) as IAcfStyleManager;
            acfStyleManager.RegisterStyle(
                VSCT.GuidIdfProjectStyle,
                "Idf Project",
                string.Empty, Resources.Package.ToBitmap());
            acfStyleManager.RegisterStyle(
                            VSCT.GuidRADeviceNode,
                            "RADeviceNode",
                            string.Empty, Resources.RADevice);
            acfStyleManager.RegisterStyle(
                            VSCT.GuidRADeviceNodeCreating,
                            "RADeviceNodeCreating",
                            string.Empty, Resources.RADeviceCreating);
            acfStyleManager.RegisterStyle(
                            VSCT.GuidRADeviceNodeOnline,
                            "RADeviceNodeOnline",
                            string.Empty, Resources.RADeviceOnline);
            acfStyleManager.RegisterStyle(
                            VSCT.GuidRADeviceNodeFaulted,
                            "RADeviceNodeFaulted",
                            string.Empty, Resources.RADeviceFaulted);
        }

        /// <summary>
        /// The container is parented to the package, so lookups it cannot satisfy are passed up to
        /// the package's own service provider.
        /// </summary>
        private void RegisterServices()
        {
            this.m_services = new ServiceContainer(this);

            // AcfDocumentManager
            this.m_services.AddService(typeof(IdfCamDocumentManager), new IdfCamDocumentManager(this.m_services), true);
        }

        /// <summary>
        /// Services are disposed only on an explicit dispose, before the base package tears down;
        /// the field is cleared afterwards so a second call skips DisposeServices.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DisposeServices();
            }
            base.Dispose(disposing);
            this.m_services = null;
        }

        private void DisposeServices()
        {
            if (this.m_services == null)
                return;

            this.m_services.Dispose();
        }
        #endregion
    }
}
