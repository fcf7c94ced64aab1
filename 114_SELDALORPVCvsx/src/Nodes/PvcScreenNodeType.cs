namespace SELDALOR.PVC.vsx.Nodes
{
	#region Using directives
	
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Design;
    using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Runtime.InteropServices;


	using ZalveLia.Acf;
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.Acf.ProjectType.Concrete;

	using Microsoft.VisualStudio;
	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;
	using JALROTIX.PVcPrjOrgPackage.Interfaces;
	using SELDALOR.PVC.Globalization;
	#endregion

	/// <summary>
	/// This class sets the Screen node type.
	/// </summary>
	/// <seealso cref="AcfTreeNodeType"/>
	[Guid("AEDDFB2C-1340-4045-8D31-DF0AD9889595")]
    public class PvcScreenNodeType : AcfTreeNodeType 
    {
		
        /// <summary>
        /// Contructor of PVC Screen node type.
        /// </summary>
        public PvcScreenNodeType()
		{
            
		}

		#region IAcfTreeNodeType Members
		/// <name>ContextMenuGuid</name>
        /// <override/>
        /// <see cref="IAcfTreeNodeType.ContextMenuGuid"/>
        public override System.Guid ContextMenuGuid {
			get {
                return VSCT.GuidPvcVsxCmdSet;
			}
		}

		/// <name>ContextMenuId</name>
		/// <override/>
		/// <see cref="IAcfTreeNodeType.ContextMenuId"/>
		public override int ContextMenuId 
		{
			get 
			{
                return VSCT.IDMX_PanelViewComponent_ScreenNode;
			}
		}

		#endregion

		#region AcfTreeNodeType Members

        /// <summary>
        ///Another property of an ACF node type is the ACF factory type.
        ///The purpose of the factory type is to support automatic populating of treeview of 
        ///child nodes of a particular node type.
        /// </summary>
        /// <returns></returns>
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new PvcScreenNode();
        }

		#region Define commands

        private static readonly CommandID PanelViewComponent_DeleteScreenCommand =
            new CommandID(VSCT.GuidPvcVsxCmdSet, VSCT.CMD_DeleteScreenCommand);

        private static readonly CommandID PanelViewComponent_SetStartupScreenCommand =
            new CommandID(VSCT.GuidPvcVsxCmdSet, VSCT.CMD_SetStartupScreenCommand);
		#endregion


		/// <name>InitCommands</name>
		/// <override/>
		/// <summary>
		/// This method registers the command for this node type.
		/// </summary>
		/// <see cref="AcfTreeNodeType.InitCommands"/>
        public override void InitCommands()
        {
			//Because you dont create the node in the treeview before the server is open,
			//the initialisation of the node serive would not be done,
			//when the subordanate devices node type is crteated.
			//Therefor we have to get our node service from out node type.
			//The service is used in AcfNodeType.GetNodeType() in node.Selection.CamNodeType
            IAcfTreeNodeType accountNodeType = this.Service.GetNodeType(VSCT.GuidPvcScreenNode);


			#region Delete command

			IAcfTreeNodeCommand delDeviceCommand =
				accountNodeType.GetCommandHandler(PanelViewComponent_DeleteScreenCommand);
            delDeviceCommand.Query += this.cmdPanelViewComponent_DeleteScreenCommand_Query;
            delDeviceCommand.Invoke += this.cmdPanelViewComponent_DeleteScreenCommand_Invoke;
			#endregion

			#region SetStartup command

			IAcfTreeNodeCommand setStartupCommand =
				accountNodeType.GetCommandHandler(PanelViewComponent_SetStartupScreenCommand);
			setStartupCommand.Query += this.cmdPanelViewComponent_SetStartupScreenCommand_Query;
			setStartupCommand.Invoke += this.cmdPanelViewComponent_SetStartupScreenCommand_Invoke;
			#endregion

            //View the screen.
            this.OnDoubleClick += new TreeNodeCommandInvokeHandler(this.PanelViewComponentScreenNodeType_OnDoubleClick);
        }

		#region cmdPanelViewComponent_DeleteScreenCommand
		private void cmdPanelViewComponent_DeleteScreenCommand_Query(IAcfTreeNode node,
			ref AcfCommandStatus status, ref string text)
		{
			status = AcfCommandStatus.SUPPORTED;
			PvcScreenNodeProperties screenProperties = node.Selection.Tag as PvcScreenNodeProperties;
			if (screenProperties == null)
			{
				return;
			}

			int screenNumber = screenProperties.ScreenNum;
			// Screens 1001 and 1002 can never be deleted, and deletion also needs more than three
			// screens under the list.
			if (screenNumber != 1001 &&
				screenNumber != 1002 &&
				node.Parent.Nodes.Count > 3)// Must be more than just the 3 default screens.
			{
				status = AcfCommandStatus.ENABLED;
			}
			// The caption text is set even when the command stays disabled.
			text = ShellAndIFRes.PvcScreenNodeTypeDeleteScreenCaption;
		}

		private void cmdPanelViewComponent_DeleteScreenCommand_Invoke(IAcfTreeNode acfNode)
		{
			//Get the server
			IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

			//check that services are available
			if (pvcPrjOrgService == null)
			{
				return;
			}

            //Check that the application is open
			if (!pvcPrjOrgService.IsApplicationOpen())
			{
				return;
			}

            int screenNum = 0;
            PvcScreenNodeProperties screenProperties = acfNode.Selection.Tag as PvcScreenNodeProperties;
            if (screenProperties != null)
            {
                // If the node carries no screen properties, screen number 0 is sent to the server.
                screenNum = screenProperties.ScreenNum;
            }

            //Delete the screen in the server. The server will then let the CCW know that the
            //screen was deleted.
			if (!pvcPrjOrgService.DeleteScreen(screenNum))
			{
				return;
			}

			//The method below will delete the ccw pvc screen node.
			IAcfTreeNode screensListNode = acfNode.Parent;
			screensListNode.RemoveChild(acfNode);

			//Update the default startup screen node
			List<ScreenInfo> screenInfoList;
			pvcPrjOrgService.GetScreenInfoList(out screenInfoList);

			// The sorted list is not read again in this method.
			screenInfoList.Sort(PvcScreensNodeType.SortScreenByAscendingScreenNum);

			int startupScreenNumber = 0;
			if (pvcPrjOrgService.GetStartupScreenNumber(out startupScreenNumber))
			{
				PvcScreensNode screensNode = screensListNode as PvcScreensNode;
				if (screensNode != null)
				{
					string newCaption = ShellAndIFRes.Screens;
					// Resetting the list caption to the localized text makes the screens node show
					// it again after a deletion.
					screensNode.SetEditLabel(newCaption);

					// Single throws if no screen, or more than one, carries the startup number,
					// and the cast throws if any child has another Tag type.
					IAcfTreeNode nodeDefaultScreen =
						screensNode.Nodes.Single(x =>
							((PvcScreenNodeProperties)x.Selection.Tag).ScreenNum == startupScreenNumber);

					pvcPrjOrgService.UpdateNodeHierarchy(
						PVcNodeHierarchy.PVcScreenNodeHierarchy,
						nodeDefaultScreen.Hierarchy as IVsHierarchy,
						nodeDefaultScreen.ItemId);
				}
			}

			// The screens list is refreshed, since the removed node has left it.
			screensListNode.Refresh();
			screensListNode.RefreshChildren();
		}
		#endregion

		#region cmdPanelViewComponent_SetStartupScreenCommand
		private void cmdPanelViewComponent_SetStartupScreenCommand_Query(IAcfTreeNode node,
			ref AcfCommandStatus status, ref string text)
		{
			status = AcfCommandStatus.SUPPORTED;
			PvcScreenNodeProperties screenProps = node.Selection.Tag as PvcScreenNodeProperties;
			if (screenProps == null)
			{
				return;
			}
			int screenNumber = screenProps.ScreenNum;
			// Only 1001 and 1002 are excluded; the screen count does not matter for this command.
			if (screenNumber != 1001 &&
				screenNumber != 1002)
			{
				status = AcfCommandStatus.ENABLED;
			}
			text = ShellAndIFRes.PvcScreenNodeTypeDeleteScreenCaption;
		}

		private void cmdPanelViewComponent_SetStartupScreenCommand_Invoke(IAcfTreeNode acfNode)
		{
			//Get the server
			IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

			//check that services are available
			if (pvcPrjOrgService == null)
			{
				return;
			}
            //Check that the application is open
			if (!pvcPrjOrgService.IsApplicationOpen())
			{
				return;
			}

			int oldScreenNumber = 0;
			int newScreenNumber = 0;
			// This reads the startup screen in effect before the change; despite its name,
			// newScreenNumber holds the previous startup screen.
			pvcPrjOrgService.GetStartupScreenNumber(out newScreenNumber);
            PvcScreenNodeProperties screenProperties = acfNode.Selection.Tag as PvcScreenNodeProperties;
            if (screenProperties != null)
            {
				oldScreenNumber = screenProperties.ScreenNum;
				// oldScreenNumber holds the clicked screen, which becomes the startup screen.
				pvcPrjOrgService.SetStartupScreen(oldScreenNumber);

                // Update caption.
                PvcScreensNode screenList = acfNode.Parent as PvcScreensNode;
                if (screenList != null)
                {
                    string newCaption = ShellAndIFRes.Screens;
                    screenList.SetEditLabel(newCaption);
                }
            }

			PvcScreensNode screensNode = acfNode.Parent as PvcScreensNode;
			if (screensNode == null)
			{
				return;
			}
			foreach (IAcfTreeNode iterNode in screensNode.Nodes)
			{
				PvcScreenNodeProperties iterprops = iterNode.Selection.Tag as PvcScreenNodeProperties;
				if (iterprops != null)
				{
					if (iterprops.ScreenNum == newScreenNumber)
				{
					//This will update the screen nodes image
						iterprops.Name = iterprops.Name;
				}
			}
			}
		}
		#endregion

        /// <summary>
        /// Called when a treenode was double clicked.
        /// It means that the user wants to open the screen in the PVC IDE.
        /// </summary>
        /// <param name="acfNode">The node.</param>
        private void PanelViewComponentScreenNodeType_OnDoubleClick(IAcfTreeNode acfNode)
        {
            //Get the server
            IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            //check that services are available
            if (pvcPrjOrgService == null)
            {
                return;
            }

            //Get the selected screenNum.
            PvcScreenNodeProperties properties = acfNode.Selection.Tag as PvcScreenNodeProperties;
            if (properties == null)
            {
                return;
            }

            //View the screen in the PVC IDE.
            pvcPrjOrgService.ShowScreen(properties.ScreenNum);

            // After showing the screen, the opened node is reported to the organizer as the
            // current screen list entry.
            pvcPrjOrgService.UpdateNodeHierarchy(PVcNodeHierarchy.PVcScreenNodeHierarchy, acfNode.Hierarchy as IVsHierarchy, acfNode.ItemId);
        }
		#endregion

		/// <summary>
		/// This property indicates whether the node accepts child nodes or not.
		/// </summary>
		/// <see cref="AcfTreeNodeType.Parents"/>
		/// <note type="implement">
		/// Implementers should return an array of class <see cref="Guid"/> that define the valid parent types of this type of node.
		/// Return <see langword="true"/> in <see cref="AcfTreeNode.Children"/> to indicate that it will have one or more child nodes.
		/// </note>
		public override Guid[] Parents
		{
			get
			{
				// A screen node may only sit under the screens list node.
				return new Guid[] { VSCT.GuidPvcScreensNode };
			}
		}

        /// <summary>
        /// Gets called when the owner nodetype will be built.
        /// Screen nodes are added explicitly, so nothing is done here.
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="factory"></param>
        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
        }

        /// <summary>
        /// Adds a PVC Screen node to the screens node of the PVC node.
        /// </summary>
        /// <param name="acfPvcNode">The PVC node.</param>
        /// <param name="screenInfo">The screen to add.</param>
        public bool AddPvcScreen(IAcfTreeNode acfPvcNode, ScreenInfo screenInfo)
		{
            IAcfTreeNode acfScreenFolderNode = acfPvcNode;

            IAcfTreeNodeFactory factory = null;
            if (acfScreenFolderNode.Nodes.Count > 0)
            {
                foreach (IAcfTreeNode node in acfScreenFolderNode.Nodes)
                {
                    //Get the PvcScreensNode object
                    if (node.GetType().ToString() == "SELDALOR.PVC.vsx.Nodes.PvcScreensNode")
                    {
                        factory = node.GetFactory(VSCT.GuidPvcScreenNode);
                    }
                }
            }

            if (factory == null)
            {
                return false;
            }

			string resultName = screenInfo.DisplayName;
            // Prevent the same name.
			if (!this.IsNameUnique(acfPvcNode, resultName))
			{
                return false;
            }

            //Prepare the nodes properties.
            PvcScreenNodeProperties nodeProperties = new PvcScreenNodeProperties();
			nodeProperties.Name = resultName;
			nodeProperties.ScreenNum = screenInfo.ScreenNum;
			nodeProperties.Id = screenInfo.Id;

            //Creates new ACF node.
            AcfTreeNode acfScreenNode = factory.AddChildNode(null, nodeProperties) as AcfTreeNode;
            if (acfScreenNode == null)
            {
                return false;
            }

            PvcScreenNode camScreenNode = acfScreenNode as PvcScreenNode;
            if (camScreenNode == null)
            {
                return false;
            }

            camScreenNode.Name = resultName;
            // Like the recipe node, the display name doubles as the unique id.
            camScreenNode.SetUniqueID(resultName);

            //Symbolic
            PvcLibrary camPvcProject = acfPvcNode.Selection.CamProject as PvcLibrary;

            // Only the last added screen is kept on the project; each add overwrites it.
            camPvcProject.PvcScreenNode = camScreenNode;
            camPvcProject.IsDirty = true;

            return true;
		}
		

		/// <summary>
		/// Checks the uniqueness of the name.
		/// </summary>
		/// <param name="acfProjectNode">The PVC node.</param>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		private bool IsNameUnique(IAcfTreeNode acfProjectNode, string name)
		{
			foreach (IAcfTreeNode node in acfProjectNode.Nodes)
			{
				if (node.UniqueId == name ||
					node.Caption == name)
				{
					return false;
				}
			}
			return true;
		}

        public override Guid StyleDefault
        {
            get { return VSCT.GuidPvcScreenNode; }
        }
	}
}
