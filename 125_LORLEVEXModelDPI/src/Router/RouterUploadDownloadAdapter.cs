/*
 * Moves a router's network address settings between the drive and configuration or live-data
 * records. GetDownloadData turns the configured address source and then, depending on the network
 * type, the three IPv4 settings or the single-byte address into write pieces, leaving out values
 * equal to their defaults unless defaults are requested. Upload collects the readers for stored
 * and/or live values and reads them all in one retried partial read over the router's connection.
 * GetUploadLoadRatio and GetDownloadRatio give progress weights for those operations. Download
 * writes each supplied live-data value through the matching setting's write source, on sub-tokens
 * split from the caller's token.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.Router
{
    public class RouterUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        /// <summary>
        /// The router whose settings are read and written; the live-data methods use the target
        /// passed to them instead.
        /// </summary>
        public IDpiRouterClass Manager { get; }

        public RouterUploadDownloadAdapter(IDpiRouterClass owner)
        {
            Manager = owner;
        }

        #region Download
        /// <summary>
        /// Builds the pieces in a fixed order: address source first, then the network-specific
        /// addresses.
        /// </summary>
        public List<DpiConfigDataPieceDownload> GetDownloadData(DpiConfigParsedData requiredData, bool includeDefaultData)
        {
            List<DpiConfigDataPieceDownload> retVal = new List<DpiConfigDataPieceDownload>();

            IStdDriveAddressSourceValue addressSourceConfig = Manager.AddressSourceConfig;
            if (addressSourceConfig.IsSupported)
            {
                AddressSource addressSource = addressSourceConfig.Data.Value;
                // With includeDefaultData false only changed values are sent, e.g. an address
                // source equal to its default adds no piece.
                if (includeDefaultData || addressSource != addressSourceConfig.Default.Value)
                {
                    ushort parameterValue;
                    // If the source has no entry in the map, TryGetValue leaves parameterValue at
                    // 0 and that is what is encoded.
                    addressSourceConfig.SourceToParameterValue.TryGetValue(addressSource, out parameterValue);
                    byte[] data = ((IDpiBasicParameterItem)addressSourceConfig.Parameter).GetInternalValue(parameterValue).GetBytesToWrite();

                    // The read message for the parameter instance, cast to DpiConfigId, identifies
                    // which parameter the bytes belong to.
                    DpiMessage readAddrRequest = ParametersValueDpiAdapter.GetReadMessage(0, false, addressSourceConfig.Parameter.Instance);
                    retVal.Add(new DpiConfigDataPieceDownload(
                        (DpiConfigId)readAddrRequest,
                        data,
                        addressSourceConfig.DownloadingLine(),
                        addressSourceConfig.ErrorWritingHeader(),
                        addressSourceConfig.ErrorWritingMessage(addressSource.ToString())));
                }
            }

            // Networks other than these three add nothing beyond the address source piece.
            if (Manager.Network == NetworkType.EthernetIP)
            {
                IStdDriveIpv4 ipv4 = Manager.Ipv4;
                IStdDriveIpAddressValue ipv4Addr_IpAddressConfig = ipv4.IPAddressConfig;

                // The IP address, subnet mask and gateway each go through the same
                // compare-then-add steps, with the variable reused for each setting.
                IPv4Address data = ipv4Addr_IpAddressConfig.Data.Value;
                if (includeDefaultData || data != ipv4Addr_IpAddressConfig.Default.Value)
                {
                    // GetDownload returns a list of pieces for one address, added here as a whole.
                    retVal.AddRange(DpiIPAddressValueProxyReader.GetDownload(ipv4Addr_IpAddressConfig, data));
                }

                ipv4Addr_IpAddressConfig = ipv4.SubnetMaskConfig;

                data = ipv4Addr_IpAddressConfig.Data.Value;
                if (includeDefaultData || data != ipv4Addr_IpAddressConfig.Default.Value)
                {
                    retVal.AddRange(DpiIPAddressValueProxyReader.GetDownload(ipv4Addr_IpAddressConfig, data));
                }

                ipv4Addr_IpAddressConfig = ipv4.GatewayAddressConfig;

                data = ipv4Addr_IpAddressConfig.Data.Value;
                if (includeDefaultData || data != ipv4Addr_IpAddressConfig.Default.Value)
                {
                    retVal.AddRange(DpiIPAddressValueProxyReader.GetDownload(ipv4Addr_IpAddressConfig, data));
                }
            }
            else if (Manager.Network == NetworkType.DeviceNet ||
                Manager.Network == NetworkType.ControlNet)
            {
                IStdDriveByteAddressValue singleByteValue = Manager.SingleByte.SingleByteAddressConfig;

                // The byte setting's parameter is cast to the DPI item so its internal encoding
                // and instance can be used.
                IDpiBasicParameterItem ipv4Addr_Param = (IDpiBasicParameterItem)singleByteValue.Parameter;

                // The byte is converted to the parameter's internal form and compared against the
                // parameter's internal default, not the byte value's Default.
                DpiParameterData data = ipv4Addr_Param.GetInternalValue(singleByteValue.Data.Value);

                if (includeDefaultData || data != ipv4Addr_Param.InternalValue.Default.Value)
                {
                    DpiMessage readAddrRequest = ParametersValueDpiAdapter.GetReadMessage(0, false, ipv4Addr_Param.Instance);
                    retVal.Add(new DpiConfigDataPieceDownload(
                        (DpiConfigId)readAddrRequest,
                        data.GetBytesToWrite(),
                        singleByteValue.DownloadingLine(),
                        singleByteValue.ErrorWritingHeader(),
                        singleByteValue.ErrorWritingMessage(data.ToString())));
                }
            }

            return retVal;
        }
        #endregion

        #region Upload
        /// <summary>
        /// Sums weights per record type; e.g. EtherNet/IP with both flags gives 4 + 1 + 4 = 9,
        /// DeviceNet with both gives 1 + 1 + 1 = 3, and an unsupported router gives 0.
        /// </summary>
        public uint GetUploadLoadRatio(TaskToken token, RecordTypes recordTypes, bool blocksWillBeProvided)
        {
            if (!Manager.IsSupported) return 0;

            uint loadRatio = 0;
            bool hasStored = recordTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool hasLive = recordTypes.HasFlag(RecordTypes.VolatileData);

            if (hasStored)
            {
                if (Manager.Network == NetworkType.EthernetIP)
                {
                    loadRatio += 4;
                }
                else if (Manager.Network == NetworkType.DeviceNet ||
                    Manager.Network == NetworkType.ControlNet)
                {
                    loadRatio += 1;
                }
            }

            if (hasLive)
            {
                // This 1 is counted for every network type and goes with the network status read
                // in Upload.
                loadRatio += 1;
                if (Manager.Network == NetworkType.EthernetIP)
                {
                    loadRatio += 4;
                }
                else if (Manager.Network == NetworkType.DeviceNet ||
                    Manager.Network == NetworkType.ControlNet)
                {
                    loadRatio += 1;
                }
            }

            return loadRatio;
        }

        /// <summary>
        /// Pairs each reader with its progress line, then reads them together; nothing is read for
        /// an unsupported router.
        /// </summary>
        public void Upload(TaskToken token, RecordTypes recordTypes, DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            if (!Manager.IsSupported) return;

            bool hasStored = recordTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool hasLive = recordTypes.HasFlag(RecordTypes.VolatileData);

            List<Tuple<IReadable, string>> requests = new List<Tuple<IReadable, string>>();

            if (hasStored)
            {
                // The configured and actual address source are queued only when supported, while
                // network status is always queued for live data.
                if (Manager.AddressSourceConfig.IsSupported)
                {
                    requests.Add(new Tuple<IReadable, string>(
                      Manager.AddressSourceConfig.ReadSource, Manager.AddressSourceConfig.UploadingLine()));
                }

                if (Manager.Network == NetworkType.EthernetIP)
                {
                    IStdDriveIpv4 ipv4 = Manager.Ipv4;
                    requests.Add(new Tuple<IReadable, string>(
                      ipv4.IPAddressConfig.ReadSource, ipv4.IPAddressConfig.UploadingLine()));

                    requests.Add(new Tuple<IReadable, string>(
                      ipv4.SubnetMaskConfig.ReadSource, ipv4.SubnetMaskConfig.UploadingLine()));

                    requests.Add(new Tuple<IReadable, string>(
                      ipv4.GatewayAddressConfig.ReadSource, ipv4.GatewayAddressConfig.UploadingLine()));
                }
                else if (Manager.Network == NetworkType.DeviceNet ||
                    Manager.Network == NetworkType.ControlNet)
                {
                    IStdDriveSingleByte single = Manager.SingleByte;
                    requests.Add(new Tuple<IReadable, string>(
                       single.SingleByteAddressConfig.ReadSource, single.SingleByteAddressConfig.UploadingLine()));
                }
            }

            if (hasLive)
            {
                // Network status is requested for live data on every network type.
                requests.Add(new Tuple<IReadable, string>(
                      Manager.NetworkStatus.ReadSource, Manager.NetworkStatus.UploadingLine()));

                if (Manager.AddressSourceActual.IsSupported)
                {
                    requests.Add(new Tuple<IReadable, string>(
                      Manager.AddressSourceActual.ReadSource, Manager.AddressSourceActual.UploadingLine()));
                }

                if (Manager.Network == NetworkType.EthernetIP)
                {
                    IStdDriveIpv4 ipv4 = Manager.Ipv4;
                    requests.Add(new Tuple<IReadable, string>(
                      ipv4.IPAddressActual.ReadSource, ipv4.IPAddressActual.UploadingLine()));

                    requests.Add(new Tuple<IReadable, string>(
                      ipv4.SubnetMaskActual.ReadSource, ipv4.SubnetMaskActual.UploadingLine()));

                    requests.Add(new Tuple<IReadable, string>(
                      ipv4.GatewayAddressActual.ReadSource, ipv4.GatewayAddressActual.UploadingLine()));
                }
                else if (Manager.Network == NetworkType.DeviceNet ||
                    Manager.Network == NetworkType.ControlNet)
                {
                    IStdDriveSingleByte single = Manager.SingleByte;
                    requests.Add(new Tuple<IReadable, string>(
                       single.SingleByteAddressActual.ReadSource, single.SingleByteAddressActual.UploadingLine()));
                }

            }

            // With neither record flag set the list is empty and no read is issued.
            if (requests.Count > 0)
            {
                // The updater is handed to the read so that received values are applied through
                // the same update set.
                requests.PartialReadAllRetry(token, Manager.Connection, updater);
            }
        }
        #endregion

        #region Live Data
        /// <summary>
        /// Target and data must be the router types, or the casts throw InvalidCastException;
        /// EtherNet/IP weighs 10, DeviceNet and ControlNet 1, and anything else 0.
        /// </summary>
        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            IDpiRouterClass typeTarget = (IDpiRouterClass)target;
            RouterLiveData typeData = (RouterLiveData)data;
            if (typeTarget.IsSupported)
            {
                if (typeTarget.Network == NetworkType.EthernetIP)
                {
                    return 10;
                }
                else if (typeTarget.Network == NetworkType.DeviceNet ||
                     typeTarget.Network == NetworkType.ControlNet)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Does nothing for an unsupported router or a network type outside the three handled.
        /// </summary>
        public void Download(TaskToken token, IDataManager target, RecordInfo data)
        {
            IDpiRouterClass typeTarget = (IDpiRouterClass)target;
            RouterLiveData typeData = (RouterLiveData)data;

            if (typeTarget.IsSupported)
            {
                if (typeTarget.Network == NetworkType.EthernetIP)
                {
                    DownloadIPv4(token, typeTarget, typeData);
                }
                if (typeTarget.Network == NetworkType.DeviceNet ||
                     typeTarget.Network == NetworkType.ControlNet)
                {
                    DownloadSingleByte(token, typeTarget, typeData);
                }
            }
        }

        private void DownloadSingleByte(TaskToken token, IDpiRouterClass typeTarget, RouterLiveData typeData)
        {
            // A null setting means no value was supplied, so nothing is written.
            if (typeData.ConfigSingleByteAddress.IsNotNull())
            {
                typeTarget.SingleByte.SingleByteAddressConfig.WriteSource.WriteRetry(token, typeData.ConfigSingleByteAddress.Value, true);
            }
        }

        private void DownloadIPv4(TaskToken token, IDpiRouterClass typeTarget, RouterLiveData typeData)
        {
            // Four sub-tokens in the order address source, IP address, gateway, subnet mask; each
            // write uses its own, so progress is tracked per setting.
            List<TaskToken> tokenSet = token.Split(4);
            if (typeData.ConfigAddressSource.IsNotNull())
            {
                typeTarget.AddressSourceConfig.WriteSource.WriteRetry(tokenSet[0], typeData.ConfigAddressSource.Value, true);
            }
            else
            {
                // A skipped setting still reports progress of 1 on its sub-token, so its slot in
                // the split is not left open.
                tokenSet[0].Progress.Report(1);
            }

            if (typeData.ConfigIpAddress.IsNotNull())
            {
                typeTarget.Ipv4.IPAddressConfig.WriteSource.WriteRetry(tokenSet[1], typeData.ConfigIpAddress.Value, true);
            }
            else
            {
                tokenSet[1].Progress.Report(1);
            }

            // The gateway is written before the subnet mask here, unlike the order used in Upload
            // and GetDownloadData.
            if (typeData.ConfigGatewayAddress.IsNotNull())
            {
                typeTarget.Ipv4.GatewayAddressConfig.WriteSource.WriteRetry(tokenSet[2], typeData.ConfigGatewayAddress.Value, true);
            }
            else
            {
                tokenSet[2].Progress.Report(1);
            }

            if (typeData.ConfigSubnetMask.IsNotNull())
            {
                typeTarget.Ipv4.SubnetMaskConfig.WriteSource.WriteRetry(tokenSet[3], typeData.ConfigSubnetMask.Value, true);
            }
            else
            {
                // Same as the other skipped settings: progress of 1 is reported on the fourth
                // sub-token.
                tokenSet[3].Progress.Report(1);
            }
        }


        #endregion
    }
}
