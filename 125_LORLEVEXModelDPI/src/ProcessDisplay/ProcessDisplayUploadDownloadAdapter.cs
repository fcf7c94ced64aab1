/*
 * Moves process display settings between the drive's parsed configuration, a live record and the
 * display items of a process display manager. Downloading from the manager builds one config
 * message per item from its full info. Uploading turns the matching parsed pieces into live items
 * and queues direct reads for the rest. Downloading a live record writes each entry to the target
 * item at the same position. Each path skips its work when the manager reports the feature as
 * unsupported, and each ratio method counts one unit per display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    public class ProcessDisplayUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        public IDpiProcessDisplayClass Manager { get; private set; }
        public ProcessDisplayUploadDownloadAdapter(IDpiProcessDisplayClass owner)
        {
            this.Manager = owner;
        }

        #region Download Methods
        /// <summary>
        /// Builds one download piece per display, in the order of the manager's values, using the
        /// message id and broadcast choice that GetReadMessage gives for that item.
        /// </summary>
        public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            List<DpiConfigDataPieceDownload> list = new List<DpiConfigDataPieceDownload>();
            if (Manager.IsSupported)
            {
                foreach (var item in Manager.ProcessDisplays.Values)
                {
                    bool useBroadCast;
                    var msg = (DpiConfigId)ProcessDisplayFullDpiAdapter.GetReadMessage(item.FullAllInfo, out useBroadCast);
                    DpiConfigDataPiece message;
                    // The lookup result is not checked; whatever it leaves in message is handed to
                    // GetBytes.
                    requiredData.TryGetDataPiece(msg, out message);
                    var data = item.FullAllInfo.Data.Value;
                    // The bytes come from the item's current value, while the other arguments give
                    // progress and error text, with the value's string in the error message.
                    var t = new DpiConfigDataPieceDownload(msg, ProcessDisplayFullDpiAdapter.GetBytes(useBroadCast, data, message), item.FullAllInfo.WritingLine(), item.FullAllInfo.ErrorWritingHeader(), item.FullAllInfo.ErrorWritingMessage(item.FullAllInfo.Data.String)); 
                    list.Add(t);
                }
            }
            return list;
        }

        #endregion Download Methods

        #region Upload Methods
        /// <summary>
        /// Counts one unit per display when ConfigNvsData is requested and zero otherwise or when
        /// unsupported; for example, 4 displays give 4.
        /// </summary>
        public uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
        {
            if (!Manager.IsSupported)
            {
                return 0;
            }
            uint ratio = 0;
            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                ratio += (uint)Manager.ProcessDisplays.Count;
            }            
            return ratio;
        }

        public void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if (!Manager.IsSupported) { return; }

            var liveData = new ProcessDisplayLiveData();
            // Marks the record as holding ConfigNvsData.
            liveData.RecordType = RecordTypes.ConfigNvsData;
            var toRead = new List<Tuple<IReadable, string>>();
            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                PrepAllProcessDisplay(data, liveData, toRead);
            }

            // Pushes the record only when ConfigNvsData was requested and the record differs from
            // an empty one, so a pass that added no displays leaves the manager unchanged.
            if (recordTypes.HasFlag(RecordTypes.ConfigNvsData) && !liveData.Equals(new ProcessDisplayLiveData()))
            {
                Manager.SetLiveData(liveData, SetLiveDataOptions.None, utcTimeStamp, updater);
            }

            if (toRead.Count > 0)
            {
                // Displays missing from the parsed data are then read through their own read
                // sources, with retries.
                toRead.PartialReadAllRetry(token, Manager.Connection, updater);
            }
        }

        /// <summary>
        /// Each display adds exactly one entry, from either its parsed piece or its current value,
        /// so entry positions follow the order in which displays are visited.
        /// </summary>
        private void PrepAllProcessDisplay(DpiConfigParsedData data, ProcessDisplayLiveData liveData, List<Tuple<IReadable, string>> toRead)
        {
            foreach (var item in Manager.ProcessDisplays.Values)
            {
                bool broadCast;
                // The offset starts at 0 for each piece, and TryParseData moves it forward by
                // reference.
                int ptr = 0;
                var msg = (DpiConfigId)ProcessDisplayFullDpiAdapter.GetReadMessage(item.FullAllInfo, out broadCast);
                DpiConfigDataPiece piece;
                if (data.TryGetDataPiece(msg, out piece))
                {
                    DpiProcessDisplayFullAllInfo result;
                    // A piece that fails to parse ends the whole upload with an exception.
                    ProcessDisplayFullDpiAdapter.TryParseData(piece.Data.ToArray(), broadCast, ref ptr, out result).ThrowIfNotSuccess();
                    liveData.ProcessDisplays.Add(new ProcessDisplayItemLiveData()
                        { ParameterInstanceNumber = result.ParameterNumber,
                          ScalingFactorValue = result.ScalingFactorValue,
                          CustomTextString = result.CustomTextString });
                }
                else
                {
                    // When the message is missing from the parsed data, the item's full info
                    // supplies both the read source and the progress line.
                    IChangingData info = item.FullAllInfo;
                    var via = info.ReadSource;
                    // The item's current value keeps its slot in liveData, so later slots stay
                    // aligned. Items without a read source are not read.
                    liveData.ProcessDisplays.Add(((DpiProcessDisplayItem)item).GetLiveData());
                    if (via.IsNotNull())
                    {
                        toRead.Add(new Tuple<IReadable, string>(via, info.UploadingLine()));
                    }
                }
            }
        }
        #endregion Upload Methods
        #region Download Methods
        /// <summary>
        /// Returns zero for an unsupported target and otherwise the number of entries in the
        /// record.
        /// </summary>
        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            // The casts throw if the record or the target is of another type.
            var input = (ProcessDisplayLiveData)data;
            var targetAsProcessDisplay = (IDpiProcessDisplayClass)target;
            return (!targetAsProcessDisplay.IsSupported) ? 0 : (uint)input.ProcessDisplays.Count;
        }

        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            var input = (ProcessDisplayLiveData)data;
            var targetAsProcessDisplay = (IDpiProcessDisplayClass)target;
            if (targetAsProcessDisplay.IsSupported)
            {
                // Loops over the target's display count, not the record's; entry i goes to key
                // i+1, so entry 0 is written to display 1.
                for (int i = 0; i < targetAsProcessDisplay.ProcessDisplays.Count; i++)
                {
                    var prDisp = targetAsProcessDisplay.ProcessDisplays[(byte)(i + 1)];
                    var lda = input.ProcessDisplays[i];
                    // Each entry is sent as a new full-info value through the item's write source,
                    // with retries.
                    prDisp.FullAllInfo.WriteSource.WriteRetry(token, new DpiProcessDisplayFullAllInfo(lda.ParameterInstanceNumber, lda.ScalingFactorValue, lda.CustomTextString), false);
                    // Reported after each write, so with 4 displays the reports are 0, 0.25, 0.5
                    // and 0.75, then 1 below.
                    token.Progress.Report((float)i / (float)targetAsProcessDisplay.ProcessDisplays.Count);
                }
            }
            // Completion is reported even when the target is unsupported and nothing was written.
            token.Progress.Report(1);
        }
        #endregion Download Methods
    }
}
