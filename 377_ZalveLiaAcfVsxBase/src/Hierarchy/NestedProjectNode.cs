namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>The node of a project that is nested in another project (or solution folder).</summary>
    public abstract class NestedProjectNode : HierarchyNode
    {
        /// <summary>The nested project's own hierarchy.</summary>
        public IVsHierarchy NestedHierarchy { get; protected set; }

        /// <summary>Closes the nested project; <paramref name="remove"/> also takes its node out.</summary>
        public virtual void CloseNestedProjectNode(bool remove)
        {
            if (NestedHierarchy != null)
            {
                NestedHierarchy.Close();
                NestedHierarchy = null;
            }
            if (remove && ParentNode != null)
            {
                ParentNode.RemoveChild(this, true);
            }
        }
    }
}
