using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Globalization;

using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using Microsoft.VisualStudio.Shell;
using ZalveLia.ObviFen.Workbench.DeviceView;
using ZalveLia.ObviFen.Workbench.DeviceView.Core.Authoring;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.VsxBase.Shell;
using ZalveLia.Workbench.Core.Authoring;
using ZalveLia.Workbench.DeviceView.Navigation;
using ProjectType = ZalveLia.Acf.ProjectType;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Vsx
{
	// This attribute is used to register the information needed to show this package
	// in the Help/About dialog of Visual Studio.
	[InstalledProductRegistration ("#110", "#112", "1.0", IconResourceID = 400)]

	// In order be loaded inside Visual Studio in a machine that has not the VS ProfessionalVisual Studio;
	// SDK installed, you have to go through the VSIP Licensing process. To do that you 
	// simply register a resource.
	[ProvideLoadKey ("Standard", "1.0", "ISa5DeviceViewPackage", "ZalveLia", 1)]

	// This attribute is needed to let the shell know that this package exposes
	// some menus.
	[ProvideMenuResource ("VSPackage.ctmenu", 1)]

	// This attribute sets the default registry root.
	[DefaultRegistryRoot ( "Software\\Microsoft\\VisualStudio\\9.0" )]

	// This attribute is the registration of this clas with the PkgDef.  
	// For more info see :  http://msdn.microsoft.com/en-us/library/bb166421.aspx 
	[PackageRegistration( UseManagedResourcesOnly = true )]

	// We want to monitor the shell's properties to start monitoring properties with VSPL_MODE_CHANGED kind. Thus we badge ourselves as being ready 
	// to monitor such properties. VSPL_MODE_CHANGED is emitted when the VisualStudio.Zombified status changes.
	// For more info see  http://msdn.microsoft.com/en-us/library/bb166498.aspx
	[ProvideServiceAttribute (typeof (Isa5DeviceViewDataTemplateManager))]
	[WbDataTemplateManagerAttribute (typeof (Isa5DeviceViewDataTemplateManager))]
	[Guid ("ee72fb7b-e853-4955-bb34-8c09276f7a7a")]

	public sealed class ISa5DeviceViewPackage : AcfPackage
	{
		//*********************************************************************************
		// Construction
		//*********************************************************************************

		/// <summary>
		/// Default constructor of the package.
        /// Inside this method you can place any initialization code that does not require 
        /// any service provided by Visual Studio.
		/// </summary>
		public ISa5DeviceViewPackage ()
		{
			// Trace output in the constructor and in Initialize shows when the shell creates and
			// sites the package.
			Trace.WriteLine (
				string.Format (CultureInfo.CurrentCulture, "Entering constructor for: {0}",  this.ToString ()));
		}
			
		//*********************************************************************************
		// Overridden Package Implementation
		//*********************************************************************************

		#region Package Members

		/// <summary>
		/// Initialization of the package; this method is called right after the package is sited, so this is the place
		/// where you can put all the initialization code that rely on services provided by VisualStudio.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		protected override void Initialize ()
		{
			Trace.WriteLine (
				string.Format (CultureInfo.CurrentCulture, "Entering Initialize() of: {0}", this.ToString ()));

			// RegisterServices runs after base.Initialize, so the service container is ready
			// before the data template manager is added to it.
			try {
				base.Initialize ();

				// Register all services beyond this point (in a method to avoid virtual member call)
				RegisterServices ();

                // Start monitor shell properties
                StartVsShellPropertyChangesMonitoring();
			}
			catch (Exception ex) {
				// Initialize swallows every exception so a failing add-in does not take down the
				// shell; the error only surfaces when the UI shell service can be found, otherwise
				// it is lost silently.
				var uiShell = base.GetService (typeof (SAcfUIShell)) as IAcfUIShell;
				if (uiShell != null) {
					uiShell.ReportFatalError ("ISa5DeviceViewPackage", ex, GetType (), string.Empty);
				}
			}
		}

		/// <summary>
		/// This method prepares commands for use, we attach handlers here.
		/// </summary>
		protected override void PostZombieInitialize ()
		{
			// This setup runs after the shell leaves zombie state, when the tree node service is
			// expected to be available; the result is cast without a check.
			IAcfTreeNodeService treeNodeService = (IAcfTreeNodeService) GetService (typeof (IAcfTreeNodeService));

			// Open the device view on interrupts double-click
			IAcfTreeNodeType nodeType = (IAcfTreeNodeType) treeNodeService.GetNodeType (ProjectType.NodeTypes.Interrupts);
			// The interrupts node type may be missing; in that case double-click simply opens
			// nothing.
			if (nodeType != null) {
                nodeType.OnDoubleClick += InterruptsOnDoubleClick;
			}

			// Failover Configuration
			IAcfTreeNodeType configurationNodeType = (IAcfTreeNodeType) treeNodeService.GetNodeType (ProjectType.NodeTypes.Configuration);
			// The command set GUID and ID must match the values declared in the vsct file, or the
			// handler never receives this menu command.
			var failoverCmdID = new CommandID( Isa5DeviceViewVsct.guidISa5DeviceViewCmdSet, Isa5DeviceViewVsct.CMD_FailoverConfiguration );
			// This cast and the handler wiring run without a null check, so the configuration node
			// type must expose a handler for this command ID or post-zombie setup throws.
			IAcfTreeNodeCommand failoverConfigurationNodeCommand = (IAcfTreeNodeCommand) configurationNodeType.GetCommandHandler( failoverCmdID ); 
			failoverConfigurationNodeCommand.Query += failoverConfiguration_Query;
			failoverConfigurationNodeCommand.Invoke += failoverConfiguration_Invoke;

		}

		void failoverConfiguration_Invoke( IAcfTreeNode node )
		{
			// The link path is the configuration name followed by the failover id, separated by a
			// backslash, the same separator used for the interrupt paths.
			DeviceViewLink targetLink = new DeviceViewLink() 
				{
					Configuration = node.Selection.Configuration,
					Path = node.Selection.Configuration.Name + "\\" + Isa5DeviceViewIds.FailoverId,
				};

			targetLink.GoToLink();
		}

		void failoverConfiguration_Query( IAcfTreeNode node, ref AcfCommandStatus status, ref string text )
		{
			// Default to disable
			status = AcfCommandStatus.SUPPORTED;

			// A null node or selection leaves the command disabled instead of throwing while the
			// menu is being built.
			if ( (node == null) || (node.Selection == null) )
			{
				return;
			}

			// Enable if supporting failover config
			var isaConfig = node.Selection.Configuration as IIsa5Configuration;
			// The command is enabled only for configurations of the Isa5 kind that report failover
			// support; any other configuration keeps the disabled status set above.
			if ((isaConfig != null) && isaConfig.Failover.IsSupportingFailover) {
				status = AcfCommandStatus.ENABLED | AcfCommandStatus.SUPPORTED;
			}
		}

		/// <summary>
		/// Called when we double click an interrupt
		/// </summary>
		/// <param name="node"></param>
		private static void InterruptsOnDoubleClick ( IAcfTreeNode node )
		{
			// Resource path
			string path = node.Selection.Configuration.Name + "\\" + node.Selection.Resource.Name;

			// Interrupt path
			if (node.NodeType.Guid == ProjectType.NodeTypes.Interrupts) {
				// The unique id is appended only when the node really is the interrupts type, so
				// other node types open at the resource level, e.g. "Config1\Res1" rather than
				// "Config1\Res1\<id>".
				path = path + "\\" + node.UniqueId;
			}

			DeviceViewLink targetLink = new DeviceViewLink () {
				Configuration = node.Selection.Configuration,
				Path = path,
			};

			targetLink.GoToLink ();
		}

		/// <summary>
		/// This function creates all services this package provides.
		/// Call this function before you call Initialize() on the service. This way, the container is able
		/// to return the right instance of these services when somebody is asking for it.
		/// </summary>
		private void RegisterServices ()
		{
			IServiceContainer serviceContainer = this as IServiceContainer;
			// Passing true promotes the service to the parent container, so components outside
			// this package can ask the shell for the data template manager.
			serviceContainer.AddService (typeof(Isa5DeviceViewDataTemplateManager), new Isa5DeviceViewDataTemplateManager (), true);
		}
		#endregion
	}
}
