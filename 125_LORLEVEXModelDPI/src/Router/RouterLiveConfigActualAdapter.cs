/*
 * Adapts a router manager to the live config/actual and live cache interfaces, sending every read
 * and write through Manager. GetData takes the manager's live record and then strips fields: it
 * clears address values whose address source is not the switches, and it clears the network
 * status. SetData forwards a record unchanged apart from forcing SkipMissingData. GetUploadRatio
 * weighs the router by network type. UploadActuals and UploadConfigs gather only the supported
 * parameters and read them with retries. GetActualConfigSwapped builds a fresh record with the
 * config and actual values exchanged.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using System.Collections.Generic;

namespace LORLEVEX.Model.DPI.Router
{
    /// <summary> Adapts dpi or standard drive router to interface ILiveConfigActualAdapter </summary>
    public class RouterLiveConfigActualAdapter : ILiveConfigActualAdapter, ILiveCacheAdapter
    {
        /// <summary> Gets the router that is adapted </summary>
        public IDpiRouterClass Manager { get; }

        /// <summary> Initializes a new instance of the <see cref="RouterLiveConfigActualAdapter"/> class. </summary>
        /// <param name="manager">The router or standard drive router.</param>
        public RouterLiveConfigActualAdapter(IDpiRouterClass manager) { Manager = manager; }

        /// <summary>
        /// Get Router live data.
        /// </summary>
        /// <param name="loadTypes">Record types to be loaded, live or non-live or both</param>
        /// <param name="options">Get data options</param>
        /// <returns>RouterLiveData</returns>
        public RecordInfo GetData(RecordTypes loadTypes, GetLiveDataOptions options)
        {
            options |= GetLiveDataOptions.None;
            RouterLiveData data = Manager.GetLiveData(loadTypes, options);
            // No record from the manager means there is nothing to adapt, so the caller gets null.
            if (data.IsNull())
                return null;
            // A record whose actual address source equals the enum value cast from -1 is also
            // returned as null rather than filtered.
            if (data.ActualAddressSource == (StdDrive.Router.AddressSource)(-1))
                return null;
            // The config address fields are only filtered when config data was requested.
            if (loadTypes.HasFlag(RecordTypes.ConfigNvsData))
            {
                // A null config source leaves the config address fields as read.
                if (data.ConfigAddressSource != null)
                {
                    // Any known source other than Switches clears all four config address values,
                    // so the record keeps config addresses only when they come from the switches.
                    if (data.ConfigAddressSource != StdDrive.Router.AddressSource.Switches)
                    {
                        data.ConfigSingleByteAddress = null;
                        data.ConfigIpAddress = null;
                        data.ConfigSubnetMask = null;
                        data.ConfigGatewayAddress = null;
                    }
                }
            }

            // The actual side follows the same switch rule as the config side, but only when
            // volatile data was requested.
            if (loadTypes.HasFlag(RecordTypes.VolatileData))
            {
                if (data.ActualAddressSource != null)
                {
                    if (data.ActualAddressSource != StdDrive.Router.AddressSource.Switches)
                    {
                        data.ActualSingleByteAddress = null;
                        data.ActualIpAddress = null;
                        data.ActualSubnetMask = null;
                        data.ActualGatewayAddress = null;
                    }
                }
                // The actual address source is dropped when the manager's config address source
                // parameter is unsupported; the actual parameter's own support is not checked
                // here.
                if (!Manager.AddressSourceConfig.IsSupported)
                    data.ActualAddressSource = null;
            }
            // Network status is cleared on every returned record, whatever record types were asked
            // for.
            data.NetworkStatus = null;
            return data;
        }

        /// <summary>
        /// Set Router data.
        /// </summary>
        /// <param name="recordData">Record to be stored to DPI Inverter</param>
        /// <param name="options">Set data options</param>
        /// <param name="utcTimeStamp">Sets all parameters read to the UTC date time stamp</param>
        /// <param name="updater">Optional: updater if none pass as null</param>
        public void SetData(RecordInfo recordData, SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            RouterLiveData data = (RouterLiveData)recordData;
            // SkipMissingData is OR-ed into whatever options the caller passed, so it is always
            // set on the call to the manager.
            options |= SetLiveDataOptions.SkipMissingData;
            Manager.SetLiveData(data, options, utcTimeStamp, updater);
        }

        /// <summary>
        /// Get Router upload ratio.
        /// </summary>
        /// <returns>Upload Ratio</returns>
        public uint GetUploadRatio()
        {
            // The weight depends only on the network type. For example, EthernetIP gives 4,
            // DeviceNet or ControlNet gives 1, and any other network or an unsupported router
            // gives 0.
            if (!Manager.IsSupported)
                return 0;
            uint uploadRatio = 0;

            if (Manager.Network == StdDrive.Router.NetworkType.EthernetIP)
            {
                uploadRatio += 4;
            }
            else if (Manager.Network == StdDrive.Router.NetworkType.DeviceNet || Manager.Network == StdDrive.Router.NetworkType.ControlNet)
            {
                uploadRatio += 1;
            }
            return uploadRatio;
        }

        /// <summary>
        /// Upload Router Actuals.
        /// </summary>
        /// <param name="token">Task token hold token and progress</param>
        public void UploadActuals(TaskToken token)
        {
            RouterLiveData upload = new RouterLiveData();        
            // An unsupported router still reports progress of 1 before returning, so the task is
            // shown as finished without any reads.
            if (!Manager.IsSupported)
            {
                token.Progress.Report(1);
                return;
            }
            List<IChangingData> changingData = new List<IChangingData>();
            // Each parameter joins the list only if it is supported, so the list may end up empty.
            if (Manager.AddressSourceActual.IsSupported)
                changingData.Add(Manager.AddressSourceActual);

            // The IPv4 group and the single-byte group can each be null, so they are checked
            // before their members are touched.
            if (Manager.Ipv4.IsNotNull())
            {
                if (Manager.Ipv4.IPAddressActual.IsSupported)
                    changingData.Add(Manager.Ipv4.IPAddressActual);
                if (Manager.Ipv4.SubnetMaskActual.IsSupported)
                    changingData.Add(Manager.Ipv4.SubnetMaskActual);
                if (Manager.Ipv4.GatewayAddressActual.IsSupported)
                    changingData.Add(Manager.Ipv4.GatewayAddressActual);
            }
            if (Manager.SingleByte.IsNotNull())
            {
                if (Manager.SingleByte.SingleByteAddressActual.IsSupported)
                    changingData.Add(Manager.SingleByte.SingleByteAddressActual);
            }
            // All collected actual parameters are read in one batch under the task token.
            changingData.ReadAllRetry(token);
        }

        /// <summary>
        /// Upload Router Configurations.
        /// </summary>
        /// <param name="token">Task token hold token and progress</param>
        public void UploadConfigs(TaskToken token)
        {
            RouterLiveData upload = new RouterLiveData();
            if (!Manager.IsSupported)
            {
                token.Progress.Report(1);
                return;
            }
            List<IChangingData> changingData = new List<IChangingData>();
            // This mirrors UploadActuals but collects the config parameters instead of the actual
            // ones.
            if (Manager.AddressSourceConfig.IsSupported)
                changingData.Add(Manager.AddressSourceConfig);

            if (Manager.Ipv4.IsNotNull())
            {
                if (Manager.Ipv4.IPAddressConfig.IsSupported)
                    changingData.Add(Manager.Ipv4.IPAddressConfig);
                if (Manager.Ipv4.SubnetMaskConfig.IsSupported)
                    changingData.Add(Manager.Ipv4.SubnetMaskConfig);
                if (Manager.Ipv4.GatewayAddressConfig.IsSupported)
                    changingData.Add(Manager.Ipv4.GatewayAddressConfig);
            }
            if (Manager.SingleByte.IsNotNull())
            {
                if (Manager.SingleByte.SingleByteAddressConfig.IsSupported)
                    changingData.Add(Manager.SingleByte.SingleByteAddressConfig);
            }
            // The collected config parameters are read in one batch under the same token.
            changingData.ReadAllRetry(token);
        }

        /// <summary>
        /// Swaps Actuals to Configs and Configs to  Actuals of record 
        /// </summary>
        /// <param name="record">Record to be swapped</param>
        /// <returns>Swapped record</returns>
        public RecordInfo GetActualConfigSwapped(RecordInfo record)
        {
            Guard.ArgumentNotNull(record, nameof(record));
            RouterLiveData data = (RouterLiveData)record;
            // The result is a new record, so the input record is left unchanged.
            RouterLiveData swapData = new RouterLiveData();
            swapData.Version = data.Version;
            // Record type flags are mapped across, ConfigNvsData to VolatileData and VolatileData
            // to ConfigNvsData, so a record holding both keeps both.
            if (data.RecordType.HasFlag(RecordTypes.ConfigNvsData))
                swapData.RecordType |= RecordTypes.VolatileData;
            if (data.RecordType.HasFlag(RecordTypes.VolatileData))
                swapData.RecordType |= RecordTypes.ConfigNvsData;

            // Each address value moves to the opposite side; network status is not copied.
            swapData.ActualAddressSource = data.ConfigAddressSource;
            swapData.ConfigAddressSource = data.ActualAddressSource;

            swapData.ActualIpAddress = data.ConfigIpAddress;
            swapData.ConfigIpAddress = data.ActualIpAddress;

            swapData.ActualSubnetMask = data.ConfigSubnetMask;
            swapData.ConfigSubnetMask = data.ActualSubnetMask;

            swapData.ActualGatewayAddress = data.ConfigGatewayAddress;
            swapData.ConfigGatewayAddress = data.ActualGatewayAddress;

            swapData.ActualSingleByteAddress = data.ConfigSingleByteAddress;
            swapData.ConfigSingleByteAddress = data.ActualSingleByteAddress;
            // As in GetData, the source is dropped when the config address source parameter is
            // unsupported, but here it is the config side of the swapped record that is cleared.
            if (!Manager.AddressSourceConfig.IsSupported)
                swapData.ConfigAddressSource = null;
            return swapData;
        }
    }
}
