namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using Core;
    using StdDrive;
    using StdDrive.DeviceInfo;

    /// <summary>
    /// Provides read sources for objects created by the
    /// dependent dsi device info class.
    /// </summary>
    public interface IReadSourceFactory
    {
        /// <summary>
        /// Gets a reader for the <see cref="IDsiStatusText"/>.
        /// </summary>
        /// <param name="owner">The value object to use with the reader.</param>
        /// <returns>A new reader object.</returns>
        IReadable GetStatusTextReader(
            IDsiStatusText owner);

        /// <summary>
        /// Gets a reader for the <see cref="IStdDriveSeriesNumber"/>.
        /// </summary>
        /// <param name="owner">The value object to use with the reader.</param>
        /// <returns>A new reader object.</returns>
        IReadable GetSeriesNumberReader(
            IStdDriveSeriesNumber owner);

        /// <summary>
        /// Gets a reader for the <see cref="IDsiResetToDefaults"/>.
        /// </summary>
        /// <param name="owner">The value object to use with the reader.</param>
        /// <returns>A new reader object.</returns>
        IWritable<bool> GetResetToDefaultsReaderWriter(
            IDsiResetToDefaults owner);

        /// <summary>
        /// Gets a reader for the <see cref="IDsiSupportBits"/>.
        /// </summary>
        /// <param name="owner">The value object to use with the reader.</param>
        /// <returns>A new reader object.</returns>
        IReadable GetSupportBitsReader(
            IDsiSupportBits owner);

        /// <summary>
        /// Gets a reader for the <see cref="IDsiExtendedSupportBits"/>.
        /// </summary>
        /// <param name="owner">The value object to use with the reader.</param>
        /// <returns>A new reader object.</returns>
        IReadable GetExtSupportBitsReader(
            IDsiExtendedSupportBits owner);

        /// <summary>
        /// Returns a reader and writer for the ADC configuration signature. Unlike the other
        /// members here, this one can also write the value back.
        /// </summary>
        IWritable<AdcConfigSigValue> GetAdcConfigSigReaderWriter(
            IStdDriveAdcConfigSignatureValue owner);

        /// <summary>
        /// Gets a reader for the <see cref="IDsiNVSCRC"/>.
        /// </summary>
        /// <param name="owner">The value object to use with the reader.</param>
        /// <returns>A new reader object.</returns>
        IReadable GetNvsCrcReader(
            IDsiNVSCRC owner);

        /// <summary>
        /// Gets a reader for the <see cref="IStdDriveDeviceDetailsValue"/>.
        /// </summary>
        /// <param name="owner">The value object to use with the reader.</param>
        /// <returns>A new reader object.</returns>
        IReadable GetDeviceDetailsReader(
            IStdDriveDeviceDetailsValue owner);

        /// <summary>
        /// Gets a writer for the <see cref="IStdDrivePowerCycleDevice"/>.
        /// </summary>
        /// <param name="owner">The value object to use with the writer.</param>
        /// <returns>A new writer object.</returns>
        IWritable<bool> GetPowerCycleWriter(
            IStdDrivePowerCycleDevice owner);

        /// <summary>
        /// Gets a new object that can perform the test connection method.
        /// </summary>
        ITestConnectionAdapter GetTestConnection(
            IDsiDeviceInfoClass owner);
    }
}
