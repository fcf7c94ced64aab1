/*
 * Hands out the DPI adapters that read the conflict bits and each instance's device information,
 * and the adapter that writes the accept command.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.PeripheralPorts;

namespace LORLEVEX.Model.DPI.PortVerification
{
	/// <summary>Creates the read and write sources for port verification data</summary>
	public class DpiReadSourceFactory : IReadSourceFactory
	{
		public IReadable GetDeviceConflictBitsReader(IDpiDeviceConflictBits owner)
		{
			return new DeviceConflictBitsDpiAdapter(owner);
		}

		public IWritable<PortBitFlags> GetPortAcceptCommandWriter(IDpiPortAcceptCommand owner)
		{
			return new PortAcceptCommandDpiAdapter(owner);
		}

		public IReadable GetDeviceInformationReader(IDpiDeviceInformation owner)
		{
			return new DeviceInformationDpiAdapter(owner);
		}
	}
}
