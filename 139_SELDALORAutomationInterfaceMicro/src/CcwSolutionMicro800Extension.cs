/*
 * Finds and creates the single Micro800 controller project in a solution, through extension
 * methods on ICcwSolution. The catalog-id overloads form a chain. The one without a version picks
 * the highest matching CcwVersion from the solution's device catalog. The versioned one resolves
 * that catalog entry, and the catalog-data overload creates the project. Every creation path ends
 * in GetMicro800ControllerProject, both to refuse a second Micro800 project and to return the one
 * now in the solution.
 */
using SELDALOR.AutomationInterface.Micro800.Types;
using SELDALOR.AutomationInterface.Types;
using System;
using System.Linq;

namespace SELDALOR.AutomationInterface.Micro800.Types
{
    public static class CcwSolutionMicro800Extension
    {
        /// <summary>
        /// Returns the first project in the solution that implements ICcwMicro800Project, or null
        /// when Projects is null or holds none.
        /// </summary>
        public static ICcwMicro800Project GetMicro800ControllerProject(this ICcwSolution solution)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "Solution can not be null.");
            }

            if (solution.Projects != null)
            {
                return solution.Projects.OfType<ICcwMicro800Project>().FirstOrDefault();
            }

            return null;
        }

        public static ICcwMicro800Project CreateControllerProject(this ICcwSolution solution, string catalogId)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "Solution can not be null.");
            }

            if (string.IsNullOrEmpty(catalogId))
            {
                throw new ArgumentNullException("catalogId", "catalogId can not be empty.");
            }

            // Catalog ids match ignoring case, and versions are sorted highest first. For entries
            // at versions 10, 12 and 11, the chosen project version is 12.
            var versions = solution.DeviceCatalogProvider.GetDeviceDetailsOfType<DeviceInfo.IMicro800Data>()
               .Where(d => String.Equals(d.CatalogId, catalogId, StringComparison.OrdinalIgnoreCase))
               .Select(pv => pv.CcwVersion).OrderByDescending(x => x);
            if (!versions.Any())
            {
                throw new ArgumentException("No Micro800 Data Available for catalog: " + catalogId);
            }
            int projectVersion = versions.FirstOrDefault();
            return CreateControllerProject(solution, catalogId, projectVersion);
        }

        public static ICcwMicro800Project CreateControllerProject(this ICcwSolution solution, string catalogId, int projectVersion)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "Solution can not be null.");
            }

            if (string.IsNullOrEmpty(catalogId))
            {
                throw new ArgumentNullException("catalogId", "catalogId can not be empty.");
            }

            // Picks the first catalog entry whose id matches ignoring case and whose CcwVersion
            // equals projectVersion exactly; no other version is tried as a fallback.
            DeviceInfo.IMicro800Data catalogData = solution.DeviceCatalogProvider.GetDeviceDetailsOfType<DeviceInfo.IMicro800Data>().Where(d => string.Equals(d.CatalogId, catalogId, StringComparison.OrdinalIgnoreCase)).ToList().FirstOrDefault(d => d.CcwVersion == projectVersion);
            if (catalogData == null)
            {
                throw new ArgumentException("No Micro800 Data Available for catalog: " + catalogId);
            }
            return CreateControllerProject(solution, catalogData);
        }

        public static ICcwMicro800Project CreateControllerProject(this ICcwSolution solution, DeviceInfo.IMicro800Data catalogData)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "Solution can not be null.");
            }

            if (catalogData == null)
            {
                throw new ArgumentNullException("catalogData", "Micro800 device Data can not be null.");
            }

            // Allows at most one Micro800 project per solution, and this check runs before
            // anything is created.
            if (GetMicro800ControllerProject(solution) != null)
            {
                throw new InvalidOperationException("Only one Micro800 controller project is allowed in solution.");
            }

            var newProject = solution.CreateCcwProject(catalogData);
            if (newProject == null)
            {
                throw new ArgumentException("Failed to create controller project for CatalogId : " + catalogData.CatalogId);
            }

            // The result is looked up again from the solution's project list rather than taken
            // from newProject, which is only tested for null.
            return GetMicro800ControllerProject(solution);
        }
    }
}
