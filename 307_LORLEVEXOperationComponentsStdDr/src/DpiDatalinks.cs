/*
 * Provides static helpers that check, compare and repair the datalink settings of a drive's
 * communication module on a DPI port. Each entry point first resolves the port to one comm IO
 * object: ports that are purely real use the real module, and virtual or dual ports use the
 * virtual module. CompareDatalinks uploads the online device's ConfigNvsData and then compares the
 * cached records of both sides. FixDatalinks validates every device-bound and network-bound
 * datalink and writes its default back when validation fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public static class DpiDatalinks
    {
        /// <summary>
        /// Returns true, meaning "no difference", when either side has no comm IO or either comm IO
        /// is unsupported, so callers never see a mismatch for ports without datalink support.
        /// </summary>
        public static bool CompareDatalinks(TaskToken token, IDpiPort offlinePort, IDpiPort onlinePort)
        {
            IStdDriveCommIoClass offlineCommIo;
            IStdDriveCommIoClass onlineCommIo;
            GetCorrectCommIo(offlinePort, onlinePort, out offlineCommIo, out onlineCommIo);

            if (offlineCommIo == null || onlineCommIo == null || !offlineCommIo.IsSupported || !onlineCommIo.IsSupported)
            {
                return true;
            }

            // Picks the online device's upload adapter keyed by the comm IO's DataGuid;
            // LoadAndCompareDatalinks later reads the compare cache keyed by that same DataGuid.
            Model.DPI.IUploadAdapter comparePort = ((Model.DPI.DeviceInfo.IDpiUploadPort)onlineCommIo.DeviceInfo.UploadPort).AllUploadAdapters[onlineCommIo.DataGuid];

            using(UpdatedDataSet waitWriteWriteReadResults = new UpdatedDataSet(onlineCommIo.Node))
            {
                // The upload runs before the comparison so the online side's compare cache can
                // hold ConfigNvsData read in this call rather than older data.
                comparePort.Upload(token, RecordTypes.ConfigNvsData, null, DateTime.UtcNow, waitWriteWriteReadResults);
            }
            return LoadAndCompareDatalinks(offlineCommIo, onlineCommIo);            
        }

        /// <summary>
        /// A port with no resolvable comm IO counts as valid, so callers take no repair action for
        /// it.
        /// </summary>
        public static bool IsValidDatalinks(IDpiPort port)
        {
            IStdDriveCommIoClass commIo = GetCommIo(port);
            if (commIo == null)
            {
                return true;
            }
            return commIo.IsValidDatalinks;
        }

        /// <summary>
        /// Checks IsPureReal first, so a dual port resolves to its Virtual module. Ports that match
        /// none of the three states yield null.
        /// </summary>
        public static IStdDriveCommIoClass GetCommIo(IDpiPort port)
        {

            if (port.IsPureReal)
            {
                return GetCommIo(port.Real);
            }

            if (port.IsPureVirtual || port.IsDual)
            {
                return GetCommIo(port.Virtual);
            }

            return null;
        }

        /// <summary>
        /// The offline port's state alone decides which side of both ports is used, e.g. a dual
        /// offline port pairs offlinePort.Virtual with onlinePort.Virtual. If the offline port
        /// matches neither branch, both outputs stay null.
        /// </summary>
        public static void GetCorrectCommIo
            (IDpiPort offlinePort, IDpiPort onlinePort, out IStdDriveCommIoClass offlineCommIo, out IStdDriveCommIoClass onlineCommIo)
        {
            offlineCommIo = null;
            onlineCommIo = null;
            if (offlinePort.IsPureReal)
            {
                offlineCommIo = GetCommIo(offlinePort.Real);
                onlineCommIo = GetCommIo(onlinePort.Real);
            }
            if (offlinePort.IsPureVirtual || offlinePort.IsDual)
            {
                offlineCommIo = GetCommIo(offlinePort.Virtual);
                onlineCommIo = GetCommIo(onlinePort.Virtual);
            }
        }

        private static IStdDriveCommIoClass GetCommIo(IDpiModule module)
        {
            IStdDriveCommIoClass commIo;
            // The TryGetCommIo result is ignored; the out value is returned as is, so callers must
            // null-check it.
            module.TryGetCommIo(out commIo);
            return commIo;
        }

        private static bool LoadAndCompareDatalinks(IStdDriveCommIoClass offlineCommIo, IStdDriveCommIoClass onlineCommIo)
        {
            RecordInfo record = offlineCommIo.Owner.CompareCacheAdapters[offlineCommIo.DataGuid].GetData
                (RecordTypes.ConfigNvsData, GetLiveDataOptions.None);
            RecordInfo comparisonRecord = onlineCommIo.Owner.CompareCacheAdapters[onlineCommIo.DataGuid].GetData
                (RecordTypes.ConfigNvsData, GetLiveDataOptions.None);

            // object.Equals returns true when both records are null and otherwise defers to the
            // records' own Equals.
            return object.Equals(record, comparisonRecord);
           
        }
        /// <summary>
        /// Returns true only if at least one datalink was rewritten; a port without comm IO returns
        /// false without touching the token.
        /// </summary>
        public static bool FixDatalinks(TaskToken token, IDpiPort port)
        {
            bool changedDatalinks = false;
            IStdDriveCommIoClass commIo = GetCommIo(port);
            if (commIo == null)
            {
                return changedDatalinks;
            }

            // Splits the token into two halves, one for device datalinks and one for network
            // datalinks, and then splits each half per datalink so index i of each list gets its
            // own child token.
            List<TaskToken> readWriteTokens = token.Split(2);
            List<TaskToken> deviceTokens = readWriteTokens[0].Split(commIo.ToDeviceDatalinks.Count);
            List<TaskToken> networkTokens = readWriteTokens[1].Split(commIo.ToNetworkDatalinks.Count);
            for (int i = commIo.ToDeviceDatalinks.Count - 1; i >= 0; i--)
            {
                ValidateResponse<uint> response = commIo.ToDeviceDatalinks[i].Validate(commIo.ToDeviceDatalinks[i].Data.Value);
                // A datalink is reset when its current value fails validation or when validation
                // reports any side effects, even if the result itself is success.
                if (response.Result != Result.GetSuccessResult() || !response.SideEffects.IsNullOrEmpty())
                {
                    commIo.ToDeviceDatalinks[i].WriteRetry(deviceTokens[i], commIo.ToDeviceDatalinks[i].Default.Value, false);
                    changedDatalinks = true;
                }
            }

            for (int i = commIo.ToNetworkDatalinks.Count - 1; i >= 0; i--)
            {
                ValidateResponse<uint> response = commIo.ToNetworkDatalinks[i].Validate(commIo.ToNetworkDatalinks[i].Data.Value);
                if (response.Result != Result.GetSuccessResult() || !response.SideEffects.IsNullOrEmpty())
                {
                    commIo.ToNetworkDatalinks[i].WriteRetry(networkTokens[i], commIo.ToNetworkDatalinks[i].Default.Value, false);
                    changedDatalinks = true;
                }
            }
            return changedDatalinks;
        }
    }
}
