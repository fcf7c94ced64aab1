namespace SELDALOR.PVC.vsx.Nodes
{
	#region Using directives
	
	using System;
	using System.ComponentModel.Design;
    using System.Diagnostics.CodeAnalysis;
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
	/// This class sets the Recipe node type.
	/// </summary>
	/// <seealso cref="AcfTreeNodeType"/>
	[Guid("FA999F23-5DB7-43e0-94A9-67E07617BA3A")]
    public class PvcRecipeNodeType : AcfTreeNodeType {
		

		public PvcRecipeNodeType()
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
                return VSCT.IDMX_PanelViewComponent_RecipeNode;
			}
		}

		#endregion

		#region AcfTreeNodeType Members

        /// <summary>
        /// The method creates the ACF PVC Recipe node.
        /// </summary>
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new PvcRecipeNode();
        }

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
            this.Service.GetNodeType(VSCT.GuidPvcRecipeNode);


			//View the recipe.
            this.OnDoubleClick += new TreeNodeCommandInvokeHandler(this.PanelViewComponentRecipeNodeType_OnDoubleClick);
        }

		/// <summary>
		/// Runs on double click of the recipe node and returns quietly if the organizer service or
		/// the parent node is missing.
		/// </summary>
		private void PanelViewComponentRecipeNodeType_OnDoubleClick(IAcfTreeNode acfNode) {
            //Get the server
            IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            //check that services are available
            if (pvcPrjOrgService == null)
            {
                return;
            }


            //check that the project is open
            if (acfNode.Parent == null)
            {
                return;
            }

            //Open the application
            bool result = false;
            IAcfTreeNode acfPvcNode = acfNode.Parent;
            PvcNodeType pvcNodeType = acfPvcNode.NodeType as PvcNodeType;
            if (pvcNodeType != null)
            {
                // The parent is the PVC node; the editor opens only if the panel application is
                // loaded or could be loaded, so a failed load leaves nothing open.
                result = pvcNodeType.EnsurePvcApplicationLoaded(acfPvcNode, false);
            }
            if (result)
            {
                pvcPrjOrgService.OpenRecipeEditor();
            }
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
                // A recipe node may only sit under the PVC node.
                return new Guid[] { VSCT.GuidPvcNode };
			}
		}

        /// <param name="parentNode"></param>
        /// <param name="factory"></param>
        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
        }

        /// <summary>
        /// Adds the PVC Recipe node to the PVC node.
        /// </summary>
        /// <param name="acfPvcNode">The PVC node.</param>
        public bool AddPvcRecipeNode(IAcfTreeNode acfPvcNode)
		{
            string recipesName = ShellAndIFRes.Recipes;

            // The check compares against both UniqueId and Caption of every existing child, so a
            // second recipe node is never added under the same PVC node.
            if (!IsNameUnique(acfPvcNode, recipesName))
			{
				return false;
			}
            PvcRecipeNodeProperties nodeProperties = new PvcRecipeNodeProperties();
            nodeProperties.Name = recipesName;

            IAcfTreeNodeFactory factory = acfPvcNode.GetFactory(VSCT.GuidPvcRecipeNode);
			if (factory == null)
			{
				return false;
			}
            // AddChildNode returns the base node type; both casts below must succeed or the method
            // returns false without touching the project.
            AcfTreeNode acfRecipeNode = factory.AddChildNode(null, nodeProperties) as AcfTreeNode;
            if (acfRecipeNode == null)
			{
				return false;
			}
            PvcRecipeNode camRecipeNode = acfRecipeNode as PvcRecipeNode;
            if (camRecipeNode == null)
            {
                return false;
            }
            camRecipeNode.Name = recipesName;
            // The unique id is the localized caption, so the same project opened under another
            // language gets a different id.
            camRecipeNode.SetUniqueID(recipesName);

            //Symbolic
            PvcLibrary camPvcProject = acfPvcNode.Selection.CamProject as PvcLibrary;
            // Registers the node on the project library and marks it dirty so the change is saved;
            // a CamProject that is not a PvcLibrary fails here.
            camPvcProject.PvcRecipeNode = camRecipeNode;
            camPvcProject.IsDirty = true;

            //service
            IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (pvcPrjOrgService != null)
            {
                // Without the organizer service the node still exists, but the recipe list
                // hierarchy is not updated.
                pvcPrjOrgService.UpdateNodeHierarchy(PVcNodeHierarchy.PVcRecipeNodeHierarchy, camRecipeNode.Hierarchy as IVsHierarchy, camRecipeNode.ItemId);
            }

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
			// Only direct children are searched; nodes deeper in the tree can share the name.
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
            get { return VSCT.GuidPvcRecipeNode; }
        }
	}
}
