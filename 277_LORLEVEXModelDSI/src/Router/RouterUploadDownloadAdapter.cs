/*
 * Turns a router's network-address settings into download data pieces, estimates and performs
 * piecemeal uploads of those settings, and writes a live record's address settings back to a
 * router. `RouterUploadDownloadAdapter` reads everything through its `Manager` and branches on
 * `Network`. EthernetIP uses the address source plus the IP, subnet and gateway values. DeviceNet
 * and ControlNet use a single-byte address. `DsiIpv4` owns the six IP address values (config and
 * actual for IP, subnet and gateway) and copies them to and from a `RouterLiveData` record,
 * filtered by the `RecordTypes` flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Router
{
    public class RouterUploadDownloadAdapter : IUploadAdapter, IDownloadAdapter, ILiveDownloadAdapter
    {
        /// <summary>
        /// Router whose values this adapter reads and serializes. It is assigned once, by the
        /// constructor.
        /// </summary>
        public IDsiRouterClass Manager { get; private set; }

        public RouterUploadDownloadAdapter(IDsiRouterClass owner)
        {
            Manager = owner;
        }

        /// <summary>
        /// Builds one piece per parameter write, each with a config id taken from the parameter's
        /// internal value, the payload bytes, a progress line and error texts. When
        /// `includeDefaultData` is false, values equal to their defaults are skipped. The list
        /// comes back empty if nothing differs or the network is neither EthernetIP, DeviceNet nor
        /// ControlNet.
        /// </summary>
        public List<DpiConfigDataPieceDownload> GetDownloadData(bool includeDefaultData)
        {
            List<DpiConfigDataPieceDownload> dataPieces = new List<DpiConfigDataPieceDownload>();

            var router = Manager.AddressSourceConfig;
            // The address source is checked before the network branch, so on a supported router it
            // can yield a piece on any network.
            if (router.IsSupported)
            {
                var value = router.Data.Value;
                if (includeDefaultData || value != router.Default.Value)
                {
                    ushort paramValue;
                    // Maps the address-source value to the parameter's numeric code. The return
                    // value of `TryGetValue` is not checked, so `paramValue` holds whatever the
                    // lookup leaves in it.
                    router.SourceToParameterValue.TryGetValue(value, out paramValue);

                    // The code is sent as a 16-bit (two-byte) payload.
                    byte[] dataValue = PrimitiveTypeExtensions.GetBytes(paramValue);

                    dataPieces.Add(new DpiConfigDataPieceDownload(
                        (DpiConfigId)ParametersValueDpiAdapter.GetReadMessage(((IDsiParameterItem)router.Parameter).InternalValue),
                        dataValue, router.DownloadingLine(), DescriptionHelper.ErrorWritingHeader(router), DescriptionHelper.ErrorWritingMessage(router, value.ToString()))
                    );
                }
            }

            // Each of the three IP values expands to four pieces, so a full EthernetIP download
            // adds up to 12 pieces, in the order IP address, gateway, subnet mask.
            if (Manager.Network == NetworkType.EthernetIP)
            {
                var ip = Manager.Ipv4.IPAddressConfig;
                var value = ip.Data.Value;
                if (includeDefaultData || value != ip.Default.Value)
                {
                    dataPieces.AddRange(GetIpConfigDataPieces(ip, value));
                }
                ip = Manager.Ipv4.GatewayAddressConfig;
                value = ip.Data.Value;
                if (includeDefaultData || value != ip.Default.Value)
                {
                    dataPieces.AddRange(GetIpConfigDataPieces(ip, value));
                }
                ip = Manager.Ipv4.SubnetMaskConfig;
                value = ip.Data.Value;
                if (includeDefaultData || value != ip.Default.Value)
                {
                    dataPieces.AddRange(GetIpConfigDataPieces(ip, value));
                }
            }
            else if (Manager.Network == NetworkType.DeviceNet || Manager.Network == NetworkType.ControlNet)
            {
                // The single-byte address is widened to `ushort`, so it also travels as a two-byte
                // payload. Its error text is formatted with the current culture.
                var sb = Manager.SingleByte.SingleByteAddressConfig;
                var value = sb.Data.Value;
                if (includeDefaultData || value != sb.Default.Value)
                {
                    dataPieces.Add(new DpiConfigDataPieceDownload(
                        (DpiConfigId)ParametersValueDpiAdapter.GetReadMessage(((IDsiParameterItem)sb.Parameter).InternalValue),
                        PrimitiveTypeExtensions.GetBytes((ushort)value), sb.DownloadingLine(), DescriptionHelper.ErrorWritingHeader(sb), DescriptionHelper.ErrorWritingMessage(sb, value.ToString(System.Globalization.CultureInfo.CurrentCulture)))
                    );
                }
            }

            return dataPieces;
        }

        /// <summary>
        /// Returns 0 when the manager is unsupported, and null when it is supported but nothing
        /// adds to the ratio. For example, a config-only request on a network outside the three
        /// named ones gives null. Traced for both flags: EthernetIP gives 4 + 1 + 4 = 9 and
        /// DeviceNet gives 1 + 1 + 1 = 3. A live-only request on any other network gives 1.
        /// </summary>
        public uint? GetUploadPiecemealLoadRatio(RecordTypes recordType)
        {
            if (!Manager.IsSupported)
                return 0;

            uint ratio = 0;

            // `HasFlag` is true only when every bit of the flag is set, so a combined record type
            // enables both sections.
            bool configType = recordType.HasFlag(RecordTypes.ConfigNvsData);
            bool liveType = recordType.HasFlag(RecordTypes.VolatileData);

            if (configType)
            {
                if (Manager.Network == NetworkType.EthernetIP)
                {
                    // IpAddress: 1, Subnet: 1, Gateway: 1, IPAddressSource: 1
                    ratio += 4;
                }
                else if (Manager.Network == NetworkType.DeviceNet || Manager.Network == NetworkType.ControlNet)
                {
                    // SingleByteAddress: 1
                    ratio += 1;
                }
            }

            if (liveType)
            {
                // Live requests add 1 before the network-specific counts, whatever the network.
                ratio += 1;
                if (Manager.Network == NetworkType.EthernetIP)
                {
                    // IpAddress: 1, Subnet: 1, Gateway: 1, IPAddressSource: 1
                    ratio += 4;
                }
                else if (Manager.Network == NetworkType.DeviceNet || Manager.Network == NetworkType.ControlNet)
                {
                    // SingleByteAddress: 1
                    ratio += 1;
                }
            }

            return (ratio == 0 ? (uint?)null : ratio);
        }

        /// <summary>
        /// Collects the config and/or actual values that apply to the current network and reads
        /// them in one retrying batch under `token`. The address-source values are included only
        /// when they report `IsSupported`. The IP and single-byte values are added without that
        /// check.
        /// </summary>
        public void UploadPiecemeal(TaskToken token, RecordTypes recordType)
        {
            if (!Manager.IsSupported)
                return;

            bool configType = recordType.HasFlag(RecordTypes.ConfigNvsData);
            bool liveType = recordType.HasFlag(RecordTypes.VolatileData);
            List<IChangingData> data = new List<IChangingData>();

            if (configType)
            {
                if (Manager.AddressSourceConfig.IsSupported)
                {
                    data.Add(Manager.AddressSourceConfig);
                }

                if (Manager.Network == NetworkType.EthernetIP)
                {
                    var ipv4 = Manager.Ipv4;
                    data.Add(ipv4.IPAddressConfig);
                    data.Add(ipv4.SubnetMaskConfig);
                    data.Add(ipv4.GatewayAddressConfig);
                }
                else if (Manager.Network == NetworkType.DeviceNet || Manager.Network == NetworkType.ControlNet)
                {
                    var sb = Manager.SingleByte;
                    data.Add(sb.SingleByteAddressConfig);
                }
            }
            if (liveType)
            {
                if (Manager.AddressSourceActual.IsSupported)
                {
                    data.Add(Manager.AddressSourceActual);
                }

                if (Manager.Network == NetworkType.EthernetIP)
                {
                    var ipv4 = Manager.Ipv4;
                    data.Add(ipv4.IPAddressActual);
                    data.Add(ipv4.SubnetMaskActual);
                    data.Add(ipv4.GatewayAddressActual);
                }
                else if (Manager.Network == NetworkType.DeviceNet || Manager.Network == NetworkType.ControlNet)
                {
                    var sb = Manager.SingleByte;
                    data.Add(sb.SingleByteAddressActual);
                }
            }

            // The read is skipped when no value was collected, for example when neither record
            // flag is set.
            if (data.Count > 0)
            {
                data.ReadAllRetry(token);
            }
        }

        public void SetDataFromUpload(DpiConfigParsedData data, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            throw new NotImplementedException("This adapter should only be registered with the AllUploadAdapters");
        }

        /// <summary>
        /// Produces four pieces for one IP value. Element `i` of the address's array form is
        /// written through `data.Parameters[i]`. So both the parameter list and the array must have
        /// at least four entries, and each parameter must be an `IDsiParameterItem`, or the
        /// indexing or cast throws. Every piece's error message shows the whole address.
        /// </summary>
        private List<DpiConfigDataPieceDownload> GetIpConfigDataPieces(IStdDriveIpAddressValue data, IPv4Address value)
        {
            var pieces = new List<DpiConfigDataPieceDownload>();

            var splitValue = value.ToArray();

            var basePieces = data.Parameters;
            for (int i = 0; i < 4; i++)
            {
                var basePiece = (IDsiParameterItem)basePieces[i];
                pieces.Add(new DpiConfigDataPieceDownload(
                    (DpiConfigId)ParametersValueDpiAdapter.GetReadMessage(basePiece.InternalValue),
                    PrimitiveTypeExtensions.GetBytes((ushort)splitValue[i]), data.DownloadingLine(), DescriptionHelper.ErrorWritingHeader(data), DescriptionHelper.ErrorWritingMessage(data, value.ToString()))
                );
            }

            return pieces;
        }

        /// <summary>
        /// Gives the download weight: 10 for EthernetIP and 1 for DeviceNet or ControlNet. It gives
        /// 0 when the target is unsupported or on any other network. The 10 equals the sub-token
        /// weights 1 + 3 + 3 + 3 used in `DownloadIPv4`. Both casts throw `InvalidCastException`
        /// when `target` or `data` is not the router type this adapter expects.
        /// </summary>
        public uint GetDownloadRatio(IDataManager target, RecordInfo data)
        {
            IDsiRouterClass typeTarget = (IDsiRouterClass)target;
            RouterLiveData typeData = (RouterLiveData)data;
            if (typeTarget.IsSupported)
            {
                if (typeTarget.Network == NetworkType.EthernetIP)
                {
                    return 10;
                }
                else if (typeTarget.Network == NetworkType.DeviceNet || typeTarget.Network == NetworkType.ControlNet)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Dispatches on the target's network. `Network` holds one value, so at most one of the two
        /// branches runs.
        /// </summary>
        public void Download(TaskToken token,
            IDataManager target,
            RecordInfo data)
        {
            IDsiRouterClass typeTarget = (IDsiRouterClass)target;
            RouterLiveData typeData = (RouterLiveData)data;
            if (typeTarget.IsSupported)
            {
                if (typeTarget.Network == NetworkType.EthernetIP)
                {
                    DownloadIPv4(token, typeTarget, typeData);
                }
                if (typeTarget.Network == NetworkType.DeviceNet || typeTarget.Network == NetworkType.ControlNet)
                {
                    DownloadSingleByte(token, typeTarget, typeData);
                }
            }
        }

        /// <summary>
        /// Writes the configured single-byte address with retry when the record has one.
        /// </summary>
        private void DownloadSingleByte(TaskToken token, IDsiRouterClass typeTarget, RouterLiveData typeData)
        {
            if (typeData.ConfigSingleByteAddress.IsNotNull())
            {
                typeTarget.SingleByte.SingleByteAddressConfig.WriteSource.WriteRetry(token, typeData.ConfigSingleByteAddress.Value);
            }
            else
            {
                // With nothing to write, reporting 1.0 still completes this token's share, so
                // overall progress reaches its end.
                token.Progress.Report(1.0);
            }
        }

        private void DownloadIPv4(TaskToken token, IDsiRouterClass typeTarget, RouterLiveData typeData)
        {
            // Splits progress into four weighted sub-tokens, one per write. The address source
            // goes first, then IP, gateway and subnet. Each missing value reports 1.0 on its own
            // sub-token instead of writing, so the total still completes.
            var tokens = token.Split(new List<uint> { 1, 3, 3, 3 });
            if (typeData.ConfigAddressSource.IsNotNull())
            {
                typeTarget.AddressSourceConfig.WriteSource.WriteRetry(tokens[0], typeData.ConfigAddressSource.Value);
            }
            else
            {
                tokens[0].Progress.Report(1.0);
            }
            if (typeData.ConfigIpAddress.IsNotNull())
            {
                typeTarget.Ipv4.IPAddressConfig.WriteSource.WriteRetry(tokens[1], typeData.ConfigIpAddress.Value);
            }
            else
            {
                tokens[1].Progress.Report(1.0);
            }
            if (typeData.ConfigGatewayAddress.IsNotNull())
            {
                typeTarget.Ipv4.GatewayAddressConfig.WriteSource.WriteRetry(tokens[2], typeData.ConfigGatewayAddress.Value);
            }
            else
            {
                tokens[2].Progress.Report(1.0);
            }
            if (typeData.ConfigSubnetMask.IsNotNull())
            {
                typeTarget.Ipv4.SubnetMaskConfig.WriteSource.WriteRetry(tokens[3], typeData.ConfigSubnetMask.Value);
            }
            else
            {
                tokens[3].Progress.Report(1.0);
            }
        }
    }

    /// <summary>
    /// Holds the config and actual IPv4 values for a router, built from catalog parameter sets. It
    /// also exposes the node-address range, from a parameterless `IPv4Address` up to
    /// 255.255.255.255.
    /// </summary>
    internal class DsiIpv4 : IStdDriveIpv4
    {
        public IDsiRouterClass Manager { get; private set; }

        /// <summary>
        /// Explicit interface member that returns the same manager, typed as the standard router
        /// interface.
        /// </summary>
        IStdDriveRouterClass IStdDriveIpv4.Manager
        {
            get { return Manager; }
        }

        /// <summary>
        /// Each value receives the manager, a key name, a resource description and the matching
        /// catalog parameter set. The config and actual values use separate parameter sets.
        /// </summary>
        public DsiIpv4(IDsiRouterClass manager, RouterCatalogData catalogData)
        {
            Manager = manager;

            MinNodeAddress = new IPv4Address();
            MaxNodeAddress = new IPv4Address(255, 255, 255, 255);

            IPAddressConfig = new DsiIPAddressValue(manager, "IPAddress", Properties.Resources.Desc_Router_IPAddr, catalogData.IPAddressParameters);
            IPAddressActual = new DsiIPAddressValue(manager, "ActualIPAddress", Properties.Resources.Desc_Router_ActualIPAddr, catalogData.ActualIPAddressParameters);

            SubnetMaskConfig = new DsiIPAddressValue(manager, "SubnetMask", Properties.Resources.Desc_Router_SubnetMask, catalogData.SubnetAddressParameters);
            SubnetMaskActual = new DsiIPAddressValue(manager, "ActualSubnetMask", Properties.Resources.Desc_Router_SubnetMaskActual, catalogData.ActualSubnetAddressParameters);

            GatewayAddressConfig = new DsiIPAddressValue(manager, "Gateway", Properties.Resources.Desc_Router_GatewayAddr, catalogData.GatewayAddressParameters);
            GatewayAddressActual = new DsiIPAddressValue(manager, "ActualGateway", Properties.Resources.Desc_Router_GatewayActualAddr, catalogData.ActualGatewayAddressParameters);
        }

        public IStdDriveIpAddressValue GatewayAddressActual { get; private set; }

        public IStdDriveIpAddressValue GatewayAddressConfig { get; private set; }

        public IStdDriveIpAddressValue IPAddressActual { get; private set; }

        public IStdDriveIpAddressValue IPAddressConfig { get; private set; }

        public IPv4Address MaxNodeAddress { get; private set; }

        public IPv4Address MinNodeAddress { get; private set; }

        public IStdDriveIpAddressValue SubnetMaskActual { get; private set; }

        public IStdDriveIpAddressValue SubnetMaskConfig { get; private set; }

        /// <summary>
        /// Copies a record's address values into this object, with `SetDataOrDefault` handling null
        /// record fields. The config values are applied when `stopOnFailure` is false, or when the
        /// record carries a config address source. The actual values depend only on the
        /// `VolatileData` flag. The address source itself is not set here.
        /// </summary>
        internal void SetLiveData(RouterLiveData data, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            bool configType = data.RecordType.HasFlag(RecordTypes.ConfigNvsData);
            bool liveType = data.RecordType.HasFlag(RecordTypes.VolatileData);
            bool stopOnFailure = options.HasAnyFlag(SetLiveDataOptions.None);

            // With `stopOnFailure` set and no config address source in the record, all three
            // config values are left unchanged.
            if (configType && (!stopOnFailure || data.ConfigAddressSource.HasValue))
            {
                IPAddressConfig.SetDataOrDefault(data.ConfigIpAddress, options, utcTimeStamp, updater);
                SubnetMaskConfig.SetDataOrDefault(data.ConfigSubnetMask, options, utcTimeStamp, updater);
                GatewayAddressConfig.SetDataOrDefault(data.ConfigGatewayAddress, options, utcTimeStamp, updater);
            }
            if (liveType)
            {
                IPAddressActual.SetDataOrDefault(data.ActualIpAddress, options, utcTimeStamp, updater);
                SubnetMaskActual.SetDataOrDefault(data.ActualSubnetMask, options, utcTimeStamp, updater);
                GatewayAddressActual.SetDataOrDefault(data.ActualGatewayAddress, options, utcTimeStamp, updater);
            }
        }

        /// <summary>
        /// Fills the record from this object's values for the requested record types. Record fields
        /// belonging to types that were not requested keep whatever they held before. The address
        /// source is not written here.
        /// </summary>
        internal void GetLiveData(RouterLiveData data, RecordTypes loadTypes, GetLiveDataOptions options)
        {
            bool configType = loadTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool liveType = loadTypes.HasFlag(RecordTypes.VolatileData);

            if (configType)
            {
                data.ConfigIpAddress = IPAddressConfig.GetDataOrNullIfDefaultStruct(options);
                data.ConfigSubnetMask = SubnetMaskConfig.GetDataOrNullIfDefaultStruct(options);
                data.ConfigGatewayAddress = GatewayAddressConfig.GetDataOrNullIfDefaultStruct(options);
            }
            if (liveType)
            {
                data.ActualIpAddress = IPAddressActual.GetDataOrNullIfDefaultStruct(options);
                data.ActualSubnetMask = SubnetMaskActual.GetDataOrNullIfDefaultStruct(options);
                data.ActualGatewayAddress = GatewayAddressActual.GetDataOrNullIfDefaultStruct(options);
            }
        }
    }
}
