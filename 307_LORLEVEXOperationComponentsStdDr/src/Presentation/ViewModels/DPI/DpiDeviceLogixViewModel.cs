/*
 * Compares the DeviceLogix record of a project DPI module with that of a configured module, and
 * carries the user's choice in either direction. InitializeCompare must run first. It takes the
 * DeviceLogix entries out of each side's record into two fields, sets IsEqual and builds the text
 * that ToString returns. ApplySelection then uses those fields. It writes the configured data into
 * the project port through ApplyData, or sends the project data to the configured port through
 * DownloadData.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.DeviceLogix;
using LORLEVEX.OperationComponents.StdDrive.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;

namespace LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DPI
{
    public class DpiDeviceLogixViewModel : DifferenceSelection, IDpiDifferenceViewModel
    {
        /// <summary>
        /// Project-side DeviceLogix record, set by InitializeCompare; null when the project record
        /// holds no such entry.
        /// </summary>
        private DeviceLogixLiveData m_baseLiveData;
        private DeviceLogixLiveData m_configuredLiveData;

        public Guid ModuleGuid
        {
            get { return typeof(IDpiDeviceLogixClass).GUID; }
        }

        public LORLEVEX.Utilities.DeviceLogix.CompareResult DlxCompareResult { get; private set; }

        public DpiCompareInfo ProjectModule { get; private set; }

        public DpiCompareInfo ConfiguredModule { get; private set; }

        // Private member fields 
        private string m_diffString = string.Empty;

        public DpiDeviceLogixViewModel() : base(DeviceSources.Device, DeviceSources.Device)
        {
            this.Title = Resources.DeviceLogix;
        }
        
        public bool InitializeCompare(DpiCompareInfo baseCompareInfo, DpiCompareInfo configuredCompareInfo)
        {
            ProjectModule = baseCompareInfo;
            ConfiguredModule = configuredCompareInfo;

            // The project's port is used for the comparison, or the configured one when the
            // project has none.
            var port = baseCompareInfo.PortInfo ?? configuredCompareInfo.PortInfo;
            RecordInfo data;

            // Real data is preferred over virtual data on each side. Each entry is removed after
            // being read, so the record passed in no longer holds DeviceLogix data once this
            // method returns.
            var baseRecord = baseCompareInfo.RealRecordData ?? baseCompareInfo.VirtualRecordData;
            baseRecord.ModuleDataRecords.TryGetValue(this.ModuleGuid, out data);
            m_baseLiveData = data as DeviceLogixLiveData;
            baseRecord.ModuleDataRecords.Remove(this.ModuleGuid);

            var configKey = configuredCompareInfo.RealRecordData ?? configuredCompareInfo.VirtualRecordData;
            configKey.ModuleDataRecords.TryGetValue(this.ModuleGuid, out data);
            m_configuredLiveData = data as DeviceLogixLiveData;
            configKey.ModuleDataRecords.Remove(this.ModuleGuid);

            // The return value tells whether a detailed comparison ran. Both sides missing counts
            // as equal and one side missing as unequal; in both cases the method returns false and
            // m_diffString is left unchanged.
            if (m_baseLiveData.IsNull() && m_configuredLiveData.IsNull())
            {
                this.IsEqual = true;
                return false;
            }
            if (m_baseLiveData.IsNull() || m_configuredLiveData.IsNull())
            {
                this.IsEqual = false;
                return false;
            }
            DlxCompareResult = port.DefaultModule.DeviceLogix.CompareDlx(m_baseLiveData, m_configuredLiveData);

            // Each flag is an integer where any nonzero value means same, and all three must be
            // nonzero for equality.
            this.IsEqual = ((DlxCompareResult.isLogicSame != 0) && (DlxCompareResult.isScreenFormatSame != 0) && (DlxCompareResult.isValueSame != 0));

            // One line is built per aspect, in the order value, logic, format. For example, flags
            // 1, 1, 0 give the value-same line, the logic-same line and the format-diff line, and
            // IsEqual is false.
            m_diffString = string.Join(Environment.NewLine,
                DlxCompareResult.isValueSame != 0 ? Resources.DlxValueSame : Resources.DlxValueDiff,
                DlxCompareResult.isLogicSame != 0 ? Resources.DlxLogicSame : Resources.DlxLogicDiff,
                DlxCompareResult.isScreenFormatSame != 0 ? Resources.DlxFormatSame : Resources.DlxFormatDiff);

            
            // The software JSON is compared as strings with ordinal equality. It is added as a
            // fourth line and can only lower IsEqual.
            this.IsEqual &= m_baseLiveData.SoftwareJson == m_configuredLiveData.SoftwareJson;
            m_diffString = m_diffString + Environment.NewLine +
                (m_baseLiveData.SoftwareJson == m_configuredLiveData.SoftwareJson
                    ? Resources.DlxSoftwareJsonSame
                    : Resources.DlxSoftwareJsonDiff);

            return true;
        }

        /// <summary>
        /// Device selection wins when a project module exists; otherwise project selection triggers
        /// the download. Progress is reported as complete even when neither branch runs.
        /// </summary>
        public override void ApplySelection(TaskToken token)
        {
            if (DeviceSelected && ProjectModule.IsNotNull())
            {
                if (ProjectModule.PortInfo.IsNotNull())
                {
                    this.ApplyData(token, this.m_configuredLiveData, ProjectModule.PortInfo);
                }
            }
            else if (ProjectSelected)
            {
                this.DownloadData(token, ConfiguredModule.PortInfo, this.m_baseLiveData);
            }
            token.Progress.Report(1.0);
        }

        public override string ToString()
        {
            return m_diffString;
        }

        /// <summary>
        /// Ignores both arguments and always reports equal.
        /// </summary>
        public bool InitializeConfiguredActualMismatch(DpiCompareInfo configuredDataInfo, DpiCompareInfo actualDataInfo)
        {
            this.IsEqual = true;
            return true;
        }


        /// <summary>
        /// Applies data set to parent project
        /// </summary>
        /// <param name="token">Execution token</param>
        /// <param name="record">Device data set record</param>
        /// <param name="port">Dpi port to apply information to</param>
        protected virtual void ApplyData(TaskToken token, RecordInfo record, IDpiPort port)
        {
            IModuleData moduleData = null;

            // SetData runs inside the using block, so the updated data set is disposed after it.
            // Nothing is written when the node lacks this port number or the record is null.
            using (var updatedDataSet = new UpdatedDataSet(port.Node))
            {
                if (port.Node.Ports.ContainsKey(port.Number) && record.IsNotNull())
                {
                    moduleData = port.Node.Ports[port.Number].DefaultModule.DeviceLogix;
                    moduleData.Owner.CompareCacheAdapters[moduleData.DataGuid].SetData(record,
                        SetLiveDataOptions.None, DateTime.UtcNow, updatedDataSet);
                }
            }

            token.Progress.Report(1.0);
        }

        /// <summary>
        /// Downloads the data set to the running hardware
        /// </summary>
        /// <param name="module">The selected module</param>
        /// <param name="record">Device data set record</param>
        /// <param name="token">Execution token</param>
        protected virtual void DownloadData(TaskToken token, IDpiPort module, RecordInfo record)
        {
            IModuleData moduleData = null;

            if (record.IsNotNull())
            {
                moduleData = module.DefaultModule.DeviceLogix;

                var dataToConnectionId = new DataToConnectionId(moduleData.DataGuid, module.Node.Connection.PrimaryConnectionType);
                ILiveDownloadAdapter adapter;

                // Returns without downloading and without reporting progress when no adapter is
                // registered for this data GUID and the node's primary connection type.
                if (!Adapters.RecordDownloadAdapters.TryGetValue(dataToConnectionId, out adapter))
                {
                    return;
                }

                adapter.Download(token, moduleData, record);
            }
        }
    }
}
