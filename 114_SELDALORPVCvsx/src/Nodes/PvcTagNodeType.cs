/*
 * Describes the Tags node kind that sits under the PVC node: it gives the context menu ids,
 * creates PvcTagNode instances, and on double-click opens the tag editor once the parent
 * application is loaded. AddPvcTagNode adds the child. It checks the name against the parent's
 * children, asks the parent's factory for the node with a properties object, and names the node
 * and sets its ID. It then stores the node on the PvcLibrary project, marks that project dirty,
 * and reports the addition to the project-organizer service if the service is available.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using SELDALOR.PVC.Globalization;
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using Microsoft.VisualStudio.Shell.Interop;

namespace SELDALOR.PVC.vsx.Nodes
{
    [Guid("1490EE48-ABA8-451a-85B6-DDB56F411662")]
    public class PvcTagNodeType : ZalveLia.Acf.ProjectType.Concrete.AcfTreeNodeType
    {
        public PvcTagNodeType()
        {
        }

        /// <summary>
        /// Goes to Menu (Solution Explorer Context Menu)
        /// </summary>
        public override Guid ContextMenuGuid
        {
            get
            {
                return VSCT.GuidPvcVsxCmdSet;
            }
        }

        /// <summary>
        /// Goes to Menu (Solution Explorer Context Menu)
        /// </summary>
        public override int ContextMenuId
        {
            get
            {
                return VSCT.IDMX_PanelViewComponent_TagNode;
            }
        }
        
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new PvcTagNode();
        }
        
        public override void InitCommands()
        {
            var nodeType = Service.GetNodeType(VSCT.GuidPvcTagNode);

            OnDoubleClick += new TreeNodeCommandInvokeHandler(PanelViewComponentTagNodeType_OnDoubleClick);
        }

        void PanelViewComponentTagNodeType_OnDoubleClick(IAcfTreeNode acfNode)
        {
            // If the service or the parent node is missing, the double-click has no effect.
            IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            if (pvcPrjOrgService == null)
            {
                return;
            }
            if (acfNode.Parent == null)
            {
                return;
            }

            bool fPvcApp1InMemory = false;
            IAcfTreeNode pvcAppNode = acfNode.Parent;
            // Only a PvcNodeType parent is asked to load the application; any other parent leaves
            // the flag false, so no editor opens.
            PvcNodeType panelViewComponentNodeType = pvcAppNode.NodeType as PvcNodeType;
            if (panelViewComponentNodeType != null)
                fPvcApp1InMemory = panelViewComponentNodeType.EnsurePvcApplicationLoaded(pvcAppNode, false);

            if (fPvcApp1InMemory)
            {
                pvcPrjOrgService.OpenTagEditor();
            }
        }

        public override Guid[] Parents
        {
            get
            {
                return new Guid[] { VSCT.GuidPvcNode };
            }
        }

        /// <summary>
        /// Adds no child when the parent is built; the Tags node comes from AddPvcTagNode.
        /// </summary>
        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
        }

        public bool AddPvcTagNode(IAcfTreeNode acfPvcNode)
        {
            // The localized Tags string serves as name, caption and unique ID, so once the node
            // exists a repeat call on the same parent fails the name check and returns false.
            string name = ShellAndIFRes.Tags;

            if (!IsNameUnique(acfPvcNode, name))
                return false;
        
            PvcTagNodeProperties cp = new PvcTagNodeProperties();
            cp.Name = name;  
        
            IAcfTreeNodeFactory factory = acfPvcNode.GetFactory(VSCT.GuidPvcTagNode);
            if (factory == null)
                return false;

            AcfTreeNode result = factory.AddChildNode(null, cp) as AcfTreeNode;
            if (result == null)
                return false;

            PvcTagNode node = result as PvcTagNode;
            if (node == null)
                return false;

            // The Name setter marks the project dirty and writes the name into the node's
            // properties object; SetUniqueID then sets UniqueId to the same text.
            node.Name = name;
            node.SetUniqueID(name);

            // The parent's CamProject must be a PvcLibrary; otherwise camp is null and the next
            // line throws.
            PvcLibrary camp = acfPvcNode.Selection.CamProject as PvcLibrary;

            camp.PvcTagNode = node;
            camp.IsDirty = true;

            // If the service is absent, the hierarchy update is skipped and true is still
            // returned.
            IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (pvcPrjOrgService != null)
            {
                pvcPrjOrgService.UpdateNodeHierarchy(PVcNodeHierarchy.PVcTagNodeHierarchy, node.Hierarchy as IVsHierarchy, node.ItemId);
            }
            return true;        
        }
        /// <summary>
        /// Scans direct children only; a match on UniqueId or on Caption counts as taken, using
        /// ordinal, case-sensitive string ==, and no children means true.
        /// </summary>
        private bool IsNameUnique(IAcfTreeNode acfProjectNode, string name)
        {
            // Child elements cannot have duplicated names.
            foreach(IAcfTreeNode child in acfProjectNode.Nodes)
            {           
                if (child.UniqueId == name)
                    return false;

                if ( child.Caption == name)
                    return false;
            }

            return true;
        }
        public override Guid StyleDefault
        {
            get
            {
                return VSCT.GuidPvcTagNode;
            }
        }     
    }
}
