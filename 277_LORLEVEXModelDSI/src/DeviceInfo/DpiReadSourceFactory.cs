using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    /// <summary>
    /// Defines an object that gets read sources through the DPI protocol.
    /// </summary>
    public class DpiReadSourceFactory : IReadSourceFactory
    {
        #region IStatusTextReaderFactory methods

        /// <summary>
        /// Gets the DPI implementation of a status text reader.
        /// </summary>
        /// <param name="owner">The owning device.</param>
        /// <returns>The reader.</returns>
        public IReadable GetStatusTextReader(IDsiStatusText owner)
        {
            // The owner's Manager is read without a check, so it must be set before a reader is
            // requested.
            return new StatusTextDpiAdapter(owner, owner.Manager.Connection);
        }

        #endregion

        #region ISeriesNumberFactory methods

        /// <summary>
        /// Gets the DPI implementation of a series number reader.
        /// </summary>
        /// <param name="owner">The owner of the reader.</param>
        /// <returns>The DPI implementation.</returns>
        public IReadable GetSeriesNumberReader(IStdDriveSeriesNumber owner)
        {
            return new SeriesNumberDpiAdapter(owner, owner.Manager.Connection);
        }

        #endregion

        #region IResetToDefaultsFactory methods

        /// <summary>
        /// Gets the DPI implementation of a reset to defaults reader.
        /// </summary>
        /// <param name="owner">The owner of the reader.</param>
        /// <returns>The DPI implementation.</returns>
        public IWritable<bool> GetResetToDefaultsReaderWriter(IDsiResetToDefaults owner)
        {
            return new ResetToDefaultsAdapter(owner, owner.Manager.Connection);
        }

        #endregion

        #region IDsiSupportBitsFactory methods

        /// <summary>
        /// Gets the DPI implementation of a class support bits reader.
        /// </summary>
        /// <param name="owner">The owner of the reader.</param>
        /// <returns>The DPI implementation.</returns>
        public IReadable GetSupportBitsReader(IDsiSupportBits owner)
        {
            return new SupportBitsDpiAdapter(owner, owner.Manager.Connection);
        }

        #endregion

        #region IDsiExtendedSupportBitsFactory methods

        /// <summary>
        /// Gets the DPI implementation of a class extended support bits reader.
        /// </summary>
        /// <param name="owner">The owner of the reader.</param>
        /// <returns>The DPI implementation.</returns>
        public IReadable GetExtSupportBitsReader(IDsiExtendedSupportBits owner)
        {
            return new ExtendedSupportBitsDpiAdapter(owner, owner.Manager.Connection);
        }

        #endregion

        #region IAdcConfigSigFactory methods

        /// <summary>
        /// Gets the DPI implementation of an ADC configuration signature reader/writer.
        /// </summary>
        /// <param name="owner">The owner of the reader.</param>
        /// <returns>The DPI implementation.</returns>
        public IWritable<AdcConfigSigValue> GetAdcConfigSigReaderWriter(IStdDriveAdcConfigSignatureValue owner)
        {
            return new AdcConfigSigDpiAdapter(owner, owner.Manager.Connection);
        }

        #endregion

        #region ILiveNvsCrcFactory methods

        /// <summary>
        /// Gets the DPI implementation of an live NVS CRC reader.
        /// </summary>
        /// <param name="owner">The owner of the reader.</param>
        /// <returns>The DPI implementation.</returns>
        public IReadable GetNvsCrcReader(IDsiNVSCRC owner)
        {
            return new NvsCrcDpiAdapter(owner, owner.Manager.Connection);
        }

        #endregion

        #region IStdDriveDeviceDetailsFactory methods

        /// <summary>
        /// Gets the DPI implementation of device details reader.
        /// </summary>
        /// <param name="owner">The owner of the reader.</param>
        /// <returns>The DPI implementation.</returns>
        public IReadable GetDeviceDetailsReader(IStdDriveDeviceDetailsValue owner)
        {
            // This adapter chooses for itself at read time between the DPI extension path and
            // reading the parts one by one.
            return new DeviceDetailsDpiAdapter(owner, owner.Manager.Connection);
        }

        #endregion

        #region IStdDrivePowerCycleDeviceFactory methods

        /// <summary>
        /// Gets the DPI implementation of a power cycle writer.
        /// </summary>
        /// <param name="owner">The owner of the writer.</param>
        /// <returns>The DPI implementation.</returns>
        public IWritable<bool> GetPowerCycleWriter(IStdDrivePowerCycleDevice owner)
        {
            return new PowerCycleDpiAdapter(owner, owner.Manager.Connection);
        }

        #endregion

        #region ITestConnectionAdapterFactory Members

        /// <summary>
        /// Gets an adapter used to test the communications medium in
        /// preparation to load a switch database.
        /// <param name="owner">The owner of the adapter.</param>
        /// </summary>
        /// <returns>An object that tests the connection.</returns>
        public ITestConnectionAdapter GetTestConnection(IDsiDeviceInfoClass owner)
        {
            // Unlike the other adapters, this one takes only the owner and gets no connection from
            // the factory.
            return new TestConnectionDpiAdapter(owner);
        }

        #endregion
    }
}
