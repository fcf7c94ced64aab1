/*
 * Finds and creates the one safety project of a solution. GetSafetyProject returns the first
 * project in the solution that implements ICcwSafetyProject. The catalog-id-only overload chooses
 * the highest CcwVersion listed for that catalog id and passes it to the version overload. The
 * version overload looks up the matching ISafetyData entry and passes it to the data overload. The
 * data overload refuses to add a second safety project, creates one through CreateCcwProject, and
 * then reads it back from the solution.
 */
using SELDALOR.AutomationInterface.Safety.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types;
using System;
using System.Linq;

namespace SELDALOR.AutomationInterface.Safety.Types
{
    /// <summary>
    /// Extension methods for <see cref="ICcwSolution"/> to get and create Safety Project
    /// </summary>
    public static class CcwSolutionSafetyExtension
    {
        /// <summary>
        /// Gets the Safety project
        /// </summary>
        public static ICcwSafetyProject GetSafetyProject(this ICcwSolution solution)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "Solution can not be null.");
            }

            // A null Projects collection yields null instead of throwing. If several safety
            // projects exist, the first one in enumeration order is returned.
            return solution.Projects != null
                ? solution.Projects.OfType<ICcwSafetyProject>().FirstOrDefault()
                : null;
        }

        /// <summary>
        /// Creates Safety project
        /// </summary>
        /// <param name="solution">solution</param>
        /// <param name="catalogId">catalogId of the version to be created</param>
        /// <param name="ccwVersion">CcwVersion to create the project with</param>
        /// <returns><see cref="ICcwSafetyProject"/></returns>
        public static ICcwSafetyProject CreateSafetyProject(this ICcwSolution solution, string catalogId, int ccwVersion)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "Solution can not be null.");
            }

            // An empty string is rejected here too, still as ArgumentNullException.
            if (string.IsNullOrEmpty(catalogId))
            {
                throw new ArgumentNullException("catalogId", "catalogId can not be empty.");
            }

            // The catalog id is matched ignoring case, so "abc" matches "ABC", and CcwVersion must
            // match exactly. If several entries pass both filters, the first one in catalog order
            // is used.
            var safetyData = solution.DeviceCatalogProvider
                .GetDeviceDetailsOfType<ISafetyData>()
                .Where(d => string.Equals(d.CatalogId, catalogId, StringComparison.OrdinalIgnoreCase))
                .ToList().Where(d => d.CcwVersion == ccwVersion)
                .FirstOrDefault();

            // Reached when no entry has both the catalog id and the requested version.
            if (safetyData == null)
            {
                throw new ArgumentException("No Safety Data Available for catalog: " + catalogId);
            }

           return solution.CreateSafetyProject(safetyData);
        }
        
        /// <summary>
        /// Creates Safety project
        /// </summary>
        /// <param name="solution">solution</param>
        /// <param name="catalogId">catalogId of the version to be created. Latest availaible project is created</param>
        /// <returns><see cref="ICcwSafetyProject"/></returns>
        public static ICcwSafetyProject CreateSafetyProject(this ICcwSolution solution, string catalogId)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "Solution can not be null.");
            }

            if (string.IsNullOrEmpty(catalogId))
            {
                throw new ArgumentNullException("catalogId", "catalogId can not be empty.");
            }

            // This query is lazy, so the catalog is enumerated again by Any and again by
            // FirstOrDefault. Sorting descending puts the newest version first: versions 3, 5, 4
            // become 5, 4, 3, and 5 is chosen.
            var ccwVersions = solution.DeviceCatalogProvider
                .GetDeviceDetailsOfType<ISafetyData>()
                .Where(d => string.Equals(d.CatalogId, catalogId, StringComparison.OrdinalIgnoreCase))
                .Select(pv => pv.CcwVersion)
                .OrderByDescending(x=>x);

            // Without this check, FirstOrDefault on an empty sequence would pass version 0 on.
            if (!ccwVersions.Any())
            {
                throw new ArgumentException("No Safety Data Available for catalog: " + catalogId);
            }

            // The version overload queries the catalog again to find the ISafetyData entry for the
            // chosen version.
            return solution.CreateSafetyProject(catalogId, ccwVersions.FirstOrDefault());
        }

        /// <summary>
        /// Creates Safety project
        /// </summary>
        /// <param name="solution">solution</param>
        /// <param name="safetyData"><see cref="ISafetyData" /> to be created</param>
        /// <returns><see cref="ICcwSafetyProject"/></returns>
        public static ICcwSafetyProject CreateSafetyProject(this ICcwSolution solution, ISafetyData safetyData)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "Solution can not be null.");
            }

            if (safetyData == null)
            {
                throw new ArgumentNullException("safetyData", "Safety Data can not be null.");
            }

            // This check must run before creation to keep at most one safety project per solution.
            if (solution.GetSafetyProject() != null)
            {
                throw new InvalidOperationException("Only one Safety project is allowed in solution.");
            }

            // Only a null result from CreateCcwProject counts as failure. Any other returned value
            // is discarded.
            if (solution.CreateCcwProject(safetyData) == null)
            {
                throw new ArgumentException("Failed to create Safety project for CatalogId : " + safetyData.CatalogId);
            }

            // The result is fetched from solution.Projects again rather than taken from the
            // creation call.
            return solution.GetSafetyProject();
        }
    }
}
