/*
 * Builds the safety device catalog from the CCW major version read from the local machine
 * registry, with one entry per version from 6 up to that version. Once the registry key is found,
 * the version is kept in a static field, so later calls in the process reuse it and do not see
 * registry changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Win32;
using SELDALOR.AutomationInterface.Safety.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.Interfaces;

namespace SELDALOR.AutomationInterface.Safety.Catalog
{
    [Export(typeof(IDeviceCatalogProvider))]
    public class GsrCatalogProvider : IDeviceCatalogProvider
    {
        private const int StartVersion = 6;
        private const string CcwRegKey = @"SOFTWARE\Wow6432Node\Fenlevio Automation\CCW";
        private const string StrVersion = @"Version";
        /// <summary>
        /// Stays null while the registry key is missing, so the lookup is repeated on each call
        /// until it succeeds.
        /// </summary>
        private static int? _ccwVersion;

        public IEnumerable<T> GetDeviceDetailsOfType<T>() where T : IDeviceData
        {
            var items = new List<IDeviceData>();
            var tempVersion = GetCcwVersion();
            // A missing key gives 0, so the catalog is empty; a version of exactly 6 also gives an
            // empty catalog.
            if (tempVersion <= StartVersion)
                return items.OfType<T>();

            // For example, version 8 gives three entries, for 6, 7 and 8, all with the same
            // catalog id.
            for (var i = StartVersion; i <= tempVersion; i++)
            {
                items.Add(new SafetyData("440C-CR30-22BBB") { CcwVersion = i });
            }
            return items.OfType<T>();
        }

        internal IEnumerable<ISafetyData> GetSafetyCatalogDetails()
        {
            return GetDeviceDetailsOfType<ISafetyData>();
        }

        private static int GetCcwVersion()
        {
            if (_ccwVersion != null)
                return _ccwVersion.Value;

            var ccwKey = Registry.LocalMachine.OpenSubKey(CcwRegKey);
            if (ccwKey == null)
                return 0;

            // Keeps only the part before the first dot, so "9.2.1" becomes 9.
            var ccwVersion = ccwKey.GetValue(StrVersion).ToString().Split('.')[0];
            _ccwVersion = Convert.ToInt16(ccwVersion);
            return _ccwVersion.Value;
        }
    }
}
