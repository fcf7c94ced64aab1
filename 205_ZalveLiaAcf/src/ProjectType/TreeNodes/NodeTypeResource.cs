/*
 * Declares resource nodes under a configuration node. The build step casts the configuration in
 * the parent's selection to a resource collection provider and adds one child per resource, and
 * CreateAcfTreeNode makes each child a NodeResource. NodeResource reads its resource from its own
 * selection, uses the resource name as both caption and unique id, and exposes the resource itself
 * to the property grid.
 */
namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.ProjectType;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.ProjectType.Concrete;
    using Microsoft.VisualStudio.Shell;
    using System;
    using System.ComponentModel.Design;
    using System.Runtime.InteropServices;

    [Guid("0a95b4ae-76a3-4e57-a0c7-3f86bc767509")]
    public class NodeTypeResource : AcfTreeNodeType
    {
        /// <summary>
        /// Command ids in the package command set from SetupInfo; the four share one Guid and
        /// differ only in their numeric id.
        /// </summary>
        private CommandID addProgramCommandId = new CommandID(SetupInfo.guidAcfVsxCmdSet, 0x5001);
        private CommandID addFunctionCommandId = new CommandID(SetupInfo.guidAcfVsxCmdSet, 0x5002);
        private CommandID addFunctionBlockCommandId = new CommandID(SetupInfo.guidAcfVsxCmdSet, 0x5003);
        private CommandID addResourceCommandId = new CommandID(SetupInfo.guidAcfVsxCmdSet, 0x5004);

        public override void InitCommands()
        {
        }

        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // A direct cast: a configuration that lacks IAcfResourceCollectionProvider throws
            // InvalidCastException here rather than giving an empty list.
            IAcfResourceCollectionProvider configuration = (IAcfResourceCollectionProvider) parentNode.Selection.Configuration;
            foreach (IAcfResource resource in configuration.Resources)
            {
                factory.AddChildNode(resource, null);
            }
        }

        public override Guid ContextMenuGuid
        {
            get
            {
                return VsMenus.guidSHLMainMenu;
            }
        }

        public override int ContextMenuId
        {
            get
            {
                return 0x430;
            }
        }

        public override Guid StyleDefault
        {
            get
            {
                return Styles.ResourceDefault;
            }
        }

        public override Guid[] Parents
        {
            get
            {
                return new Guid[] { NodeTypes.Configuration };
            }
        }

        public override int SortPriority
        {
            get
            {
                return NodeTypePriorities.Resource;
            }
        }

        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new NodeResource();
        }
    }

    public class NodeResource : AcfTreeNode
    {
        /// <summary>
        /// Read fresh on each access from the node's selection.
        /// </summary>
        private IAcfResource Resource
        {
            get
            {
                return base.Selection.Resource;
            }
        }

        public override string Caption
        {
            get
            {
                return this.Resource.Name;
            }
        }

        public override object GetPropertyObject()
        {
            return this.Resource;
        }

        public override string UniqueId
        {
            get
            {
                // Caption and id are the same name, so two resources with one name get the same
                // id.
                return this.Resource.Name;
            }
        }
    }
}
