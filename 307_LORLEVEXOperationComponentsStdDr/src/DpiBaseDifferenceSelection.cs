namespace LORLEVEX.OperationComponents.StdDrive
{
    using OperationComponents.StdDrive.Properties;
    using Model.Core;
    using Model.DPI;
    using Utilities;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Compares one module, picked by its GUID, between two drive ports and applies whichever side
    /// the user selects. Each side has a real and a virtual record, and either one may be null.
    /// </summary>
    public class DpiBaseDifferenceSelection : BaseDataGridViewModel, IDpiDifferenceViewModel
    {
        private Guid m_moduleGuid;

        public DpiCompareInfo ProjectModule { get; private set; }
        public DpiCompareInfo ConfiguredModule { get; private set; }

        public override bool GuiDisplayShowsEqual
        {
            get { return true; }
        }
        public RecordInfo ProjectRealRecord { get; private set; }

        public RecordInfo ProjectVirtualRecord { get; private set; }

        public RecordInfo ConfiguredRealRecord { get; private set; }

        public RecordInfo ConfiguredVirtualRecord { get; private set; }

        public DpiBaseDifferenceSelection(Guid moduleGuid, DeviceSources availableSources, DeviceSources selectedSource = DeviceSources.Project)
            : base(availableSources, selectedSource)
        {
            m_moduleGuid = moduleGuid;
        }

        public override void ApplySelection(Utilities.TaskToken token)
        {
            // When the device side wins, the configured records are written into the project port
            // and nothing is downloaded.
            if (DeviceSelected && ProjectModule.IsNotNull())
            {
                ApplyData(token, ConfiguredRealRecord, ConfiguredVirtualRecord, ProjectModule.PortInfo);
            }
            else if (ProjectSelected)
            {
                // The project record is cloned unfrozen so that identical information can be
                // stripped from the copy. The project's own record stays untouched.
                var projectRealRecord = ProjectRealRecord?.CloneUnfrozen() as RecordInfo;
                var catalogAdapter = Adapters.LiveUtilityAdapters.TryGetValueOrDefault(m_moduleGuid);
                if (projectRealRecord.IsNotNull() && catalogAdapter.IsNotNull())
                {
                    // Stripping only happens when both ports hold data for this module. Otherwise
                    // the whole cloned record is downloaded.
                    if (ProjectModule.PortInfo.Real?.Data.ContainsKey(m_moduleGuid) == true &&
                        ConfiguredModule.PortInfo.Real?.Data.ContainsKey(m_moduleGuid) == true)
                    {
                        catalogAdapter.RemoveIdenticalInformation(projectRealRecord,
                            ProjectModule.PortInfo.Real.Data[m_moduleGuid], ConfiguredRealRecord,
                            ConfiguredModule.PortInfo.Real.Data[m_moduleGuid]);
                    }
                }

                var projectVirtualRecord = ProjectVirtualRecord?.CloneUnfrozen() as RecordInfo;
                if (projectVirtualRecord.IsNotNull() && catalogAdapter.IsNotNull())
                {
                    if (ProjectModule.PortInfo.Virtual?.Data.ContainsKey(m_moduleGuid) == true &&
                        ConfiguredModule.PortInfo.Virtual?.Data.ContainsKey(m_moduleGuid) == true)
                    {
                        catalogAdapter.RemoveIdenticalInformation(projectVirtualRecord,
                            ProjectModule.PortInfo.Virtual.Data[m_moduleGuid], ConfiguredVirtualRecord,
                            ConfiguredModule.PortInfo.Virtual.Data[m_moduleGuid]);
                    }
                }

                // Download to the configured port comes before applying, so the cache is only
                // updated after the device has been written. The apply step takes a zero child
                // token because its progress share is already covered by the download.
                DownloadData(token, ConfiguredModule.PortInfo, projectRealRecord, projectVirtualRecord);
                ApplyData(token.GetZeroChild(), projectRealRecord, projectVirtualRecord, ConfiguredModule.PortInfo);
            }
            // Progress always reaches 1.0, even when neither side was selected or nothing was
            // applied.
            token.Progress.Report(1.0);
        }

        /// <summary>
        /// Initialize the class for a general compare between a base node's Parameter Table and a configured node's Parameter Table.
        /// </summary>
        /// <param name="baseCompareInfo"></param>
        /// <param name="configuredCompareInfo"></param>
        /// <returns></returns>
        public virtual bool InitializeCompare(DpiCompareInfo baseCompareInfo, DpiCompareInfo configuredCompareInfo)
        {
            ProjectModule = baseCompareInfo;
            ConfiguredModule = configuredCompareInfo;

            IModuleData baseModuleData;
            IModuleData configuredModuleData;

            // The compare counts only if the module's owner has a compare cache adapter for the
            // module's data GUID. ApplyData later indexes that dictionary directly.
            if (FindAndRemoveModuleData(baseCompareInfo, configuredCompareInfo, out baseModuleData, out configuredModuleData,
                (Guid guid, IModuleData moduleData) => { ILiveCacheAdapter liveCacheAdapter; return moduleData.Owner.CompareCacheAdapters.TryGetValue(guid, out liveCacheAdapter); }))
            {
                Title = baseModuleData?.Description ?? configuredModuleData.Description;
                IsEqual = RecordsEqual();
                SetDisplayProperties();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Initialize the class for comparing the configured node and the live node specifically, where there is a mismatch demanding that the configured data be downloaded to the live device.
        /// </summary>
        /// <param name="configuredDataInfo"></param>
        /// <param name="actualDataInfo"></param>
        /// <returns></returns>
        public virtual bool InitializeConfiguredActualMismatch(DpiCompareInfo configuredDataInfo, DpiCompareInfo actualDataInfo)
        {
            ProjectModule = configuredDataInfo;
            ConfiguredModule = actualDataInfo;

            IModuleData configuredModuleData;
            IModuleData actualModuleData;

            // No adapter check is made here, because a configured-versus-actual mismatch is always
            // shown. The return value is ignored.
            FindAndRemoveModuleData(configuredDataInfo, actualDataInfo, out configuredModuleData, out actualModuleData,
                (Guid guid, IModuleData moduleData) => { return true; });

            // This throws if neither side had module data for the real or the virtual port.
            Title = configuredModuleData?.Description ?? actualModuleData.Description;
            GenericDifferenceText = Resources.ConfigActualMismatch;

            // The actual records end up on the configured side, so choosing "project" downloads
            // the configured data to the live device.
            MoveActualRecordsToConfigured();

            return true;
        }

        /// <summary>
        /// Swaps the project and configured record pairs. Calling it twice restores the original
        /// order.
        /// </summary>
        protected void MoveActualRecordsToConfigured()
        {
            var tmpRecord = ProjectRealRecord;
            var actual1Record = ProjectVirtualRecord;
            ProjectRealRecord = ConfiguredRealRecord;
            ProjectVirtualRecord = ConfiguredVirtualRecord;
            ConfiguredRealRecord = tmpRecord;
            ConfiguredVirtualRecord = actual1Record;
        }

        /// <summary>
        /// Given two CompareInfo objects, find the IModuleData object for each CompareInfo object for a specific module GUID, remfove that ModuleData from the CompareInfo object (so it's not found in the folder tree and displayed at other levels)
        /// and perform additional actions based on a function passed in.
        /// </summary>
        /// <param name="baseCompareInfo"></param>
        /// <param name="configuredCompareInfo"></param>
        /// <param name="baseModuleData"></param>
        /// <param name="configuredModuleData"></param>
        /// <param name="findLiveAdapter"></param>
        /// <returns></returns>
        private bool FindAndRemoveModuleData(DpiCompareInfo baseCompareInfo, DpiCompareInfo configuredCompareInfo, out IModuleData baseModuleData, out IModuleData configuredModuleData, Func<Guid, IModuleData, bool> findLiveAdapter)
        {
            RecordInfo baseRealModuleRecord = null;
            RecordInfo baseVirtualModuleRecord = null;
            RecordInfo configuredRealModuleRecord = null;
            RecordInfo configuredVirtualModuleRecord = null;

            baseModuleData = null; configuredModuleData = null;
            bool foundLiveAdapter = false;

            // The out variables are reset by TryGetValue. If either lookup misses, the real block
            // is skipped.
            ProjectModule?.PortInfo.Real?.Data.TryGetValue(m_moduleGuid, out baseModuleData);
            ConfiguredModule?.PortInfo.Real?.Data.TryGetValue(m_moduleGuid, out configuredModuleData);

            if (baseModuleData.IsNotNull() && configuredModuleData.IsNotNull())
            {
                baseCompareInfo?.RealRecordData?.ModuleDataRecords.TryGetValue(baseModuleData.DataGuid, out baseRealModuleRecord);
                configuredCompareInfo?.RealRecordData?.ModuleDataRecords.TryGetValue(configuredModuleData.DataGuid, out configuredRealModuleRecord);

                // Removal keeps this module from being listed again at other levels of the compare
                // tree. This happens only when both sides have data for the module.
                baseCompareInfo?.RealRecordData?.ModuleDataRecords.Remove(baseModuleData.DataGuid);
                configuredCompareInfo?.RealRecordData?.ModuleDataRecords.Remove(configuredModuleData.DataGuid);

                // An empty data GUID on the base side falls back to the configured side's GUID.
                // That GUID is used to look up the adapter.
                var unfrozenDataGuid = (baseModuleData.DataGuid != Guid.Empty) ? baseModuleData.DataGuid : configuredModuleData.DataGuid;
                foundLiveAdapter |= findLiveAdapter(unfrozenDataGuid, baseModuleData ?? configuredModuleData);
            }

            // These lookups overwrite the real-port module data, so the returned out values
            // describe the virtual port whenever a virtual port exists.
            ProjectModule?.PortInfo.Virtual?.Data.TryGetValue(m_moduleGuid, out baseModuleData);
            ConfiguredModule?.PortInfo.Virtual?.Data.TryGetValue(m_moduleGuid, out configuredModuleData);

            if (baseModuleData.IsNotNull() && configuredModuleData.IsNotNull())
            {
                baseCompareInfo?.VirtualRecordData?.ModuleDataRecords.TryGetValue(baseModuleData.DataGuid, out baseVirtualModuleRecord);
                configuredCompareInfo?.VirtualRecordData?.ModuleDataRecords.TryGetValue(configuredModuleData.DataGuid, out configuredVirtualModuleRecord);

                baseCompareInfo?.VirtualRecordData?.ModuleDataRecords.Remove(baseModuleData.DataGuid);
                configuredCompareInfo?.VirtualRecordData?.ModuleDataRecords.Remove(configuredModuleData.DataGuid);

                var unfrozenDataGuid = (baseModuleData.DataGuid != Guid.Empty) ? baseModuleData.DataGuid : configuredModuleData.DataGuid;
                foundLiveAdapter |= findLiveAdapter(unfrozenDataGuid, baseModuleData ?? configuredModuleData);
            }


            // At this point the entries have already been removed from the compare info, even when
            // the method goes on to return false.
            if (!IsCompareUseful(baseRealModuleRecord, baseVirtualModuleRecord, configuredRealModuleRecord, configuredVirtualModuleRecord))
                return false;
            if (!foundLiveAdapter) return false;

            // Records are only stored for halves that exist on the project port. Without a virtual
            // port, the virtual records stay null.
            if (ProjectModule.PortInfo.Real.IsNotNull())
            {
                ProjectRealRecord = baseRealModuleRecord;
                ConfiguredRealRecord = configuredRealModuleRecord;
            }
            if (ProjectModule.PortInfo.Virtual.IsNotNull())
            {
                ProjectVirtualRecord = baseVirtualModuleRecord;
                ConfiguredVirtualRecord = configuredVirtualModuleRecord;
            }
            return true;
        }

        /// <summary>
        /// Looks at data sets from both projects and determins if they are worth comparing against each other.
        /// </summary>
        /// <param name="projectRealRecord"></param>
        /// <param name="projectVirtualRecord"></param>
        /// <param name="configuredRealRecord"></param>
        /// <param name="configuredVirtualRecord"></param>
        /// <returns></returns>
        private bool IsCompareUseful(RecordInfo projectRealRecord, RecordInfo projectVirtualRecord, 
            RecordInfo configuredRealRecord, RecordInfo configuredVirtualRecord)
        {
            if ((projectRealRecord.IsNotNull() && configuredRealRecord.IsNotNull()) ||
                (projectVirtualRecord.IsNotNull() && configuredVirtualRecord.IsNotNull()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the non-volatile configuration values are compared.
        /// </summary>
        private bool RecordsEqual()
        {
            if (ProjectModule.PortInfo.IsDual)
            {
                bool returnValue = true;
                if (ProjectRealRecord.IsNotNull())
                {
                    // With a dual port, a null project half is skipped. The comparison then rests
                    // only on the other half.
                    returnValue &= ProjectRealRecord.Equals(ConfiguredRealRecord, RecordTypes.ConfigNvsData);
                }
                if (ProjectVirtualRecord.IsNotNull())
                {
                    returnValue &= ProjectVirtualRecord.Equals(ConfiguredVirtualRecord, RecordTypes.ConfigNvsData);
                }

                return returnValue;
            }
            else
            {
                // On a single port only one half is expected, so the real record is used first and
                // the virtual record otherwise.
                var projectRecord = ProjectRealRecord ?? ProjectVirtualRecord;
                var configuredRecord = ConfiguredRealRecord ?? ConfiguredVirtualRecord;

                return projectRecord.Equals(configuredRecord, RecordTypes.ConfigNvsData);
            }
        }

        protected void SetDisplayProperties()
        {
            var showsEqual = GuiDisplayShowsEqual;
            GenericDifferenceText = DifferenceSelection.GetDifferenceText(IsEqual, showsEqual);
        }

        protected virtual void DownloadData(Utilities.TaskToken token, IDpiPort module, RecordInfo realRecord, RecordInfo virtualRecord)
        {
            // For a non-dual port both halves get the whole token. DownloadHalfPort returns early
            // for a missing half.
            if (!module.IsDual)
            {
                DownloadHalfPort(token, module.Real, realRecord);
                DownloadHalfPort(token, module.Virtual, virtualRecord);
                return;
            }

            var childTokens = token.Split(2);
            var modules = new[] {module.Real, module.Virtual };
            var records = new[] { realRecord, virtualRecord };
            // Some catalogs require the actual (virtual) record to be downloaded before the real
            // one, so the order of the two halves is reversed.
            if (module.DefaultModule.Data.GetValueOrDefault<Model.DPI.DeviceInfo.IDpiDeviceInfoClass>()?.CatalogData.DownloadOptions.HasFlag(Model.DPI.DeviceInfo.DpiXmlLoadOptions.VirtualSideFirst) == true)
            {
                modules = new[] {module.Virtual, module.Real };
                records = new[] { virtualRecord, realRecord };
            }
            DownloadHalfPort(childTokens[0], modules[0], records[0]);
            DownloadHalfPort(childTokens[1], modules[1], records[1]);
        }

        private void DownloadHalfPort(Utilities.TaskToken token, IDpiModule module, RecordInfo record)
        {
            if (module.IsNull())
                return;
            IModuleData moduleData = null;
            if (module.Data.TryGetValue(m_moduleGuid, out moduleData) && record.IsNotNull())
            {
                ILiveDownloadAdapter adapter;
                // With no download adapter registered for this data GUID and connection type, the
                // half is silently skipped.
                if (!Adapters.RecordDownloadAdapters.TryGetValue(new DataToConnectionId(moduleData.DataGuid, module.Node.Connection.PrimaryConnectionType), out adapter)) return;
                adapter.Download(token, moduleData, record);
            }
        }

        protected virtual void ApplyData(Utilities.TaskToken token, RecordInfo realRecord, RecordInfo virtualRecord, IDpiPort port)
        {
            IModuleData moduleData = null;
            // Disposing the data set ends the batch of changes for both halves together, so
            // dependent data sees a single update.
            using (UpdatedDataSet changedData = new UpdatedDataSet(port.Node))
            {
                if (port.Node.Ports.ContainsKey(port.Number)
                    && port.Node.Ports[port.Number].Real?.Data.TryGetValue(m_moduleGuid, out moduleData) == true
                    && realRecord.IsNotNull())
                {
                    // A missing cache adapter entry throws here. InitializeCompare checked for it,
                    // but InitializeConfiguredActualMismatch did not.
                    moduleData.Owner.CompareCacheAdapters[moduleData.DataGuid]
                        .SetData(realRecord, Model.Core.SetLiveDataOptions.None, DateTime.UtcNow, changedData);
                }
                if (port.Node.Ports.ContainsKey(port.Number)
                    && port.Node.Ports[port.Number]?.Virtual?.Data.TryGetValue(m_moduleGuid, out moduleData) == true
                    && virtualRecord.IsNotNull())
                {
                    moduleData.Owner.CompareCacheAdapters[moduleData.DataGuid]
                        .SetData(virtualRecord, Model.Core.SetLiveDataOptions.None, DateTime.UtcNow, changedData);
                }
            }
            token.Progress.Report(1.0);
        }
    }

    /// <summary>
    /// A class intended to hold information about a DPI device as it pertains to a Compare; can also be used for IODP information.
    /// </summary>
    public class DpiCompareInfo : Utilities.WPF.NotifyPropertyChanged
    {
        /// <summary>
        /// The record data for the virtual module
        /// </summary>
        public ModuleRecordInfo VirtualRecordData { get; }

        /// <summary>
        /// The record data for the real module
        /// </summary>
        public ModuleRecordInfo RealRecordData { get; }

        /// <summary>
        /// The associated DPI port object
        /// </summary>
        public IDpiPort PortInfo { get; }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="portInfo">The associated DPI port</param>
        /// <param name="realRecordData">The record data for the real module</param>
        /// <param name="virtualRecordData">The record data for the virtual module</param>
        public DpiCompareInfo(IDpiPort portInfo,
            ModuleRecordInfo realRecordData, ModuleRecordInfo virtualRecordData)
        {
            PortInfo = portInfo;
            RealRecordData = realRecordData;
            VirtualRecordData = virtualRecordData;
        }
    }
}
