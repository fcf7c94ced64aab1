using System.Runtime.InteropServices;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.TreeNodes;

namespace ZalveLia.ObviFen.Nodes
{
    /// <summary>
    /// Node type of one dependency under the dependencies folder of a controller (ObviFen) project
    /// tree, under the same GUID as the ACF dependency node type whose behaviour it keeps.
    /// </summary>
    [Guid(NodeTypes.DependencyString)]
    public class DependencyNodeType : NodeTypeDependency
    {
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new DependencyNode();
        }
    }

    /// <summary>
    /// One dependency (the node's element); it shows the element that the dependency points at.
    /// </summary>
    public class DependencyNode : AcfTreeNode
    {
        private IAcfDependency Dependency
        {
            get { return Selection.Element as IAcfDependency; }
        }

        public override string Caption
        {
            get
            {
                // The name of the element the dependency resolves to in this project, else its id.
                var library = Selection.CamProject as IAcfLibrary;
                var id = Dependency.SourceId;
                var target = id != null && library != null ? id.Bind(library) as IAcfSymbolicElement : null;
                return target != null ? target.Name : id != null ? id.Serialize() : string.Empty;
            }
        }

        public override string UniqueId
        {
            get { return Dependency.SourceId != null ? Dependency.SourceId.Serialize() : Caption; }
        }

        public override object GetPropertyObject()
        {
            return Dependency;
        }
    }
}
