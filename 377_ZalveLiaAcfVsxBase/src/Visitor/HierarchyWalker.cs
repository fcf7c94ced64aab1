namespace ZalveLia.Acf.VsxBase.Visitor
{
    using System.Collections.Generic;
    using ZalveLia.Acf.VsxBase.Hierarchy;

    /// <summary>Visits the nodes of a hierarchy, depth first.</summary>
    internal static class HierarchyWalker
    {
        public static IEnumerable<HierarchyNode> Descendants(HierarchyNode root)
        {
            if (root == null)
            {
                yield break;
            }
            Stack<HierarchyNode> pending = new Stack<HierarchyNode>();
            pending.Push(root);
            while (pending.Count > 0)
            {
                HierarchyNode node = pending.Pop();
                yield return node;
                for (int i = node.Children.Count - 1; i >= 0; i--)
                {
                    pending.Push(node.Children[i]);
                }
            }
        }
    }
}
