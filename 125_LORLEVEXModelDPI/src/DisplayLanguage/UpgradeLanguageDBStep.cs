/*
 * Upgrades the stored language definition records of a node's modules after the drive language is
 * set. GetInitRatio finds the connection language adapter for a module data item, takes its
 * existing record from a store or an empty one from the adapter, and returns the adapter's load
 * ratio with an init token holding adapter and record. Initialize later unpacks that token, runs
 * the adapter's upgrade and writes the record to the store only when it changed. RecreateLanguage
 * applies both steps to the real and virtual module on every port, splits the task token by the
 * collected ratios, and saves each store that received work. The singleton Instance serves the
 * IInitializeModuleData path, which takes its store from the display-language class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Utilities;
using static LORLEVEX.Model.StdDrive.StdDriveAdapters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceLanguage;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Model.DPI.Node;

namespace LORLEVEX.Model.DPI.DisplayLanguage
{
    public class UpgradeLanguageDBStep : IInitializeModuleData
    {
        private static readonly UpgradeLanguageDBStep s_Instance = new UpgradeLanguageDBStep();
        public static UpgradeLanguageDBStep Instance { get { return s_Instance; } }
        private UpgradeLanguageDBStep() { }

        public uint? GetInitRatio(IModuleData moduleData, out object initToken)
        {
            // A null ratio tells the caller there is nothing to initialize, and the token is then
            // null.
            if (moduleData.IsNull() || moduleData.Owner.IsNull())
            {
                initToken = null;
                return null;
            }
            IDpiDisplayLanguageClass dpiDisplayLangClass;
            if (!moduleData.Owner.Data.TryGetValue_NoInitialize(out dpiDisplayLangClass))
            {
                initToken = null;
                return null;
            }
            IManageModuleStore store = ((IStdDriveDisplayLanguageClass)dpiDisplayLangClass).InitDriveLangDbManager;
            return GetInitRatio(moduleData, store, out initToken);
        }

        private static uint? GetInitRatio(IModuleData moduleData, IManageModuleStore store, out object initToken)
        {
            // Adapters are looked up by the data GUID together with the primary connection type.
            DataToConnectionId connId = new DataToConnectionId(moduleData.DataGuid, moduleData.Connection.PrimaryConnectionType);
            IConnectionDefinitionAdapter adapter;
            // When no adapter is found, TryGetValue leaves adapter at its default null, which the
            // next check turns into a null ratio.
            ConnectionLangAdapters.TryGetValue(connId, out adapter);
            if (adapter.IsNull())
            {
                initToken = null;
                return null;
            }

            RecordInfo existingRecord;
            store.TryGetModuleData(moduleData, out existingRecord);

            // A missing stored record is replaced by the adapter's empty record, so a ratio can
            // still be computed for building it from scratch.
            if (existingRecord.IsNull())
            {
                existingRecord = adapter.CreateEmptyData();
            }
            var recordLength = adapter.GetLoadRatio(moduleData, existingRecord);
            if (!recordLength.HasValue)
            {
                initToken = null;
                return null;
            }
            // Initialize casts the token to exactly this Tuple type, so both methods must agree on
            // its shape and order.
            initToken = Tuple.Create(adapter, existingRecord);
            return recordLength.Value;
        }

        public void Initialize(IModuleData toInitialize, TaskToken token, object initToken)
        {
            // This chain of casts throws InvalidCastException if the module data or its language
            // classes do not implement these interfaces.
            var store = ((IStdDriveDisplayLanguageClass)(IDpiDisplayLanguageClass)((IStdDriveModuleData)(IDpiModuleData)toInitialize).DeviceDisplayLanguage).InitDriveLangDbManager;
            Initialize(toInitialize, store, token, initToken);
        }

        /// <param name="moduleData">To write upgrades for</param>
        /// <param name="store">To write to</param>
        /// <param name="token">cancellation and progress</param>
        private static void Initialize(IModuleData moduleData, IManageModuleStore store, TaskToken token, object initToken)
        {
            var token1 = (Tuple<IConnectionDefinitionAdapter, RecordInfo>)initToken;
            // The upgrade runs on the result of CloneUnfrozen rather than on the record held in
            // the token.
            var existingRecord = (RecordInfo)token1.Item2.CloneUnfrozen();

            bool changed;
            token1.Item1.UpgradeDefinitionData(token, moduleData, existingRecord, moduleData.Connection, out changed);
            // The store is written only when the adapter reports a change.
            if (changed)
            {
                store.SetData(moduleData, existingRecord);
            }
        }

        public static void RecreateLanguage(TaskToken token, IDpiNode node, StdDriveLanguage language, bool forceRecreate)
        {
            // Change the language on the drive
            IDpiDeviceLanguageClass deviceLangClass = node.PrimaryModule.DeviceLanguage;
            var displayLangClass = (IDpiDisplayLanguageClass)deviceLangClass.DeviceDisplayLanguage;

            // Need to not re-select the language if that was already the settings (leave TimeStamp alone)
            var oldDriveLanguage = deviceLangClass.Language.Data;
            // A MinValue timestamp means the stored value carries no recorded time, so the
            // language is written even when the value already matches.
            if (oldDriveLanguage.UtcTimeStamp == DateTime.MinValue || oldDriveLanguage.Value != language)
            {
                deviceLangClass.Language.SynchronousWrite(language);
            }

            // The set ensures each store that received work is saved once. Each tuple holds the
            // ratio, the module data, its store and the init token.
            HashSet<IManageModuleStore> storeSet = new HashSet<IManageModuleStore>();
            var upgradeParts = new List<Tuple<uint, IModuleData, IManageModuleStore, object>>();
            foreach (var port in node.Ports.Values)
            {
                AddPortItems(port.Real, language, token, storeSet, upgradeParts, forceRecreate);
                AddPortItems(port.Virtual, language, token, storeSet, upgradeParts, forceRecreate);
            }

            // Split receives the ratios in list order, so upgradeSplit[i] is the share for
            // upgradeParts[i]. For example, ratios 300 and 100 are passed as [300, 100].
            var upgradeSplit = token.Split(upgradeParts.Select((Tuple<uint, IModuleData, IManageModuleStore, object> a) => a.Item1));
            for (int i = 0; i < upgradeParts.Count; i++)
            {
                var upgradePart = upgradeParts[i];
                TaskToken partToken = upgradeSplit[i];
                Initialize(upgradePart.Item2, upgradePart.Item3, partToken, upgradePart.Item4);
                // Each part reports full progress once its upgrade finishes.
                partToken.Progress.Report(1.0);
            }
            // Saving waits until every upgrade has run, and only stores with at least one part are
            // saved.
            foreach (var store in storeSet)
            {
                store.Save();
            }
        }

        private static void AddPortItems(IDpiModule module, StdDriveLanguage desiredLanguage, TaskToken cancellationToken, HashSet<IManageModuleStore> storeSet, List<Tuple<uint, IModuleData, IManageModuleStore, object>> upgradeParts, bool forceRecreate)
        {
            if (module.IsNull())
            {
                return;
            }
            IDpiDeviceLanguageClass deviceLangClass = module.DeviceLanguage;
            var displayLangClass = (IDpiDisplayLanguageClass)deviceLangClass.DeviceDisplayLanguage;

            var languageRead = deviceLangClass.Language.SynchronousRead();
            // A module is skipped unless its language read succeeds and matches the desired
            // language, and its supported-language read succeeds and includes it.
            if (!languageRead.Result.IsSuccess() || languageRead.Data.Value != desiredLanguage)
            {
                return;
            }
            var supportedRead = deviceLangClass.SupportedLanguages.SynchronousRead();
            if (!supportedRead.Result.IsSuccess() || !supportedRead.Data.Value.Contains(desiredLanguage))
            {
                return;
            }

            object initToken;

            IManageModuleStore store;
            // When forceRecreate is set, LanguageStoreCleanManager is used instead of
            // LanguageStoreManager. Either way, each module gets its own new store instance.
            if (forceRecreate)
            {
                store = new LanguageStoreCleanManager((IStdDriveDisplayLanguageClass)displayLangClass);
            }
            else
            {
                store = new LanguageStoreManager((IStdDriveDisplayLanguageClass)displayLangClass);
            }

            bool edited = false;
            // Every data item of the module is offered to GetInitRatio, and the store is
            // registered only if at least one item yields a ratio.
            foreach (var moduleData in module.Data.Values)
            {
                var moduleRatio = GetInitRatio(moduleData, store, out initToken);
                if (moduleRatio.HasValue)
                {
                    upgradeParts.Add(new Tuple<uint, IModuleData, IManageModuleStore, object>(moduleRatio.Value, moduleData, store, initToken));
                    edited = true;
                }
            }
            if (edited)
            {
                storeSet.Add(store);
            }
        }
    }

}
