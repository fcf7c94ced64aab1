namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    /// <summary>An object (a property page object, a browse object) that belongs to a project.</summary>
    public interface IRefProjectManager
    {
        ProjectManager ProjectMgr { get; }
    }
}
