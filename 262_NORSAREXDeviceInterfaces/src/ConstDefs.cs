/*
 * Shared names and numbers; the const strings are copied into calling code at compile time, while
 * IdentityIDs.AssignedName is static readonly and read at run time.
 */
namespace NORSAREX.Device.Interfaces
{
	public static class ConstDefs
	{
		public static class IdentityIDs
		{
			public static readonly int AssignedName = 15;
		}

		public const string LcNodeStyleName = "LightCurtainNode";

		public const string PersistFileExtName = ".lcx";

		public const string Asterisk = "*";

		public const string VersionPrefix = "Lc DeviceManifest version ";

		public const string PersistenceFileVersion = "1.0";

		public const string Manifest = "Manifest.xml";

		public const string KeyString = "Key";
	}
}
