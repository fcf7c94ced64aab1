/*
 * Defines the tree-node type for the alarm node under a PVC project node. It creates PvcAlarmNode
 * instances, supplies the context-menu IDs, and opens the alarm editor on double-click once the
 * parent PVC application is loaded. AddPvcAlarmNode adds one child named with the localized alarm
 * label, registers it on the PvcLibrary project, and tells the project-organizer service about its
 * hierarchy.
 */
using System;
using ZalveLia.Acf.ProjectType.Concrete;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using SELDALOR.PVC.Globalization;
using Microsoft.VisualStudio.Shell.Interop;

namespace SELDALOR.PVC.vsx.Nodes
{
    [Guid(VSCT.GuidPvcAlarmNodeString)]
    public class PvcAlarmNodeType : AcfTreeNodeType
    {

        public PvcAlarmNodeType()
        {

        }

        public override Guid ContextMenuGuid
        {
            get { return VSCT.GuidPvcVsxCmdSet; }
        }

        public override int ContextMenuId
        {
            get { return VSCT.IDMX_PanelViewComponent_AlarmNode; }
        }

        /// <summary>
        /// Returns a bare node; AddPvcAlarmNode gives it its name and unique ID afterwards.
        /// </summary>
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new PvcAlarmNode();
        }

        public override void InitCommands()
        {
            this.Service.GetNodeType(VSCT.GuidPvcAlarmNode);
            this.OnDoubleClick += new TreeNodeCommandInvokeHandler(PanelViewComponentAlarmNodeType_OnDoubleClick);
        }

        /// <summary>
        /// Does nothing if the service is missing, the node has no parent, the parent's type is not
        /// PvcNodeType, or EnsurePvcApplicationLoaded returns false.
        /// </summary>
        private void PanelViewComponentAlarmNodeType_OnDoubleClick(IAcfTreeNode acfNode)
        {
            IPVcPrjOrgService service = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if(service == null)
                return;

            if (acfNode.Parent == null)
                return;

            bool isPvcApplicationLoaded = false;

            PvcNodeType nodeType = acfNode.Parent.NodeType as PvcNodeType;
            if (nodeType != null)
                isPvcApplicationLoaded = nodeType.EnsurePvcApplicationLoaded(acfNode.Parent , false);

            if (isPvcApplicationLoaded)
                service.OpenAlarmEditor();
        }

        /// <summary>
        /// Alarm nodes can only be placed under the PVC project node type.
        /// </summary>
        public override Guid[] Parents
        {
            get
            {
                return new Guid[] { VSCT.GuidPvcNode };
            }
        }

        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {

        }

        /// <summary>
        /// Adds a new <see cref="PvcAlarmNode"/> to the parent node.
        /// </summary>
        /// <param name="acfPvcNode">Parent node.</param>
        /// <returns>Returns wether the operation suceeded.</returns>
        public bool AddPvcAlarmNode(IAcfTreeNode acfPvcNode)
        {
            // The label is fixed, so once an alarm node exists under this parent, its ID and
            // caption equal the label and every later call returns false. Only one alarm node is
            // ever added per parent.
            string alarmLabel = ShellAndIFRes.Alarms;
            if (!this.IsNameUnique(acfPvcNode, alarmLabel))
                return false;

            PvcAlarmNodeProperties props = new PvcAlarmNodeProperties();
            props.Name = alarmLabel;            

            IAcfTreeNodeFactory factory = acfPvcNode.GetFactory(VSCT.GuidPvcAlarmNode);
            if (factory == null)
                return false;

            // The properties object is handed to the factory together with the new child.
            AcfTreeNode child = factory.AddChildNode(null, props) as AcfTreeNode;
            if (child == null)
                return false;

            PvcAlarmNode alarmNode = child as PvcAlarmNode;
            if (alarmNode == null)
                return false;
            
            // Name must be set after the factory call: the PvcAlarmNode Name setter writes through
            // Selection.Tag and marks the project dirty.
            alarmNode.Name = alarmLabel;

            // The unique ID is the same label that IsNameUnique checks against.
            alarmNode.SetUniqueID(alarmLabel);
            ((PvcLibrary)acfPvcNode.Selection.CamProject).PvcAlarmNode = alarmNode;
            ((PvcLibrary)acfPvcNode.Selection.CamProject).IsDirty = true;

            // If the service is unavailable, the hierarchy update is skipped and the method still
            // returns true.
            IPVcPrjOrgService service = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (service != null)
            {
                service.UpdateNodeHierarchy(PVcNodeHierarchy.PVcAlarmNodeHierarchy, alarmNode.Hierarchy as IVsHierarchy, alarmNode.ItemId);
            }

            return true;
        }

        /// <summary>
        /// Determines whether the specified name is unique within the project.
        /// </summary>
        /// <param name="acfProjectNode">Project node.</param>
        /// <param name="name">Name to check.</param>
        /// <returns>
        /// 	<c>true</c> if this name is unique; otherwise, <c>false</c>.
        /// </returns>
        private bool IsNameUnique(IAcfTreeNode acfProjectNode, string name)
        {            
            //Let's see if it is already used in the names of the children of the project.
            foreach (IAcfTreeNode node in acfProjectNode.Nodes)
            {
                // Both checks are exact, case-sensitive string comparisons. For an alarm node,
                // Caption returns its Name.
                if (node.UniqueId == name || node.Caption == name)
                    return false;
            }

            return true;
        }

        public override Guid StyleDefault
        {
            get
            {
                return VSCT.GuidPvcAlarmNode;
            }
        }
    }
}
