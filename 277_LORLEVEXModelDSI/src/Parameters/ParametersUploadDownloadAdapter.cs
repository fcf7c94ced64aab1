/*
 * Moves DSI parameter values between the device and the data model using DPI configuration data.
 * UploadPiecemeal reads the selected items. SetDataFromUpload turns parsed config pieces into
 * ParametersLiveData for the owning manager. GetDownloadData builds download pieces from saved
 * values. Download writes a live record item by item while reporting progress. Every operation
 * goes through the IDsiParametersClass passed to the constructor, and message identifiers come
 * from ParametersValueDpiAdapter.GetReadMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI;
using System.Globalization;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;


namespace LORLEVEX.Model.DSI.Parameters
{
    class ParametersUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        public IDsiParametersClass Manager { get; private set; }

        public ParametersUploadDownloadAdapter(IDsiParametersClass owner)
        {
            Manager = owner;
        }

        public uint? GetUploadPiecemealLoadRatio(RecordTypes recordType)
        {
            // Weights each requested kind as 100: config plus volatile gives 200, and neither
            // gives null.
            uint result = 0;
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                result += 100;
            }
            if (recordType.HasFlag(RecordTypes.VolatileData))
            {
                result += 100;
            }
            return result > 0 ? result : (uint?)null;
        }

        public void UploadPiecemeal(TaskToken token, RecordTypes recordType)
        {
            bool settingRequested = recordType.HasFlag(RecordTypes.ConfigNvsData);
            bool statusRequested = recordType.HasFlag(RecordTypes.VolatileData);
            List<IChangingData> assembly = new List<IChangingData>();
            foreach (IDsiParameterItem item in Manager.Items.Values)
            {
                // Config parameters are included only when ConfigNvsData is requested, and the
                // others only when VolatileData is. All selected reads are then issued together
                // through ReadAllRetry.
                bool configParam = item.IsConfigParameter;
                if (configParam == true && settingRequested == false)
                    continue;
                if (configParam == false && statusRequested == false)
                    continue;
                assembly.Add(item.AnyInstanceData);
            }
            assembly.ReadAllRetry(token);
        }

        public void SetDataFromUpload(DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // Instance 1 is requested only to learn the class and attribute numbers used to filter
            // the parsed data.
            DpiConfigId configId = (DpiConfigId)LORLEVEX.Model.DPI.Parameters.ParametersValueDpiAdapter.GetReadMessage(Manager.PortNumber, false, 1);
            IEnumerable<DpiConfigDataPiece> itemData = data.GetAllNormalData(configId.ClassNumber);
            ParametersLiveData liveData = new ParametersLiveData();
            liveData.RecordType = RecordTypes.ConfigNvsData;
            foreach (DpiConfigDataPiece adat in itemData)
            {
                // the parameter list is only mapped to instance numbers, not all possible parameters
                ushort instanceNum = adat.Location.InstanceNumber;
                if (instanceNum == 0)
                    continue;
                if (adat.Location.AttributeNumber != configId.AttributeNumber)
                    continue;
                int startIndex = 0;
                ushort val;
                // Each value is parsed from the first byte of its piece. A parse failure throws
                // before SetLiveData is reached, so the manager receives nothing.
                Result result = ParametersValueDpiAdapter.TryParseData(adat.Data.ToArray(), ref startIndex, out val);
                result.ThrowIfNotSuccess();
                liveData.Parameters[instanceNum] = new ParametersLiveItemData
                {
                    Value = val
                };
            }
            // All parsed values reach the manager in a single SetLiveData call, tagged as
            // ConfigNvsData.
            Manager.SetLiveData(liveData, SetLiveDataOptions.None, utcTimeStamp, updater);
        }

        public List<DpiConfigDataPieceDownload> GetDownloadData(bool includeDefaultData)
        {
            List<DpiConfigDataPieceDownload> result = new List<DpiConfigDataPieceDownload>();

            foreach (IDsiParameterItem item in Manager.Items.Values)
            {
                if (!item.IsConfigParameter) continue;
                DsiInternalValue savedValue = item.InternalValue.Data.Value;
                DsiInternalValue defaultValue = item.InternalValue.Default.Value;
                // Status parameters are never downloaded. A value equal to its default is left out
                // unless includeDefaultData is set.
                if (savedValue.Value == defaultValue.Value && !includeDefaultData) continue;
                DpiConfigId configId = (DpiConfigId)LORLEVEX.Model.DPI.Parameters.ParametersValueDpiAdapter.GetReadMessage(Manager.PortNumber, false, item.Instance);
                // The error message quotes the unscaled internal number, not the scaled display
                // value.
                DpiConfigDataPieceDownload dataPiece = new DpiConfigDataPieceDownload(configId, ParametersValueDpiAdapter.GetBytes(savedValue), item.ScaledValue.DownloadingLine(),
                    item.ScaledValue.ErrorWritingHeader(), item.ScaledValue.ErrorWritingMessage(savedValue.Value.ToString(CultureInfo.CurrentCulture)));
                result.Add(dataPiece);
            }
            return result;
        }


        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            ParametersLiveData paramData = (ParametersLiveData)data;
            // Counts one unit per stored entry, including entries that Download later skips.
            return (uint)paramData.Parameters.Count;
        }

        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            byte parameterClassNumber = LORLEVEX.Model.DPI.Parameters.ParametersValueDpiAdapter.GetReadMessage(0, false, 1).ClassNumber;
            byte parameterAttributeNumber = LORLEVEX.Model.DPI.Parameters.ParametersValueDpiAdapter.GetReadMessage(0, false, 1).AttributeNumber;

            ParametersLiveData liveData = (ParametersLiveData)data;
            IDsiParametersClass typeTarget = (IDsiParametersClass)target;
            List<Action> assembly = new List<Action>();
            foreach (KeyValuePair<ushort, ParametersLiveItemData> item in liveData.Parameters)
            {
                // Entries without a value, or numbers the target does not have, are skipped
                // silently.
                if (item.Value.Value.IsNull())
                {
                    continue;
                }
                if (typeTarget.Items.ContainsKey(item.Key) == false)
                {
                    continue;
                }
                // Conversion runs here, before any queued write executes, so an exception from
                // GetInternalValue stops the download before the first write.
                DsiInternalValue value = typeTarget.Items[item.Key].GetInternalValue(item.Value.Value.Value);
                assembly.Add(() => typeTarget.Items[item.Key].InternalValue.WriteSource.WriteRetry(token, value));
            }
            // Progress is reported before each write as ndx / count, so four writes report 0,
            // 0.25, 0.5 and 0.75, followed by 1.0 at the end. With no writes, only 1.0 is
            // reported.
            for (int ndx = 0; ndx < assembly.Count; ++ndx)
            {
                token.Progress.Report(1.0 * ndx / assembly.Count);
                assembly[ndx]();
            }
            token.Progress.Report(1.0);
        }
    }
}
