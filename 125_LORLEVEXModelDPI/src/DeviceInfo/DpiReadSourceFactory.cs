/*
 * Builds the DPI-specific read and write adapters for device-info values, handing each adapter its
 * owner value and the connection of that owner's manager. Each call returns a new adapter, and the
 * factory keeps no state, so callers hold on to the instance they need. Most methods return
 * read-only IReadable adapters, while user text, the ADC configuration signature, both technical
 * support texts and power cycle get IWritable adapters.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
	public class DpiReadSourceFactory : IReadSourceFactory
	{
		public IReadable GetSupportBitsReader(IDpiSupportBitsValue owner)
		{
			return new SupportBitsDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetExtSupportBitsReader(IDpiExtendedSupportBitsValue owner)
		{
			return new ExtendedSupportBitsDpiAdapter(owner, owner.Manager.Connection);
		}

		public IWritable<string> GetUserTextReaderWriter(IDpiUserTextValue owner)
		{
			return new UserTextDpiAdapter(owner, owner.Manager.Connection);
		}

		/// <summary>
		/// Writable adapter typed by the same AdcConfigSigValue pair of Guid and validity flag that
		/// the signature value stores.
		/// </summary>
		public IWritable<AdcConfigSigValue> GetAdcConfigSigReaderWriter(IStdDriveAdcConfigSignatureValue owner)
		{
			return new AdcConfigSigDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetNvsCrcReader(IDpiNvsCrcValue owner)
		{
			return new NvsCrcDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetDateOfManufactureReader(IDpiDateOfManufactureValue owner)
		{
			return new DateOfManufactureDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetDeviceDetailsReader(IStdDriveDeviceDetailsValue owner)
		{
			return new DeviceDetailsDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetLgcStsRedefinitionReader(IDpiLgcStsRedefinitionValue owner)
		{
			return new LgcStsRedefDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetSerialNumberReader(IDpiSerialNumberValue owner)
		{
			return new SerialNumberDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetStatusTextReader(IDpiStatusTextValue owner)
		{
			return new StatusTextDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetStatusBitsReader(IDpiStatusBitsValue owner)
		{
			return new StatusBitsDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetSeriesNumberReader(IStdDriveSeriesNumber owner)
		{
			return new SeriesNumberDpiAdapter(owner, owner.Manager.Connection);
		}

		/// <summary>
		/// Both technical support text methods take the same owner type; which text is handled
		/// depends only on the adapter class created here.
		/// </summary>
		public IWritable<string> GetTechSupportText1Reader(IDpiTechSupportTextValue owner)
		{
			return new TechSupportText1DpiAdapter(owner, owner.Manager.Connection);
		}

		public IWritable<string> GetTechSupportText2Reader(IDpiTechSupportTextValue owner)
		{
			return new TechSupportText2DpiAdapter(owner, owner.Manager.Connection);
		}

		public IWritable<bool> GetPowerCycleWriter(IStdDrivePowerCycleDevice owner)
		{
			return new PowerCycleDpiAdapter(owner, owner.Manager.Connection);
		}

		public IReadable GetProtectionModeValueReader(IDpiProtectionModeValue owner)
		{
			return new ProtectionModeAdapter(owner, owner.Manager.Connection);
		}

		/// <summary>
		/// Unlike the others, the test connection adapter receives only the owner and no
		/// connection.
		/// </summary>
		public ITestConnectionAdapter GetTestConnection(IDpiDeviceInfoClass owner)
		{
			return new TestConnectionDpiAdapter(owner);
		}
	}
}
