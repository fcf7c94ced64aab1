/*
 * Builds one grid row that compares a single module data item, found by m_moduleGuid, between two
 * modules, and lets the user copy it in one direction. One of the two Initialize methods must run
 * first. Each stores the modules, then FindAndRemoveModuleData finds the item in both, takes its
 * records out of the supplied ModuleRecordInfo dictionaries and fills ProjectRecord and
 * ConfiguredRecord. The title and difference text are set afterwards, and ApplySelection later
 * uses the stored modules and records to either write the data into the cache or download it. Once
 * both elements are found, their records leave the caller's dictionaries even if a later check
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.OperationComponents.Classes;
using LORLEVEX.Utilities;
using Element = LORLEVEX.Model.Core.IModuleData;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class DsiBaseDifferenceSelection : BaseDataGridViewModel, IDsiDifferenceViewModel
    {
        /// <summary>
        /// Key used to find the item in each module's Data and to build the download adapter key.
        /// </summary>
        private readonly Guid m_moduleGuid;

        public IDsiModule ProjectModule { get; private set; }
        public IDsiModule ConfiguredModule { get; private set; }

        public RecordInfo ProjectRecord { get; private set; }
        public RecordInfo ConfiguredRecord { get; private set; }

        /// <summary>
        /// Fixed at true here. SetDisplayProperties passes it to
        /// DifferenceSelection.GetDifferenceText together with IsEqual.
        /// </summary>
        public override bool GuiDisplayShowsEqual { get { return true; } }

        /// <summary>
        /// By default both the Device and Project flags are selected.
        /// </summary>
        public DsiBaseDifferenceSelection(Guid moduleGuid, DeviceSources availableSources,
            DeviceSources selectedSource = (DeviceSources.Device | DeviceSources.Project))
            : base(availableSources, selectedSource)
        {
            m_moduleGuid = moduleGuid;
        }

        /// <summary>
        /// Returns false when either module lacks the item, either record is missing, or the module
        /// node has no compare cache adapter for the item's GUID. The module properties are still
        /// replaced in that case.
        /// </summary>
        public virtual bool InitializeCompare(ModuleRecordInfo projectConfig, ModuleRecordInfo configuredConfig,
            IDsiModule projectModule, IDsiModule configuredModule)
        {
            ProjectModule = projectModule;
            ConfiguredModule = configuredModule;

            Element projectConfiguredElement;
            Element configuredConfiguredElement;

            // This predicate requires a live compare cache adapter, unlike the one in
            // InitializeConfiguredActualMismatch.
            if (!FindAndRemoveModuleData(projectConfig, configuredConfig, out projectConfiguredElement,
                out configuredConfiguredElement,
                (guid, moduleNode) =>
                {
                    ILiveCacheAdapter adapter;
                    return moduleNode.CompareCacheAdapters.TryGetValue(guid, out adapter);
                }))
            {
                return false;
            }
            var moduleData = projectConfiguredElement;//Compare Config
            // Uses the project element's description and falls back to the configured one when
            // that is null.
            Title = moduleData?.Description ?? configuredConfiguredElement.Description;

            // Equality covers only the ConfigNvsData record type.
            IsEqual = ProjectRecord.Equals(ConfiguredRecord, RecordTypes.ConfigNvsData);
            SetDisplayProperties();
            return true;
        }

        /// <summary>
        /// Finds and removes from the modulerecordinfo the specified elements, as well as set
        /// the global scope element to the project and configured record local fields.
        /// </summary>
        private bool FindAndRemoveModuleData(
            ModuleRecordInfo baseCompareInfo, ModuleRecordInfo configuredCompareInfo,
            out Element baseModuleData, out Element configuredModuleData,
            Func<Guid, IModuleNode, bool> findLiveAdapter)
        {
            // Clearing the out values first means every early return hands back nulls.
            baseModuleData = null;
            configuredModuleData = null;

            RecordInfo baseModuleRecord = null;
            RecordInfo configuredModuleRecord = null;

            // If a module is null, its element stays null and the check below returns false.
            ProjectModule?.Data.TryGetValue(m_moduleGuid, out baseModuleData);

            ConfiguredModule?.Data.TryGetValue(m_moduleGuid, out configuredModuleData);

            // Returns false when either side lacks the data item.
            if (baseModuleData.IsNull() || configuredModuleData.IsNull()) return false;

            // The records are read before they are removed. The removal runs whether or not a
            // record was present, so a false return further down still leaves both dictionaries
            // without these keys.
            baseCompareInfo?.ModuleDataRecords.TryGetValue(baseModuleData.DataGuid, out baseModuleRecord);
            configuredCompareInfo?.ModuleDataRecords.TryGetValue(configuredModuleData.DataGuid, out configuredModuleRecord);

            baseCompareInfo?.ModuleDataRecords.Remove(baseModuleData.DataGuid);
            configuredCompareInfo?.ModuleDataRecords.Remove(configuredModuleData.DataGuid);
            if (baseModuleRecord.IsNull() || configuredModuleRecord.IsNull()) return false;

            // The base element's GUID is used unless it is Guid.Empty. The node checked is
            // ProjectModule, or ConfiguredModule when ProjectModule is null.
            Guid guidToLookup = (baseModuleData.DataGuid != Guid.Empty) ? baseModuleData.DataGuid : configuredModuleData.DataGuid;
            if (!findLiveAdapter(guidToLookup, ProjectModule ?? (IModuleNode)ConfiguredModule)) return false;

            // The properties are assigned only on full success, so a failed call keeps their
            // earlier values.
            ProjectRecord = baseModuleRecord;
            ConfiguredRecord = configuredModuleRecord;
            return true;
        }

        protected void SetDisplayProperties()
        {
            var showsEqual = GuiDisplayShowsEqual;
            GenericDifferenceText = DifferenceSelection.GetDifferenceText(IsEqual, showsEqual);
        }

        /// <summary>
        /// With Device selected, ConfiguredRecord is written into ProjectModule's cache. With
        /// Project selected, ProjectRecord is downloaded through ConfiguredModule. Progress is
        /// reported as complete in every case, including when neither is selected.
        /// </summary>
        public override void ApplySelection(TaskToken token)
        {
            if (DeviceSelected)
            {
                ApplyData(token, ProjectModule, ConfiguredRecord);
            }
            else if (ProjectSelected)
            {
                DownloadData(token, ConfiguredModule, ProjectRecord);
            }
            token.Progress.Report(1.0);
        }

        protected virtual void DownloadData(TaskToken token, IDsiModule module, RecordInfo record)
        {
            // The adapter key combines the module GUID with the node's primary connection type. A
            // missing adapter or a missing data item ends the method without downloading anything.
            DataToConnectionId downloadId = new DataToConnectionId(m_moduleGuid, module.Node.Connection.PrimaryConnectionType);
            if (!Adapters.RecordDownloadAdapters.TryGetValue(downloadId, out var downloadAdapter))
            {
                return;
            }

            if (!module.Data.TryGetValue(m_moduleGuid, out var data))
            {
                return;
            }

            downloadAdapter.Download(token, data, record);
        }

        protected virtual void ApplyData(TaskToken token, IDsiModule module, RecordInfo record)
        {
            IModuleData data;
            // The item is looked up through the node's port at module.PortNumber, and is then
            // written via its owner's compare cache adapter keyed by its DataGuid.
            if (!module.Node.Ports[module.PortNumber].Data.TryGetValue(m_moduleGuid, out data))
            {
                return;
            }

            // SetData runs inside an UpdatedDataSet scope on the module's node with a UTC
            // timestamp, and the scope is disposed right after the write.
            using (UpdatedDataSet set = new UpdatedDataSet(module.Node))
            {
                data.Owner.CompareCacheAdapters[data.DataGuid].SetData(record, SetLiveDataOptions.None,
                    DateTime.UtcNow, set);
            }

            token.Progress.Report(1.0);
        }

        /// <summary>
        /// Maps the configured module to ProjectModule and the actual module to ConfiguredModule.
        /// Every adapter lookup is accepted here, and IsEqual is left untouched.
        /// </summary>
        public virtual bool InitializeConfiguredActualMismatch(ModuleRecordInfo configuredModuleRecord, ModuleRecordInfo actualModuleRecord,
            IDsiModule configuredDataModule, IDsiModule actualDataModule)
        {
            ProjectModule = configuredDataModule;
            ConfiguredModule = actualDataModule;

            Element projectConfiguredElement;
            Element configuredConfiguredElement;
            // Every adapter is accepted, so this path can succeed even when no live compare cache
            // exists.
            if (!FindAndRemoveModuleData(configuredModuleRecord, actualModuleRecord, out projectConfiguredElement, out configuredConfiguredElement,
                (guid, moduleNode) => true))
            {
                return false;
            }
            var moduleData = projectConfiguredElement;//Compare Config
            Title = moduleData?.Description ?? configuredConfiguredElement.Description;
            GenericDifferenceText = Properties.Resources.ConfigActualMismatch;
            // After this both properties refer to the actual record, so ApplySelection copies the
            // actual record whichever direction is chosen.
            MoveActualRecordsToConfigured();
            return true;
        }

        private void MoveActualRecordsToConfigured()
        {
            ProjectRecord = ConfiguredRecord;
        }
    }
}
