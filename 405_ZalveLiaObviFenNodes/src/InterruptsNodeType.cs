using System;
using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.Concrete;

namespace ZalveLia.ObviFen.Nodes
{
    /// <summary>
    /// Interrupts folder node type of a controller (ObviFen) project tree: one fixed folder under
    /// each resource, with the interrupts GUID, style and sort priority that the ACF tree defines.
    /// </summary>
    [Guid(NodeTypes.InterruptsString)]
    public class InterruptsNodeType : AcfTreeNodeType
    {
        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // The name must match InterruptsNode.UniqueId so the folder is found again on rebuild.
            factory.AddChildNode(null, typeof(InterruptsNode).Name);
        }

        public override void InitCommands()
        {
        }

        public override Guid ContextMenuGuid
        {
            get { return ZalveLia.Acf.Vsx.guidVsxCmdSet; }
        }

        // No menu of its own is defined for interrupts: the folder takes the programs folder's
        // menu, as its style takes the programs icon (TreeSingleton).
        public override int ContextMenuId
        {
            get { return 4099; }
        }

        public override Guid StyleDefault
        {
            get { return Styles.InterruptsDefault; }
        }

        public override Guid[] Parents
        {
            get { return new[] { NodeTypes.Resource }; }
        }

        public override int SortPriority
        {
            get { return NodeTypePriorities.Interrupts; }
        }

        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new InterruptsNode();
        }
    }

    /// <summary>
    /// The interrupts folder node; it has no property object.
    /// </summary>
    public class InterruptsNode : AcfTreeNode
    {
        public override string Caption
        {
            get { return ZalveLia.ObviFen.Globalization.Vsx.SolutionExplorerNodeCaptionInterrupts; }
        }

        public override string UniqueId
        {
            get { return typeof(InterruptsNode).Name; }
        }

        public override object GetPropertyObject()
        {
            return null;
        }
    }
}
