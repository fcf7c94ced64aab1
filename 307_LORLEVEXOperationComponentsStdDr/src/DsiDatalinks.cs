/*
 * Static helpers that check, compare and repair the datalinks held in a module's comm IO data. A
 * module without comm IO, or with either datalink list null, counts as valid, and comparisons
 * treat it as equal. CompareDatalinks refreshes the online module's ConfigNvsData records by
 * upload before comparing the cached records of both sides. FixDatalinks resets each datalink that
 * fails validation to its default value.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public class DsiDatalinks
    {
        /// <summary>
        /// Returns true without checking when there is no comm IO or either list is null; only
        /// otherwise does it use comIo.IsValidDatalinks.
        /// </summary>
        public static bool IsValidDatalinks(IDsiModule module)
        {
            if (!module.TryGetCommIo(out IStdDriveCommIoClass comIo)) return true;
            //Check ToDevice & ToNetwork
            if (comIo.ToDeviceDatalinks == null || comIo.ToNetworkDatalinks == null) return true;
            return comIo.IsValidDatalinks;
        }
        /// <summary>
        /// The upload runs only when the online module has comm IO, and it fills the cache that the
        /// private overload then reads.
        /// </summary>
        public static bool CompareDatalinks(TaskToken token, IDsiModule offlineModule, IDsiModule onlineModule)
        {
            IDsiDeviceInfoClass dsiInfo = onlineModule.Data.GetValue<IDsiDeviceInfoClass>();
            var deviceDataGuid = GetCommIo(onlineModule);
            if (deviceDataGuid.IsNotNull())
            {
                IUploadAdapter uploadDeviceInfoRecords = dsiInfo.UploadPort.AllUploadAdapters[deviceDataGuid.DataGuid];
                using (new UpdatedDataSet(deviceDataGuid.Node))
                {
                    uploadDeviceInfoRecords.UploadPiecemeal(token, RecordTypes.ConfigNvsData);
                }
            }
            return CompareDatalinks(offlineModule, onlineModule);
        }

        private static bool CompareDatalinks(IDsiModule offlineModule, IDsiModule onlineModule)
        {
            // A missing comm IO on either side counts as a match.
            if (!offlineModule.TryGetCommIo(out IStdDriveCommIoClass offlineCommIo) ||
                !onlineModule.TryGetCommIo(out IStdDriveCommIoClass onlineCommIo)) return true;

            RecordInfo offline = offlineCommIo.Owner.CompareCacheAdapters[offlineCommIo.DataGuid].GetData(RecordTypes.ConfigNvsData,
                    GetLiveDataOptions.None);
            RecordInfo online = onlineCommIo.Owner.CompareCacheAdapters[onlineCommIo.DataGuid].GetData(RecordTypes.ConfigNvsData,
                    GetLiveDataOptions.None);
            return offline.Equals(online);
        }

        private static IStdDriveCommIoClass GetCommIo(IDsiModule module)
        {
            module.TryGetCommIo(out IStdDriveCommIoClass commIo);
            return commIo;
        }

        /// <summary>
        /// Returns true only when at least one datalink was rewritten, and false without writing
        /// when comm IO or either list is missing.
        /// </summary>
        public static bool FixDatalinks(TaskToken token, IDsiModule module)
        {
            bool fixed_something = false;
            if (!module.TryGetCommIo(out IStdDriveCommIoClass commIo)) return false;
            //Check ToDevice & ToNetwork
            if (commIo.ToDeviceDatalinks == null || commIo.ToNetworkDatalinks == null) return false;

            // Progress is split in two halves, then one subtoken per datalink so index i lines up.
            // Example: 3 device and 2 network datalinks give 3 and 2 subtokens.
            List<TaskToken> subtokens = token.Split(2);
            List<TaskToken> deviceTokens = subtokens[0].Split(commIo.ToDeviceDatalinks.Count);
            List<TaskToken> networkTokens = subtokens[1].Split(commIo.ToNetworkDatalinks.Count);

            // Walks from the last datalink to the first. A datalink is rewritten to its default
            // when validation does not return the success result or reports any side effects.
            for (int i = commIo.ToDeviceDatalinks.Count - 1; i >= 0; i--)
            {
                ValidateResponse<uint> response = commIo.ToDeviceDatalinks[i].Validate(commIo.ToDeviceDatalinks[i].Data.Value);
                if (response.Result != Result.GetSuccessResult() || !response.SideEffects.IsNullOrEmpty())
                {
                    commIo.ToDeviceDatalinks[i].WriteRetry(deviceTokens[i], commIo.ToDeviceDatalinks[i].Default.Value, false);
                    fixed_something = true;
                }
            }

            for (int i = commIo.ToNetworkDatalinks.Count - 1; i >= 0; i--)
            {
                ValidateResponse<uint> response = commIo.ToNetworkDatalinks[i].Validate(commIo.ToNetworkDatalinks[i].Data.Value);
                if (response.Result != Result.GetSuccessResult() || !response.SideEffects.IsNullOrEmpty())
                {
                    commIo.ToNetworkDatalinks[i].WriteRetry(networkTokens[i], commIo.ToNetworkDatalinks[i].Default.Value, false);
                    fixed_something = true;
                }
            }
            return fixed_something;
        }

    }
}
