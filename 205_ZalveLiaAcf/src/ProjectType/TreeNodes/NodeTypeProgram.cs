/*
 * Declares the tree node type for IEC 61131 program POUs under the Programs folder. NodeProgram
 * shows the selected program by name and gives it to the property grid.
 */
namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    using System;
    using System.Runtime.InteropServices;

    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;

    using Conc = ZalveLia.Acf.ProjectType.Concrete;

    [Guid("6727e6bb-fdf9-4cc6-aee7-39a869ed4d38")]
    public class NodeTypeProgram : Conc.AcfTreeNodeType
    {
        public NodeTypeProgram()
        {
        }

        public override void InitCommands()
        {
        }

        public override Guid ContextMenuGuid
        {
            get { return Microsoft.VisualStudio.Shell.VsMenus.guidSHLMainMenu; }
        }
        public override int ContextMenuId
        {
            get { return Microsoft.VisualStudio.Shell.VsMenus.IDM_VS_CTXT_ITEMNODE; }
        }
        public override Guid StyleDefault
        {
            get { return Styles.ProgramDefault; }
        }
        public override Guid[] Parents
        {
            get { return new Guid[] { NodeTypes.Programs }; }
        }
        public override int SortPriority
        {
            get { return NodeTypePriorities.Program; }
        }
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new NodeProgram();
        }
    }

    /// <summary>
    /// Tree node for one program. The Pou cast yields null for any other POU kind, and then Caption
    /// and UniqueId throw.
    /// </summary>
    public class NodeProgram : AcfTreeNode
    {
        private IAcfProgram Pou
        {
            get { return Selection.Pou as IAcfProgram; }
        }

        public override string Caption
        {
            get { return Pou.Name; }
        }
        /// <summary>
        /// Same value as Caption, so two programs with the same name share an id.
        /// </summary>
        public override string UniqueId
        {
            get { return Pou.Name; }
        }

        public override object GetPropertyObject()
        {
            return Pou;
        }
    }
}
