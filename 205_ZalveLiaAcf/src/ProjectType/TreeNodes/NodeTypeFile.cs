/*
 * Node type for files. It lists no parent node types and overrides no OnParentBuild, so this type
 * adds no children by itself. It creates NodeFile nodes with a Vsx context menu.
 */
using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    [Guid("9300b065-5ec7-4d3d-808e-45b6a88755d0")]
    public class NodeTypeFile : AcfTreeNodeType
    {
        public override void InitCommands()
        {

        }

        public override Guid ContextMenuGuid
        {
            get { return Vsx.guidVsxCmdSet; }
        }

        public override int ContextMenuId
        {
            get { return 4122; }
        }

        /// <summary>
        /// An empty array, unlike the null the project type returns.
        /// </summary>
        public override Guid[] Parents
        {
            get { return new Guid[] { }; }
        }

        public override Guid StyleDefault
        {
            // Keeps the base style, because file icons are picked per extension in
            // NodeFile.ImageIndex.
            get { return base.StyleDefault; }
        }

        public override int SortPriority
        {
            get { return NodeTypePriorities.File; }
        }

        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new NodeFile();
        }
    }
}
