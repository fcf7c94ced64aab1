using System.Runtime.InteropServices;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.TreeNodes;

namespace ZalveLia.ObviFen.Nodes
{
    /// <summary>
    /// Variable group node type of a controller (ObviFen) project tree. It keeps the ACF node type's look and behaviour under the same GUID, so the
    /// tree service binds it to that base node for ObviFen projects (see 355's package).
    /// </summary>
    [Guid(NodeTypes.VariableGroupString)]
    public class VariableGroupNodeType : NodeTypeVariableGroup
    {
    }
}
