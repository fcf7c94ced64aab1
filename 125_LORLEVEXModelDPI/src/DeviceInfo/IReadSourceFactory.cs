/*
 * Supplies the source behind each device-info value, and every method takes the value object that
 * owns the returned source. Values derived from IWritableData, such as user text and tech support
 * text, get an IWritable of their data type; read-only values get a plain IReadable.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using System;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
  public interface IReadSourceFactory
  {
    IReadable GetSupportBitsReader(IDpiSupportBitsValue owner);

    IReadable GetExtSupportBitsReader(IDpiExtendedSupportBitsValue owner);

    IWritable<String> GetUserTextReaderWriter(IDpiUserTextValue owner);

    IWritable<AdcConfigSigValue> GetAdcConfigSigReaderWriter(IStdDriveAdcConfigSignatureValue owner);

    IReadable GetNvsCrcReader(IDpiNvsCrcValue owner);

    IReadable GetDateOfManufactureReader(IDpiDateOfManufactureValue owner);

    IReadable GetDeviceDetailsReader(IStdDriveDeviceDetailsValue owner);

    IReadable GetLgcStsRedefinitionReader(IDpiLgcStsRedefinitionValue owner);

    IReadable GetSerialNumberReader(IDpiSerialNumberValue owner);

    IReadable GetStatusTextReader(IDpiStatusTextValue owner);

    IReadable GetStatusBitsReader(IDpiStatusBitsValue owner);

    IReadable GetSeriesNumberReader(IStdDriveSeriesNumber owner);

    /// <summary>
    /// Both tech support text methods take the same interface type, so only the method chosen
    /// decides whether text 1 or text 2 is served.
    /// </summary>
    IWritable<String> GetTechSupportText1Reader(IDpiTechSupportTextValue owner);

    IWritable<String> GetTechSupportText2Reader(IDpiTechSupportTextValue owner);

    IWritable<Boolean> GetPowerCycleWriter(IStdDrivePowerCycleDevice owner);

    IReadable GetProtectionModeValueReader(IDpiProtectionModeValue owner);

    /// <summary>
    /// The test connection adapter is built for the whole device-info class, not for a single
    /// value.
    /// </summary>
    ITestConnectionAdapter GetTestConnection(IDpiDeviceInfoClass owner);
  }
}
