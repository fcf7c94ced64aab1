/*
 * Moves comm I/O datalink parameters between the model and the drive, always through the
 * parameters of port 0 on the manager's node. Upload reads those parameters back, config-block
 * download turns changed live values into config pieces, and live download writes each value
 * directly with progress reporting. Ratio methods size each job for scheduling, and uploading from
 * a parsed config block is refused because the data spans several ports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.CommIo
{
    public class HsDsiCommIoUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        public IHsDsiCommIoClass Manager { get; private set; }

        public HsDsiCommIoUploadDownloadAdapter(IHsDsiCommIoClass owner)
        {
            Manager = owner;
        }

        #region IUploadAdapter Members
        /// <summary>
        /// Returns the ratio of time to separate upload requests.
        /// </summary>
        public uint? GetUploadPiecemealLoadRatio(RecordTypes recordType)
        {
            // Two units are counted per to-device datalink when ConfigNvsData is requested; 3
            // datalinks give 6, and zero is reported as null.
            uint ratio = 0;
            if (recordType.HasFlag(RecordTypes.ConfigNvsData))
            {
                ratio += (uint)Manager.ToDeviceDatalinks.Count * 2;
            }
            return ratio == 0 ? null : (uint?)ratio;
        }

        public void SetDataFromUpload(DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            throw new NotSupportedException("comm IO uses multiple ports, so a config block can't hold data properly.");
        }

        /// <summary>
        /// In order to pull all data from the drive, this will cause all parameters in the comm IO to be read.
        /// </summary>
        public void UploadPiecemeal(TaskToken token, RecordTypes recordType)
        {
            // Parameters are read only when ConfigNvsData is requested, but completion is reported
            // either way.
            bool selectAll = recordType.HasFlag(RecordTypes.ConfigNvsData);
            
            //update only the datalink values.
            var changingData = new List<IChangingData>();
            var liveData = Manager.GetLiveData(recordType, GetLiveDataOptions.None);
            if (selectAll)
            {
                foreach (ushort param in liveData.ParameterValues.Keys)
                {
                    // Each live key is used as an index into port 0's parameter items, so a key
                    // with no matching item fails here.
                    changingData.Add(Manager.Node.Ports[0].Parameters.Items[param].InternalValue);
                }
                changingData.ReadAllRetry(token);
            }
            token.Progress.Report(1);
        }

        /// <summary>
        /// This function will convert the comm IO datalinks into a list of config blocks that can be downloaded to the drive.
        /// </summary>
        public List<DpiConfigDataPieceDownload> GetDownloadData(bool includeDefaultData)
        {
            var liveData = Manager.GetLiveData(RecordTypes.ConfigNvsData, includeDefaultData ? GetLiveDataOptions.SaveDefaultDataAlso : GetLiveDataOptions.None);

            var dataDownloads = new List<DpiConfigDataPieceDownload>();
            foreach (var param in liveData.ParameterValues)
            {
                // The current value and the default are compared as internal values rather than
                // scaled ones.
                var internalParam = Manager.Node.Ports[0].Parameters.Items[param.Key].InternalValue.Data.Value;

                //only include data that's different from the default.
                var internalDefaultParam = Manager.Node.Ports[0].Parameters.Items[param.Key].InternalValue.Default.Value;
                var scaledParam = Manager.Node.Ports[0].Parameters.Items[param.Key].ScaledValue;
                // Values still at their default are skipped unless default data was requested.
                if (internalParam.Value == internalDefaultParam.Value && !includeDefaultData)
                {
                    continue;
                }

                // The config id comes from the DPI read message for port 0 and this parameter
                // number, while the payload bytes come from the DSI parameter adapter.
                DpiConfigId configId = (DpiConfigId)LORLEVEX.Model.DPI.Parameters.ParametersValueDpiAdapter.GetReadMessage(0, false, param.Key);
                var piece = new DpiConfigDataPieceDownload(configId, LORLEVEX.Model.DSI.Parameters.ParametersValueDpiAdapter.GetBytes(internalParam)
                    , scaledParam.DownloadingLine(), scaledParam.ErrorWritingHeader(), scaledParam.ErrorWritingMessage(internalParam.Value.ToString()));
                dataDownloads.Add(piece);
            }
            return dataDownloads;
        }

        #endregion

        #region ILiveDownloadAdapter Members

        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            var hsCommManager = (IHsDsiCommIoClass)target;
            var commData = (HsDsiCommIoLiveData)data;

            // Unsupported managers report zero work, so nothing is scheduled for them.
            if (hsCommManager.IsSupported)
            {
                return (uint)commData.ParameterValues.Count;
            }
            return 0;
        }

        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            var hsCommManager = (IHsDsiCommIoClass)target;
            var commData = (HsDsiCommIoLiveData)data;
            // Counting from 1 makes the progress fraction reach 1.0 on the last write; four values
            // report 0.25, 0.5, 0.75 and 1.0.
            int paramCount = 1;
            foreach (var param in commData.ParameterValues)
            {
                var commParam = hsCommManager.Node.Ports[0].Parameters.Items[param.Key];
                commParam.InternalValue.WriteSource.WriteRetry(token, commParam.GetInternalValue(param.Value), true);
                token.Progress.Report((float)paramCount / (float)commData.ParameterValues.Count);
                ++paramCount;
            }
            // The final report also covers an empty set, where the loop reports nothing.
            token.Progress.Report(1);
        }
        #endregion
    }
}
