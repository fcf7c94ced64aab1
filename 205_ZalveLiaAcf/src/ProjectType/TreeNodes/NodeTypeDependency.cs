/*
 * Declares the node type for single dependencies under the Dependencies folder and builds one
 * child for each dependency the parent's project exposes.
 */
namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.ProjectType.Concrete;
    using System;
    using System.Runtime.InteropServices;

    [Guid("68472950-239c-4c0b-81d2-eb5d8ff30976")]
    public abstract class NodeTypeDependency : AcfTreeNodeType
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
                return 0x101f;
            }
        }

        public override Guid[] Parents
        {
            get
            {
                return new Guid[] { NodeTypes.Dependencies };
            }
        }

        public override Guid StyleDefault
        {
            get
            {
                return Styles.Depencency;
            }
        }

        protected override void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // A project that does not implement IAcfDependencyCollectionProvider becomes null
            // through the as cast, so the folder simply gets no children.
            IAcfDependencyCollectionProvider project = parentNode.Selection.CamProject as IAcfDependencyCollectionProvider;
            if (project != null)
            {
                foreach (IAcfDependency dependency in project.Dependencies)
                {
                    // The dependency itself is the data object; no name is given.
                    factory.AddChildNode(dependency, null);
                }
            }
        }
    }
}
