namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;

    /// <summary>
    /// A node of a project that takes part in its build and its property pages: it names the
    /// property pages of the project and may set MSBuild properties before a build.
    /// </summary>
    public abstract class ProjectNode : HierarchyNode
    {
        /// <summary>Sets the MSBuild properties that a build or clean of this node needs; none by default.</summary>
        protected virtual void SetMSBuildProperty(string target)
        {
        }

        /// <summary>The name shown for the project's configuration; the configuration's own by default.</summary>
        protected virtual string GetProjectConfigurationAlternateDisplayName()
        {
            return null;
        }

        protected virtual Guid[] GetConfigurationIndependentPropertyPages()
        {
            return new Guid[0];
        }

        protected virtual Guid[] GetConfigurationDependentPropertyPages()
        {
            return new Guid[0];
        }

        /// <summary>The property pages of the node (for ISpecifyPropertyPages): independent ones first.</summary>
        public Guid[] GetPropertyPages()
        {
            Guid[] independent = GetConfigurationIndependentPropertyPages() ?? new Guid[0];
            Guid[] dependent = GetConfigurationDependentPropertyPages() ?? new Guid[0];
            Guid[] pages = new Guid[independent.Length + dependent.Length];
            independent.CopyTo(pages, 0);
            dependent.CopyTo(pages, independent.Length);
            return pages;
        }
    }
}
