using System.Runtime.InteropServices;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.TreeNodes;

namespace ZalveLia.ObviFen.Nodes
{
    /// <summary>
    /// Dependencies folder node type of a controller (ObviFen) project tree, under the same GUID as
    /// the ACF dependencies node type whose behaviour it keeps.
    /// </summary>
    [Guid(NodeTypes.DependenciesString)]
    public class DependenciesNodeType : NodeTypeDependencies
    {
        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new DependenciesNode();
        }
    }

    /// <summary>
    /// The dependencies folder node; like the other folder nodes it has no property object.
    /// </summary>
    public class DependenciesNode : NodeDependencies
    {
        public override object GetPropertyObject()
        {
            return null;
        }
    }
}
