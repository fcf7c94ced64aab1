/*
 * Adds a fixed "Functions" grouping node under each resource. The type adds one element-less child
 * whose key matches the node's UniqueId. The node shows a localized caption and has no property
 * object. Function nodes from NodeTypeFunction attach beneath it.
 */
namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    using ZalveLia.Acf.Globalization;
    using ZalveLia.Acf.VsxBase.Hierarchy;
    
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.VsxBase.Extensions;


    using Conc = ZalveLia.Acf.ProjectType.Concrete;

    [Guid("5c893c7c-4151-435f-b2d7-5046243572aa")]
    public class NodeTypeFunctions : Conc.AcfTreeNodeType
    {
        public NodeTypeFunctions()
        {
        }

        /// <summary>
        /// One grouping node per parent. It carries no model element, and its key is the
        /// NodeFunctions type name, the same string NodeFunctions.UniqueId returns.
        /// </summary>
        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            factory.AddChildNode(null, typeof(NodeFunctions).Name);
        }

        public override void InitCommands()
        {
        }

        public override Guid ContextMenuGuid
        {
            get { return ZalveLia.Acf.Vsx.guidVsxCmdSet; }
        }
        /// <summary>
        /// Menu id within the package's own command set, not one of the shell's standard context
        /// menus.
        /// </summary>
        public override int ContextMenuId
        {
            get { return 0x1006; }
        }
        public override Guid StyleDefault
        {
            get { return Styles.FunctionsDefault; }
        }
        public override Guid[] Parents
        {
            get { return new Guid[] { NodeTypes.Resource }; }
        }
        public override int SortPriority
        {
            get { return NodeTypePriorities.Functions; }
        }
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new NodeFunctions();
        }
    }
    /// <summary>
    /// Folder-like node with no backing model object; GetPropertyObject returns null.
    /// </summary>
    public class NodeFunctions : AcfTreeNode
    {
        public override string Caption
        {
            get { return Globalization.Vsx.SolutionExplorerNodeCaptionFunctions; }
        }
        public override string UniqueId
        {
            get { return typeof(NodeFunctions).Name; }
        }

        public override object GetPropertyObject()
        {
            return null;
        }
    }
}
