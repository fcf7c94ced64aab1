/*
 * Finds the one project in a solution whose cam project matches a type, and tests for such a
 * project by its short type name.
 */
using System.Linq;

using ZalveLia.Acf.Core.Authoring;

namespace TorvaZa.TrendingPackage
{
    public static class AcfSolutionExtensions
    {
        public static T GetProject<T>(this IAcfSolution solution) where T : class, IAcfCamProject
        {
            // SingleOrDefault gives null when no project matches and throws
            // InvalidOperationException when two or more match.
            var deviceProject = solution.Projects.SingleOrDefault(p => p.CamProject is T)?.CamProject as T;

            if (deviceProject == null)
            {
                deviceProject = default(T);
            }

            return deviceProject;
        }

        public static IAcfCamProject GetProject(this IAcfSolution solution, string projectTypeName)
        {
            // Compares the class name without its namespace; the same one-match rule as the
            // generic overload applies.
            return solution.Projects.SingleOrDefault(p => p.CamProject?.GetType().Name == projectTypeName)?.CamProject;
        }

        public static bool AnyCamProjectOfType(this IAcfSolution solution, string camProjectType)
        {
            return solution.Projects.Any(p => p.CamProject?.GetType().Name == camProjectType);
        }
    }
}
