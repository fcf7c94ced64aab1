/*
 * Describes the Screens node kind placed under the PVC node: it names the context menu, creates
 * PvcScreensNode instances, and on double-click opens the screens editor once the parent
 * application is loaded. AddPvcScreensNode creates the child. It checks the parent's children for
 * the name, lets the parent's factory build the node from a properties object, and sets the node's
 * name and ID. It then records the node on the PvcLibrary project, marks that project dirty, and
 * reports the addition to the project-organizer service when that service is available.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using SELDALOR.PVC.Globalization;
using ZalveLia.Acf.Vsx;
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using Microsoft.VisualStudio.Shell.Interop;

namespace SELDALOR.PVC.vsx.Nodes
{
    [Guid("1490EE48-ABA8-451a-85C6-DDB56F427662")]
    public class PvcScreensNodeType : ZalveLia.Acf.ProjectType.Concrete.AcfTreeNodeType
    {
        public PvcScreensNodeType()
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
                return VSCT.IDMX_PanelViewComponent_ScreensNode;
            }
        }
        
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new PvcScreensNode();
        }
        
        public override void InitCommands()
        {
            ZalveLia.Acf.IAcfNodeType nodeType = Service.GetNodeType(VSCT.GuidPvcScreensNode);

            OnDoubleClick += new TreeNodeCommandInvokeHandler(PanelViewComponentScreensNodeType_OnDoubleClick);
        }

        void PanelViewComponentScreensNodeType_OnDoubleClick(IAcfTreeNode acfNode)
        {
            // Without the service or a parent node, the double-click does nothing.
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
            // Only a parent whose node type is PvcNodeType is asked to load the application; for
            // any other parent the flag stays false and no editor opens.
            PvcNodeType panelViewComponentNodeType = pvcAppNode.NodeType as PvcNodeType;
            if (panelViewComponentNodeType != null)
                fPvcApp1InMemory = panelViewComponentNodeType.EnsurePvcApplicationLoaded(pvcAppNode, false);

            if (fPvcApp1InMemory)
            {
                pvcPrjOrgService.OpenScreensEditor();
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
        /// Adds no child when the parent is built; the Screens node is added through
        /// AddPvcScreensNode.
        /// </summary>
        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {            
        }

        public bool AddPvcScreensNode(IAcfTreeNode acfPvcNode)
        {
            // The one localized Screens string becomes name, caption and unique ID, so after one
            // success a second call on the same parent finds the name taken and returns false.
            string name = ShellAndIFRes.Screens;

            if (!IsNameUnique(acfPvcNode, name))
                return false;
        
            PvcScreensNodeProperties cp = new PvcScreensNodeProperties();
            cp.Name = name;  
        
            IAcfTreeNodeFactory factory = acfPvcNode.GetFactory(VSCT.GuidPvcScreensNode);
            if (factory == null)
                return false;

            AcfTreeNode result = factory.AddChildNode(null, cp) as AcfTreeNode;
            if (result == null)
                return false;

            PvcScreensNode node = result as PvcScreensNode;
            if (node == null)
                return false;

            // The Name setter marks the project dirty and copies the name into the node's
            // properties object; SetUniqueID then makes UniqueId equal to it.
            node.Name = name;
            node.SetUniqueID(name);

            // Requires the parent's CamProject to be a PvcLibrary; otherwise camp is null and the
            // next line throws.
            PvcLibrary camp = acfPvcNode.Selection.CamProject as PvcLibrary;

            camp.PvcScreensNode = node;
            camp.IsDirty = true;

            IPVcPrjOrgService pvcPrjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            // Without the service the hierarchy update is skipped, but the method still returns
            // true.
            if (pvcPrjOrgService != null)
            {
                pvcPrjOrgService.UpdateNodeHierarchy(PVcNodeHierarchy.PVcAdd, node.Hierarchy as IVsHierarchy, node.ItemId); 
            }
            return true;           
        }

        /// <summary>
        /// Looks at direct children only and treats a match on either UniqueId or Caption as taken;
        /// string == compares ordinally and case-sensitively, and a parent with no children gives
        /// true.
        /// </summary>
        private bool IsNameUnique(IAcfTreeNode acfProjectNode, string name)
        {
            // Child elements cannot have duplicated names.
            foreach (IAcfTreeNode child in acfProjectNode.Nodes)
            {
                if (child.UniqueId == name)
                    return false;

                if (child.Caption == name)
                    return false;
            }

            return true;
        }

        public override Guid StyleDefault
        {
            get
            {
                return VSCT.GuidPvcScreensNode;
            }
        }
    }
}
