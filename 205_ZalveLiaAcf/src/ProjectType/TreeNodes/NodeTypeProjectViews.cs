/*
 * Adds a "Project views" folder node under the project node. The node is tied to a directory of
 * the same name inside the project folder, which PostInit creates when it is absent. The node has
 * a localized caption, the folder name as its id and relative URL, no property object, and cannot
 * be deleted.
 */
namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    using Ressources;

    using ZalveLia.Acf.Globalization;
    using ZalveLia.Acf.VsxBase.Hierarchy;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.VsxBase.Extensions;
    using Conc = ZalveLia.Acf.ProjectType.Concrete;

    [Guid("93fbca7d-02d2-4de5-adf6-00e870722bec")]
    public class NodeTypeProjectViews : Conc.AcfTreeNodeType
    {
        public override void InitCommands()
        {
        }

        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // One element-less child per project, keyed by Const.PROJECTVIEWS, which is also the
            // node's UniqueId and Url.
            factory.AddChildNode(null, Const.PROJECTVIEWS);
        }

        public override Guid ContextMenuGuid
        {
            get { return ZalveLia.Acf.Vsx.guidVsxCmdSet; }
        }
        public override int ContextMenuId
        {
            get { return 0x101B; }
        }
        public override Guid[] Parents
        {
            get { return new Guid[] { NodeTypes.Project }; }
        }
        public override Guid StyleDefault
        {
            get { return Styles.ProjectViews; }
        }
        public override int SortPriority
        {
            get { return NodeTypePriorities.ProjectViews; }
        }
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new NodeProjectViews();
        }
    }

    public class NodeProjectViews : AcfTreeNode
    {
        /// <summary>
        /// Binds the node to ProjectFolder/PROJECTVIEWS and creates the directory when Exists
        /// reports false. After this runs, the folder exists on disk for later file operations on
        /// the node. ProjectMgr must already be set.
        /// </summary>
        public override void PostInit()
        {
            string fullPath = System.IO.Path.Combine(ProjectMgr.ProjectFolder, Const.PROJECTVIEWS);
            HierarchyNode.FolderInfo = new System.IO.DirectoryInfo(fullPath);
            if (!HierarchyNode.FolderInfo.Exists)
            {
                HierarchyNode.FolderInfo.Create();
            }
        }

        public override string Caption
        {
            get { return Globalization.Vsx.SolutionExplorerNodeCaptionProjectViews; }
        }
        public override string UniqueId
        {
            get { return Const.PROJECTVIEWS; }
        }
        /// <summary>
        /// Relative to the project folder, the same relative path PostInit combines with
        /// ProjectFolder.
        /// </summary>
        public override string Url
        {
            get { return Const.PROJECTVIEWS; }
        }

        public override object GetPropertyObject()
        {
            return null;
        }

        /// <summary>
        /// The views folder cannot be deleted from the tree.
        /// </summary>
        public override bool CanDeleteItem()
        {
            return false;
        }
    }
}
