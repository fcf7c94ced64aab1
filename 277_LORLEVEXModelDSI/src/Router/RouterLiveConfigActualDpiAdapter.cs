/*
 * Exposes a router manager's live address data as actual and config views, and hides address
 * fields whose source is not Switches. GetData filters what the manager returns, and SetData
 * passes records straight back. GetActualConfigSwapped builds a new record with every actual field
 * exchanged for its config counterpart. Uploads run piecemeal through a
 * RouterUploadDownloadAdapter built over the same manager, and GetUploadRatio weights that work by
 * network type.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DSI.Router
{
    public class RouterLiveConfigActualDpiAdapter : ILiveConfigActualAdapter
    {
        public IDsiRouterClass Manager { get; }
        public RouterUploadDownloadAdapter UploadDownloadHelper { get; }

        public RouterLiveConfigActualDpiAdapter(IDsiRouterClass manager)
        {
            Manager = manager;
            // The helper shares this adapter's manager, so uploads act on the same device state
            // that GetData and SetData read and write.
            UploadDownloadHelper = new RouterUploadDownloadAdapter(Manager);
        }

        public RecordInfo GetData(RecordTypes loadTypes,
                                  GetLiveDataOptions options)
        {
            options |= GetLiveDataOptions.None;
            RouterLiveData data = Manager.GetLiveData(loadTypes, options);
            if (data.IsNull()) { return null; }
            // A record whose actual address source equals -1 cast to AddressSource is treated as
            // having no data.
            if (data.ActualAddressSource == (AddressSource)(-1)) { return null; }
            // Config address fields are cleared only when config data was requested and the config
            // source is not Switches. For example, requesting ConfigNvsData when the config source
            // is anything other than Switches returns null in all four config address fields. The
            // record returned by the manager is changed in place.
            if (loadTypes.HasFlag(RecordTypes.ConfigNvsData) &&
                data.ConfigAddressSource != AddressSource.Switches)
            {
              data.ConfigSingleByteAddress = null;
              data.ConfigIpAddress = null;
              data.ConfigSubnetMask = null;
              data.ConfigGatewayAddress = null;
            }
            // The same rule applies to the actual fields, keyed on VolatileData and
            // ActualAddressSource.
            if (loadTypes.HasFlag(RecordTypes.VolatileData) &&
                data.ActualAddressSource != AddressSource.Switches)
            {
              data.ActualSingleByteAddress = null;
              data.ActualIpAddress = null;
              data.ActualSubnetMask = null;
              data.ActualGatewayAddress = null;
            }
            return data;
        }

        public void SetData(RecordInfo recordData,
                            SetLiveDataOptions options,
                            DateTime utcTimeStamp,
                            UpdatedDataSet updater)
        {

            // No null guard runs here, unlike in the compare adapter. A null record reaches the
            // manager as null, and a record of another type fails the cast.
            RouterLiveData liveData = (RouterLiveData)recordData;
            options |= SetLiveDataOptions.None;
            Manager.SetLiveData(liveData,
                                options,
                                utcTimeStamp,
                                updater);
        }

        /// <summary>
        /// Relative upload weight: 0 when unsupported, 4 for Ethernet, 1 for a single-byte network, and 0
        /// for any other network.
        /// </summary>
        public uint GetUploadRatio()
        {
            if (!Manager.IsSupported) { return 0; }
            uint ratio = 0;
            if (Manager.Network == NetworkType.EthernetIP)
            {
                ratio += 4;
            }
            else if (Manager.Network == NetworkType.DeviceNet ||
                     Manager.Network == NetworkType.ControlNet)
            {
                ratio += 1;
            }
            return ratio;
        }

        public void UploadActuals(TaskToken token)
        {
            // Actuals map to VolatileData and configs to ConfigNvsData, the same flags GetData
            // uses to pick which fields to clear.
            UploadDownloadHelper.UploadPiecemeal(token, RecordTypes.VolatileData);
        }

        public void UploadConfigs(TaskToken token)
        {
            UploadDownloadHelper.UploadPiecemeal(token, RecordTypes.ConfigNvsData);
        }

        public RecordInfo GetActualConfigSwapped(RecordInfo record)
        {
            Guard.ArgumentNotNull(record, "record");
            RouterLiveData live = (RouterLiveData)record;
            // The swapped copy is a new object, so the input record is left unchanged. Only
            // Version, RecordType and the address fields are copied.
            RouterLiveData swapped = new RouterLiveData();
            swapped.Version = live.Version;
            // Record type flags are crossed over. A volatile-only input yields a config-only copy,
            // while an input with config data keeps config and also gains volatile.
            if (live.RecordType.HasFlag(RecordTypes.VolatileData))
            {
              swapped.RecordType |= RecordTypes.ConfigNvsData;
            }
            if (live.RecordType.HasFlag(RecordTypes.ConfigNvsData))
            {
              swapped.RecordType |= RecordTypes.VolatileData;
            }
            if (live.RecordType.HasFlag(RecordTypes.ConfigNvsData))
            {
              swapped.RecordType |= RecordTypes.ConfigNvsData;
            }
            swapped.ActualAddressSource = live.ConfigAddressSource;
            swapped.ConfigAddressSource = live.ActualAddressSource;
            swapped.ActualIpAddress = live.ConfigIpAddress;
            swapped.ConfigIpAddress = live.ActualIpAddress;
            swapped.ActualSubnetMask = live.ConfigSubnetMask;
            swapped.ConfigSubnetMask = live.ActualSubnetMask;
            swapped.ActualGatewayAddress = live.ConfigGatewayAddress;
            swapped.ConfigGatewayAddress = live.ActualGatewayAddress;
            swapped.ActualSingleByteAddress = live.ConfigSingleByteAddress;
            swapped.ConfigSingleByteAddress = live.ActualSingleByteAddress;
            return swapped;
        }
    }
}
