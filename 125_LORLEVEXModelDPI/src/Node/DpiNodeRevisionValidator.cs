using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Node
{
    /// <summary>
    /// Provides methods related to checking to see if an updated Drive Id is valid and should be applied.
    /// </summary>
    public static class DpiNodeRevisionValidator
    {
        /// <summary>
        /// Determines if the custom database is valid and should be selected in the configuration.
        /// Completely custom version databases are always valid.
        /// Custom version databases that also update normal revisions are only allowed in certain duplicate databases.
        /// </summary>
        /// <param name="ids">The possible custom version databases</param>
        /// <param name="customDatabasesToFilter">full normal revision, full custom revision pairs</param>
        /// <returns>True if every identified custom database is one of the filtered major revisions. Otherwise false.</returns>
        public static Boolean ShouldSelectCustomDatabase(IEnumerable<DpiId> ids, IList<Int32> customDatabasesToFilter)
        {
            // Only ids whose custom version is Version0 are counted, keyed by normal major
            // revision; duplicate majors collapse into one entry.
            var customVersionsToConsider = new HashSet<Int32>(ids.Where(x => x.CustomVersion == Math2.Version0).Select(x => x.NormalVersion.Major));
            // Majors listed in the filter are accepted, so only majors outside it can block
            // selection.
            customVersionsToConsider.RemoveWhere(x => customDatabasesToFilter.Contains(x));
            // An empty ids sequence also returns true.
            return customVersionsToConsider.Count == 0;
        }

        /// <summary>
        /// Determines if the test value is allowed to replace the source value.
        /// </summary>
        public static Boolean IsTestValueBetterThanSource(Boolean allowCustomDatabase, DpiId sourceValue, DpiId testValue, IList<Int32> customDatabasesToFilter)
        {
            // With custom databases allowed, any strictly higher combination wins; otherwise only
            // custom version Version0 candidates outside the filtered majors are accepted.
            if (allowCustomDatabase)
            {
                return IsHigherVersion(sourceValue, testValue);
            }
            else
            {
                return IsCustomVersionAndIsHigherVersion(sourceValue, testValue, customDatabasesToFilter);
            }
        }

        /// <summary>
        /// Return true if the test value's custom version is Version0, its normal version is not lower than the source's
        /// and its major version number is not one of the filtered custom revisions.
        /// </summary>
        private static Boolean IsCustomVersionAndIsHigherVersion(DpiId sourceValue, DpiId testValue, IList<Int32> customDatabasesToFilter)
        {
            // Uses >= on the normal version, so a candidate equal to the source still passes.
            return testValue.CustomVersion == Math2.Version0 &&
                   testValue.NormalVersion >= sourceValue.NormalVersion &&
                   !customDatabasesToFilter.Contains(testValue.NormalVersion.Major);
        }

        /// <summary>
        /// If the testValue is a higher version than the source value then allow testValue to replace sourceValue.
        /// </summary>
        private static Boolean IsHigherVersion(DpiId sourceValue, DpiId testValue)
        {
            // One part must rise while the other does not fall. Example: source 2.1/1 and test
            // 2.3/1 passes; test 2.3/0 fails because the custom version dropped; an identical test
            // fails both branches.
            return testValue.NormalVersion > sourceValue.NormalVersion && testValue.CustomVersion >= sourceValue.CustomVersion ||
                   testValue.NormalVersion >= sourceValue.NormalVersion && testValue.CustomVersion > sourceValue.CustomVersion;
        }

        /// <summary>
        /// Gets the known major revisions
        /// </summary>
        public static IList<Int32> GetCustomMajorRevisionsById(DpiId id)
        {
            // The cast assumes the catalog entry is DeviceInfoCatalogData; any other data type
            // throws here.
            return ((DeviceInfo.DeviceInfoCatalogData)ObjectCatalog.Default.GetCatalogData(id, typeof(DeviceInfo.IDpiDeviceInfoClass).GUID).Data).CustomMajorRevisions;
        }
    }
}
