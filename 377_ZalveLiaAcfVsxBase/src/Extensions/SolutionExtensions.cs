namespace ZalveLia.Acf.VsxBase.Extensions
{
    using System;
    using System.Collections.Generic;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.VsxBase.Hierarchy;

    /// <summary>The projects of this project system that a solution has loaded.</summary>
    public static class SolutionExtensions
    {
        public static IEnumerable<ProjectManager> GetProjects(this IVsSolution solution)
        {
            Guid anyType = Guid.Empty;
            IEnumHierarchies hierarchies;
            ErrorHandler.ThrowOnFailure(solution.GetProjectEnum((uint)__VSENUMPROJFLAGS.EPF_LOADEDINSOLUTION, ref anyType, out hierarchies));
            IVsHierarchy[] hierarchy = new IVsHierarchy[1];
            uint fetched;
            while (hierarchies.Next(1, hierarchy, out fetched) == VSConstants.S_OK && fetched == 1)
            {
                ProjectManager project = hierarchy[0] as ProjectManager;
                if (project != null)
                {
                    yield return project;
                }
            }
        }
    }
}
