using System.Runtime.InteropServices;
using ZalveLia.Acf.ProjectType.TreeNodes;

namespace ZalveLia.ObviFen.Nodes
{
    /// <summary>
    /// Root node type of a controller (ObviFen) project tree, registered for its CAM project type
    /// (see 355's package). It keeps the ACF project node's look and behaviour; callers tell an
    /// ObviFen project node from other project nodes by this type.
    /// </summary>
    [Guid("86389958-dd40-40fe-9aef-7af661668b92")]
    public class ProjectNodeType : NodeTypeProject
    {
    }
}
