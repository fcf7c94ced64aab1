using System;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.AutomationInterface.Drive.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types;
using SELDALOR.AutomationInterface.Types.DeviceInfo;

namespace SELDALOR.AutomationInterface.Drive.Types
{
    /// <summary>
    /// Solution Extension methods to perform Drive specific tasks.
    /// </summary>
    public static class CcwSolutionDriveExtension
    {
        /// <summary>
        /// Returns Drive sprecific project from the solution, if any. Otherwise returns null.<br />
        /// More than one drive project in a solution is not a supported scenario for CCW.<br />
        /// It also represents the current selected Drive Project.
        /// </summary>
        /// <returns>Drive project if present in the solution or returns NULL.</returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="solution" /> is null.</exception>
        public static ICcwDriveProject GetDriveProject(this ICcwSolution solution)
        {
            if (solution == null)
                throw new ArgumentNullException("solution", @"Solution can not be null.");
            // A null project collection is treated as having no drive project rather than an
            // error.
            return solution.Projects == null ? null : solution.Projects.OfType<ICcwDriveProject>().FirstOrDefault();
        }

        /// <summary>
        /// Creates Drive Project in the Solution based on the catalog list. Only one drive project can be created in a solution.
        /// </summary>
        /// <param name="solution">Instance of the solution.</param>
        /// <param name="catalogList">List of catalog IDs.</param>
        /// <returns>The added drive project.</returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="solution" /> or <paramref name="catalogList" />  is null.</exception>
        /// <exception cref="System.InvalidOperationException">The Catalog Id list contains invalid ID(s).</exception>
        public static ICcwDriveProject CreateDriveProject(this ICcwSolution solution, IEnumerable<string> catalogList)
        {
            if (solution == null)
                throw new ArgumentNullException("solution", @"Solution can not be null.");
            if (catalogList == null)
                throw new ArgumentNullException("catalogList", @"Catalog details can not be null.");

            // Materialized once because the sequence is walked up to three times: validation,
            // error message and lookup.
            List<string> catalogsToAdd = catalogList.ToList();
            IEnumerable<IDriveData> fullDriveCatalog = solution.DeviceCatalogProvider.GetDeviceDetailsOfType<IDriveData>();

            // All ids are validated before any project is created, so one unknown id leaves the
            // solution unchanged. The error lists every unknown id, comma-separated, in input
            // order, repeats included.
            if (catalogsToAdd.Any(catalogId => !IsCatalogIdValid(fullDriveCatalog, catalogId)))
                throw new InvalidOperationException("Invalid Catalog Id(s): " + string.Join(",", catalogsToAdd.Where(catalogId => !IsCatalogIdValid(fullDriveCatalog, catalogId))));

            // Lookup cannot miss here because every id passed the check above; duplicate ids stay
            // duplicated, so each repeat creates another project entry.
            List<IDriveData> catalogToAdd = catalogsToAdd.Select(catalogId => fullDriveCatalog.FirstOrDefault(x => x.CatalogId == catalogId)).ToList();

            return CreateDriveProject(solution, catalogToAdd);
        }

        /// <summary>
        /// Creates Drive Project in the Solution based on the catalog list. Only one drive project can be created in a solution.
        /// </summary>
        /// <param name="solution">Instance of the solution.</param>
        /// <param name="catalogList">List of catalog details.</param>
        /// <returns>The added drive project.</returns>
        /// <exception cref="System.ArgumentNullException">The <paramref name="solution" /> or <paramref name="catalogList" />  is null.</exception>
        /// <exception cref="System.InvalidOperationException">The Catalog Id list contains invalid ID(s).</exception>
        public static ICcwDriveProject CreateDriveProject(this ICcwSolution solution, IEnumerable<IDriveData> catalogList)
        {
            if (solution == null)
                throw new ArgumentNullException("solution", @"Solution can not be null.");
            if (catalogList == null)
                throw new ArgumentNullException("catalogList", @"Catalog details can not be null.");

            foreach (IDriveData catalogData in catalogList)
            {
                // Each entry is handed to the solution separately; a failure partway leaves the
                // earlier entries already created.
                solution.CreateCcwProject(catalogData);
            }

            // Returns the first drive project in the solution, which may be one that existed
            // before this call. An empty list creates nothing and returns that existing project or
            // null.
            return solution.GetDriveProject();
        }

        /// <summary>
        /// Returns true when any catalog entry has exactly this id; a null id matches only an entry
        /// whose id is null.
        /// </summary>
        private static bool IsCatalogIdValid(IEnumerable<IDeviceData> udcCatalogList, string catalogIdtoValidate)
        {
            // Matching uses ordinal, case-sensitive string equality, so ids differing only in case
            // are rejected.
            return udcCatalogList.Any(x => x.CatalogId == catalogIdtoValidate);
        }
    }
}
