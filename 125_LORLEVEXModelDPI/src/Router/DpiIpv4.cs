namespace LORLEVEX.Model.DPI.Router
{
    using Core;
    using Properties;
    using StdDrive.Router;
    using System;
    using Utilities;

    /// <summary>
    /// Groups the configured and actual IPv4 address, subnet mask and gateway of a router, and
    /// copies them to and from live data records.
    /// </summary>
    internal class DpiIpv4 : IStdDriveIpv4
    {
        #region Public Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="DpiIpv4"/> class.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="catalogData">The catalog data.</param>
        public DpiIpv4(
            IDpiRouterClass manager,
            RouterCatalogData catalogData)
        {
            this.Manager = manager;

            if (manager.DefinitionData.Version > Math2.Version0)
            {
                this.MinNodeAddress = new IPv4Address( manager.DefinitionData.MinAddress);
                this.MaxNodeAddress = new IPv4Address( manager.DefinitionData.MaxAddress);
            }
            else
            {
                this.MinNodeAddress = new IPv4Address(0,0,0,0);
                this.MaxNodeAddress = new IPv4Address(255,255,255,255);
            }

            this.IPAddressConfig = new DpiIPAddressValue(
                manager,
                "IPAddress",
                Resources.Desc_RouterIPAddr,
                catalogData.IPAddressParameters);
            this.IPAddressActual = new DpiIPAddressValue(
                manager,
                "ActualIPAddress",
                Resources.Desc_RouterActualIPAddr,
                catalogData.ActualIPAddressParameters);
            this.SubnetMaskConfig = new DpiIPAddressValue(
                manager,
                "SubnetMask",
                Resources.Desc_Router_SubnetMask,
                catalogData.SubnetAddressParameters);
            this.SubnetMaskActual = new DpiIPAddressValue(
                manager,
                "ActualSubnetMask",
                Resources.Desc_Router_SubnetMaskActual,
                catalogData.ActualSubnetAddressParameters);
            this.GatewayAddressConfig = new DpiIPAddressValue(
                manager,
                "Gateway",
                Resources.Desc_Router_GatewayAddr,
                catalogData.GatewayAddressParameters);
            this.GatewayAddressActual = new DpiIPAddressValue(
                manager,
                "ActualGateway",
                Resources.Desc_Router_GatewayActualAddr,
                catalogData.ActualGatewayAddressParameters);
        }

        #endregion

        #region IStdDriveIpv4 Members

        /// <summary>
        /// Gets the actual gateway address of the processor.
        /// </summary>
        public IStdDriveIpAddressValue GatewayAddressActual { get; private set; }

        /// <summary>
        /// The gateway ip address.
        /// </summary>
        public IStdDriveIpAddressValue GatewayAddressConfig { get; private set; }

        /// <summary>
        /// Gets the actual ip address of the module.
        /// </summary>
        public IStdDriveIpAddressValue IPAddressActual { get; private set; }

        /// <summary>
        /// The IP address of the Ethernet module.
        /// </summary>
        public IStdDriveIpAddressValue IPAddressConfig { get; private set; }

        /// <summary>
        /// Gets the manager for this instance.
        /// </summary>
        public IStdDriveRouterClass Manager { get; private set; }

        /// <summary>
        /// Gets the maximum node address value.
        /// </summary>
        public IPv4Address MaxNodeAddress { get; private set; }

        /// <summary>
        /// Gets the minimum node address value.
        /// </summary>
        public IPv4Address MinNodeAddress { get; private set; }

        /// <summary>
        /// Gets the actual subnet mask of the processor.
        /// </summary>
        public IStdDriveIpAddressValue SubnetMaskActual { get; private set; }

        /// <summary>
        /// The subnet mask for the Ethernet Module.
        /// </summary>
        public IStdDriveIpAddressValue SubnetMaskConfig { get; private set; }

        #endregion

        /// <summary>
        /// Sets the live data instance. 
        /// </summary>
        /// <param name="data">The data to set.</param>
        /// <param name="options">How to set the data (absolutes or differences).</param>
        /// <param name="utcTimeStamp">The timestamp associated with the data.</param>
        /// <param name="updater">The update grouping mechanism</param>
        internal void SetLiveData(
            RouterLiveData data,
            SetLiveDataOptions options,
            DateTime utcTimeStamp,
            UpdatedDataSet updater)
        {
            // A record can carry config, actual, or both, and each flag is handled on its own.
            bool settingConfig = data.RecordType.HasFlag(RecordTypes.ConfigNvsData);
            bool settingActual = data.RecordType.HasFlag(RecordTypes.VolatileData);
            bool forcingAll = options.HasAnyFlag(SetLiveDataOptions.None);

            if (settingConfig)
            {
                // On an absolute set, config fields are applied only when the record also has an
                // address source. Otherwise an absolute set would reset them to defaults from a
                // record that never carried them.
                if (!forcingAll || data.ConfigAddressSource.HasValue)
                {
                    this.IPAddressConfig.SetDataOrDefault(data.ConfigIpAddress, options, utcTimeStamp, updater);
                    this.SubnetMaskConfig.SetDataOrDefault(data.ConfigSubnetMask, options, utcTimeStamp, updater);
                    this.GatewayAddressConfig.SetDataOrDefault(data.ConfigGatewayAddress, options, utcTimeStamp, updater);
                }
            }

            if (settingActual)
            {
                // Actual values are always applied when flagged, with no check on the address
                // source.
                this.IPAddressActual.SetDataOrDefault(data.ActualIpAddress, options, utcTimeStamp, updater);

                this.SubnetMaskActual.SetDataOrDefault(data.ActualSubnetMask, options, utcTimeStamp, updater);

                this.GatewayAddressActual.SetDataOrDefault(data.ActualGatewayAddress, options, utcTimeStamp, updater);
            }
        }

        /// <summary>
        /// Gets the live data instance.
        /// </summary>
        /// <param name="data">The message to get.</param>
        /// <param name="loadTypes">The instances to get.</param>
        /// <param name="options">How to set the data (absolutes or differences)</param>
        internal void GetLiveData(
            RouterLiveData data,
            RecordTypes loadTypes,
            GetLiveDataOptions options)
        {
            bool gettingConfig = loadTypes.HasFlag(RecordTypes.ConfigNvsData);
            bool gettingActual = loadTypes.HasFlag(RecordTypes.VolatileData);

            if (gettingConfig)
            {
                // Values equal to the default struct may come back as null, depending on the
                // options, so unchanged fields can be left out of the record.
                data.ConfigIpAddress = this.IPAddressConfig.GetDataOrNullIfDefaultStruct(options);
                data.ConfigSubnetMask = this.SubnetMaskConfig.GetDataOrNullIfDefaultStruct(options);
                data.ConfigGatewayAddress = this.GatewayAddressConfig.GetDataOrNullIfDefaultStruct(options);
            }

            if (gettingActual)
            {
                data.ActualIpAddress = this.IPAddressActual.GetDataOrNullIfDefaultStruct(options);
                data.ActualSubnetMask = this.SubnetMaskActual.GetDataOrNullIfDefaultStruct(options);
                data.ActualGatewayAddress = this.GatewayAddressActual.GetDataOrNullIfDefaultStruct(options);
            }
        }
    }
}
