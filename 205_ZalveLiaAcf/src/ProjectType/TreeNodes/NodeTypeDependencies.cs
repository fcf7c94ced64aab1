/*
 * Declares the Dependencies folder node that sits under the project node, with closed and open
 * styles, a context menu in the command set from Vsx, and the References sort priority. Its build
 * step adds one child keyed by the NodeDependencies class name. NodeDependencies gives that child
 * its localized caption.
 */
namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.ProjectType;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.ProjectType.Concrete;
    using System;
    using System.Runtime.InteropServices;

    [Guid("c09613ed-bde4-4cef-8f9e-9838c00bccc6")]
    public abstract class NodeTypeDependencies : AcfTreeNodeType
    {
        public override void InitCommands()
        {
        }

        public override Guid ContextMenuGuid
        {
            get
            {
                return Vsx.guidVsxCmdSet;
            }
        }

        public override int ContextMenuId
        {
            get
            {
                return 0x101e;
            }
        }

        public override Guid[] Parents
        {
            get
            {
                return new Guid[] { NodeTypes.Project };
            }
        }

        public override Guid StyleDefault
        {
            get
            {
                return Styles.DependenciesClose;
            }
        }

        public override Guid StyleExpanded
        {
            get
            {
                return Styles.DependenciesOpen;
            }
        }

        public override int SortPriority
        {
            get
            {
                return NodeTypePriorities.References;
            }
        }

        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // The key comes from the class name, so renaming NodeDependencies changes the name
            // passed to the factory.
            factory.AddChildNode(null, typeof(NodeDependencies).Name);
        }
    }

    public abstract class NodeDependencies : AcfTreeNode
    {
        public override string Caption
        {
            get
            {
                return ZalveLia.Acf.Globalization.Vsx.SolutionExplorerNodeCaptionDependencies;
            }
        }

        public override string UniqueId
        {
            get
            {
                // The id is the same localized text as the caption, so it changes with the UI
                // language.
                return ZalveLia.Acf.Globalization.Vsx.SolutionExplorerNodeCaptionDependencies;
            }
        }
    }
}
