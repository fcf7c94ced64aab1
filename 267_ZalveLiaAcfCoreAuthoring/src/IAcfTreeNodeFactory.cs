/*
 * A factory, bound to a parent node and node type, adds child nodes for elements with an untyped
 * tag.
 */
using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Authoring
{
    public delegate void TreeNodeTypeBuildEventHandler(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory);

    public interface IAcfTreeNodeFactory
    {
        IAcfTreeNode ParentNode { get; }

        IAcfTreeNodeType NodeType { get; }

        IAcfTreeNode AddChildNode(IAcfElement component, object tag);
    }
}
