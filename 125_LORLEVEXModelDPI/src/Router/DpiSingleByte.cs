namespace LORLEVEX.Model.DPI.Router
{
    using Core;
    using Properties;
    using StdDrive.Router;
    using System;
    using Utilities;

    /// <summary>
    /// Single-byte node address counterpart of DpiIpv4, with one configured and one actual value.
    /// </summary>
    internal class DpiSingleByte : IStdDriveSingleByte
    {
        #region Public Constructors

        public DpiSingleByte(
            IDpiRouterClass manager,
            RouterCatalogData catalogData)
        {
            this.Manager = manager;

            this.SingleByteAddressConfig = new DpiByteAddressValue(
                manager,
                "SingleByteAddress",
                Resources.Desc_RouterByteAddr,
                catalogData.ConfigSingleByteParameter);
            this.SingleByteAddressActual = new DpiByteAddressValue(
                manager,
                "ActualSingleByteAddress",
                Resources.Desc_RouterActualByteAddr,
                catalogData.ActualSingleByteParameter);

            // From version 1 on, the range is the first byte of the definition's min and max
            // addresses. Before that it comes from the config parameter's limits, so the config
            // value has to be built first.
            if( manager.DefinitionData.Version > Math2.Version0)
            {
                this.MinNodeAddress = manager.DefinitionData.MinAddress[0];
                this.MaxNodeAddress = manager.DefinitionData.MaxAddress[0];
            }
            else
            {
                // These casts assume Minimum and Maximum return Datum<byte>; any other type
                // throws.
                this.MinNodeAddress = ((Datum<byte>)this.SingleByteAddressConfig.Minimum).Value;
                this.MaxNodeAddress = ((Datum<byte>)this.SingleByteAddressConfig.Maximum).Value;
            }
        }

        #endregion

        #region IStdDriveSingleByte Members

        /// <summary>
        /// Gets the manager for this instance.
        /// </summary>
        public IStdDriveRouterClass Manager { get; private set; }

        /// <summary>
        /// Gets the maximum node address value.
        /// </summary>
        public byte MaxNodeAddress { get; private set; }

        /// <summary>
        /// Gets the minimum node address value.
        /// </summary>
        public byte MinNodeAddress { get; private set; }

        /// <summary>
        /// Gets the actual single byte address of the processor.
        /// </summary>
        public IStdDriveByteAddressValue SingleByteAddressActual { get; private set; }

        /// <summary>
        /// The single byte address assigned to the networked device.
        /// </summary>
        public IStdDriveByteAddressValue SingleByteAddressConfig { get; private set; }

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
            bool settingConfig = data.RecordType.HasFlag(RecordTypes.ConfigNvsData);
            bool settingActual = data.RecordType.HasFlag(RecordTypes.VolatileData);
            bool forcingAll = options.HasAnyFlag(SetLiveDataOptions.None);

            if (settingConfig)
            {
                // The same address-source guard as DpiIpv4: an absolute set without an address
                // source leaves the config address untouched.
                if (!forcingAll || data.ConfigAddressSource.HasValue)
                {
                    this.SingleByteAddressConfig.SetDataOrDefault(data.ConfigSingleByteAddress, options, utcTimeStamp, updater);
                }
            }

            if (settingActual)
            {
                this.SingleByteAddressActual.SetDataOrDefault(data.ActualSingleByteAddress, options, utcTimeStamp, updater);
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
                data.ConfigSingleByteAddress = this.SingleByteAddressConfig.GetDataOrNullIfDefaultStruct(options);
            }

            if (gettingActual)
            {
                data.ActualSingleByteAddress = this.SingleByteAddressActual.GetDataOrNullIfDefaultStruct(options);
            }
        }
    }
}
