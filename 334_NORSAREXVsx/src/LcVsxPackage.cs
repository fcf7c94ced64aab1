using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Util;
using log4net.Repository;
using log4net.Repository.Hierarchy;
using EnvDTE;

using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Authoring;

using NORSAREX.Logger;
using NORSAREX.DeviceServiceProxy;
using NORSAREX.Vsx.Nodes;

namespace NORSAREX.Vsx
{
	/// <summary>
	/// This is the class that implements the package exposed by this assembly.
	///
	/// The minimum requirement for a class to be considered a valid package for Visual Studio
	/// is to implement the IVsPackage interface and register itself with the shell.
	/// This package uses the helper classes defined inside the Managed Package Framework (MPF)
	/// to do it: it derives from the Package class that provides the implementation of the 
	/// IVsPackage interface and uses the registration attributes defined in the framework to
	/// register itself and its components with the shell.
	///
	/// This package implements the AcfDocumentManagerAttribute attribute to register with a CCW
	/// IDE, so that its document manager will be used. 
	///
	/// This package implements the CcwCatalogServiceAttribute attribute to register its catalog
	/// service with a CCW IDE.
	/// </summary>

	#region LcVsxPackage Attributes

	// Needed for the LogixCompact(LC) product package to appear in the 
	// Help -> About box.
	[InstalledProductRegistrationAttribute("#110", "#112", "1.0", IconResourceID = 400)]

	// Needed so that the shell registers the package's ToolWindow VsPackage with vsshell package
	// this combination of attributes will also register the package's tool pane window to be created as "transient".
	[ProvideToolWindow(typeof(DeviceParameterWindow), MultiInstances = true,
		Style = Microsoft.VisualStudio.Shell.VsDockStyle.MDI, Transient = true)]

	// Needed so that the shell registers the LC package's IOLB component VsPackage with vsshell package
	// this combination of attributes will also register the package's tool pane window to be created as "transient".
	[ProvideToolWindow(typeof(DeviceDetailsWindow), MultiInstances = true,
		Style = Microsoft.VisualStudio.Shell.VsDockStyle.MDI, Transient = true)]

	// Needed so that the shell registers the LC package's IOLB component VsPackage with vsshell package
	// this combination of attributes will also register the package's tool pane window to be created as "transient".
	[ProvideToolWindow(typeof(DeviceDiagnosticWindow), MultiInstances = true,
		Style = Microsoft.VisualStudio.Shell.VsDockStyle.MDI, Transient = true)]

	// Needed so that VisualStudio will register and manage VSX "PackageRegistration" components
	[PackageRegistration(UseManagedResourcesOnly = true)]

	// Needed to register context menu command resource .ctmenu with VisualStudio
	[ProvideMenuResource("Menus.ctmenu", 1)]

	// This "node type" attribute causes this package's LcNodeType class to be pulled into a CCW application runtime.
	[global::ZalveLia.Acf.ProjectType.AcfTreeNodeType(typeof(Nodes.LcNodeType), AcfCamProjectType = typeof(LcLibrary))]
	// A similar attribute for the project node type
	[global::ZalveLia.Acf.ProjectType.AcfTreeNodeType(typeof(Nodes.LcProjectNodeType), AcfCamProjectType = typeof(LcLibrary))]

	// Registers the document manager as a service and as an ACF document manager.
	[ProvideService(typeof(LcDocumentManager))]
	[AcfDocumentManager(typeof(LcDocumentManager), int.MaxValue)]

	// Needed so that the package is loaded when no solution is open
	[ProvideAutoLoad(UIContextGuids80.NoSolution)]
	[Guid("b57ea74e-b21e-4579-b5e6-44be56a221bf")]
	#endregion
	#region LcVsxPackage Class
	[global::SELDALOR.CatalogService.CcwCatalogService(typeof(LcCatalogService), 400)]
	public sealed class LcVsxPackage : Package
	{
		/// <summary>
		/// Name of the log4net global context property that holds the log file path; the
		/// configuration file can refer to it, so it is set before configuring.
		/// </summary>
		const string LcLogPath = "__LCLogPath__";
		private ServiceContainer services_;
		/// <summary>
		/// Null until the catalog service has answered once; after that the cached answer is
		/// returned and the setup it triggers is not repeated.
		/// </summary>
		private static bool? isLcInstalled_;

		internal static LcVsxPackage LcPackage { get; private set; }

		// Default constructor of the package.
		// Inside this method you can place any initialization code that does not require 
		// any Visual Studio service because at this point the package object is created but 
		// not sited yet inside Visual Studio environment. The place to do all the other 
		// initialization is the Initialize method.

		public LcVsxPackage()
		{
			// Set before anything else so other code can reach the package through LcPackage even
			// while construction is still running.
			LcPackage = this;
			InitializeOnce();
		}

		/// <summary>
		/// Runs in the constructor, before the package is sited, so it can only use global
		/// services.
		/// </summary>
		void InitializeOnce()
		{
			InitializeLogger();
			LcLogger.Debug(this.ToString(), "Entering constructor");

			// May be null if the tree node service is not available yet; in that case selection
			// tracking is never hooked up.
			var handler = GetGlobalService(typeof(IAcfTreeNodeService)) as IAcfTreeNodeService;

			if (handler != null)
			{
				// Removing before adding keeps the handler subscribed only once, even if this runs
				// more than once.
				handler.SelectionChanged -= new Action<IAcfTreeNode[]>(acfTreeNodeService_SelectionChanged);
				handler.SelectionChanged += new Action<IAcfTreeNode[]>(acfTreeNodeService_SelectionChanged);
			}
		}

		/// <summary>
		/// Only the first selected node counts. An empty selection leaves the previous device id
		/// unchanged, while a non-device node clears it to null.
		/// </summary>
		void acfTreeNodeService_SelectionChanged(IAcfTreeNode[] obj)
		{
			// The first call here may run the product check and, if the product is installed,
			// register the proxy service and the device menus.
			if (!IsLcInstalled)
			{
				return;
			}
				

			if (obj.Any())
			{
				var lcNode = obj[0] as LcNode;

				if (lcNode != null)
				{
					ServiceProxy.DevicesDataMgr.SelectedNodeWindowId = lcNode.DeviceId;
				}
				else
				{
					ServiceProxy.DevicesDataMgr.SelectedNodeWindowId = null;
				}
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		// Overriden Package Implementation
		#region Package Members

		/// <summary>
		/// Initialization of the package; this method is called right after the package is sited, so this is the place
		/// where you can put all the initialization code that rely on services provided by VisualStudio.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		protected override void Initialize()
		{
			// Writing to the logger here works because it was already configured in the
			// constructor.
			LcLogger.DebugFormat(this.ToString(), "Entering Initialize() of: {0}", this.ToString());
			base.Initialize();

			//Register services this package provides.
			RegisterServices();

			// Mcs is only stored here; the device menu commands are added later, the first time
			// IsLcInstalled finds the product installed. If that check runs before Initialize, the
			// menus receive a null service.
			Mcs = this.GetService(typeof(IMenuCommandService)) as OleMenuCommandService;
		}

		// Sets the log file path property and configures log4net from its configuration file.
		static void InitializeLogger()
		{
			// A non-null value means an earlier instance already configured log4net in this
			// process, so configuration happens only once.
			var o = GlobalContext.Properties[LcLogPath];
			if (o == null)
			{
				string path = Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
					@"Fenlevio\CCW\Log\NORSAREX.Logging.log");
				// The path must be set before Configure is called so the configuration file can
				// use it.
				GlobalContext.Properties[LcLogPath] = path;

				string configFile = Path.Combine(
					Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
					@"Fenlevio\CCW\NORSAREX.Logging.Config.xml");
				FileInfo fileInfo = new FileInfo(configFile);
				XmlConfigurator.Configure(fileInfo);
				LcLogger.Debug("NORSAREX.Vsx.LcVsxPackage", "Configured log4net");
			}
		}

		// Dynamically register additional services
		private void RegisterServices()
		{
			services_ = new ServiceContainer(this);
			// The final true promotes the service to the parent container, so the shell can find
			// it too.
			services_.AddService(
				typeof(LcDocumentManager),
				new LcDocumentManager(services_),
				true);
		}

		/// <summary>
		/// Disposes the services registered by this package.
		/// </summary>
		/// <param name="disposing">true for programmatic clean-up</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DisposeServices();
			}
			base.Dispose(disposing);
			// Cleared after disposal so a second Dispose call takes the early return in
			// DisposeServices.
			services_ = null;
		}

		void DisposeServices()
		{
			if (services_ == null)
				return;

			services_.Dispose();
		}

		#endregion

		#region LoadCommand
		/// <summary>
		/// Only a definite answer from the catalog service is cached. If the service is missing,
		/// this returns false without caching, and the check is tried again on the next call.
		/// </summary>
		public static bool IsLcInstalled
		{
			get
			{
				if (isLcInstalled_ != null)
				{
					return isLcInstalled_.Value;
				}

				var catalogService = GetGlobalService(typeof(SELDALOR.CatalogService.SCatalogService))
					as global::SELDALOR.CatalogService.ICatalogService;

				if (catalogService != null)
				{
					isLcInstalled_ = catalogService.IsProductInstalled(global::SELDALOR.CatalogService.CCWProductEnum.LightCurtain);
					
					// The service proxy and context menu are set up only on the first positive
					// answer, because later calls return the cached value.
					if (isLcInstalled_ == true)
					{
						ServiceProxy.AddService();
						DeviceContextMenu.Initialize(Mcs);
					}

					return isLcInstalled_.Value;
				}
				return false;
			}
		}

		/// <summary>
		/// Static because IsLcInstalled is static; it stays null until Initialize runs.
		/// </summary>
		static OleMenuCommandService Mcs { get; set; }
		#endregion
	}
	#endregion
}
