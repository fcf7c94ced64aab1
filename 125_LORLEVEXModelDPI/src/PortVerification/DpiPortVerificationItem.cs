/*
 * One port verification instance. It keeps its 1-based instance number and the class that owns it,
 * and it creates its device-information node under the path prefix it is given, attaching a reader
 * when a factory is supplied.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PortVerification
{
	internal class DpiPortVerificationItem : IDpiPortVerificationItem
	{
		#region IDpiPortVerificationItem Members

		public IDpiPortVerificationClass Manager { get; private set; }
		public ushort Instance { get; private set; }
		public IDpiDeviceInformation DeviceInformation { get; private set; }

		#endregion

		public DpiPortVerificationItem(IDpiPortVerificationClass owner, ushort instance, string pathPrefix, IReadSourceFactory factory)
		{
			this.Manager = owner;
			this.Instance = instance;
			DeviceInformation = new DpiDeviceInformation(this, pathPrefix);
			// Without a factory the node has no read source.
			if (factory.IsNotNull())
				((DpiDeviceInformation)DeviceInformation).ReadSource = factory.GetDeviceInformationReader(DeviceInformation);
		}

		public bool TryGetIChanging(string pathId, out IChangingData changingData)
		{
			changingData = null;
			// Only the exact name "DeviceInformation" matches; any other remainder returns false
			// with a null result.
			if (pathId == DpiDeviceInformation.PathName)
				changingData = DeviceInformation;

			return changingData.IsNotNull();
		}
	}
}
