namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;

    /// <summary>A project that another project depends on (saved and built with it).</summary>
    public class ProjectDependency
    {
        public ProjectDependency(ProjectManager manager, string fileName, Guid projectFactory)
        {
            Manager = manager;
            FileName = fileName;
            ProjectFactory = projectFactory;
        }

        public ProjectManager Manager { get; private set; }

        public string FileName { get; private set; }

        public Guid ProjectFactory { get; private set; }
    }
}
