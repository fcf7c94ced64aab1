namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    /// <summary>A project that may hold other projects as nested nodes.</summary>
    public abstract class ProjectContainerManager : ProjectManager
    {
        /// <summary>Whether projects may be nested in this one; a derived project decides.</summary>
        protected virtual bool CanHaveNestedProject
        {
            get { return true; }
        }
    }
}
