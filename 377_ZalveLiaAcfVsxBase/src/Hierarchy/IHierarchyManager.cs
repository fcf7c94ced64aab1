namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    /// <summary>A hierarchy of ours, seen from outside (a COM pointer): its nodes by item id.</summary>
    public interface IHierarchyManager
    {
        HierarchyNode this[uint itemId] { get; }
    }
}
