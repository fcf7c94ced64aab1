namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using ZalveLia.Acf.Core.Authoring;

    public abstract partial class HierarchyNode
    {
        /// <summary>The ACF selection (solution, project, element ...) of this node; none by default.</summary>
        public virtual IAcfSelection GetSelectedNode()
        {
            return null;
        }
    }
}
