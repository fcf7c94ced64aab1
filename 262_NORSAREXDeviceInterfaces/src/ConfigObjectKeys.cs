/*
 * Object keys that form the first path segment of each matching CIPFullName class; for example,
 * 00370100 begins every configuration file path.
 */
using NORSAREX.Enums;

namespace NORSAREX.Device.Interfaces
{
	public static class ConfigObjectKeys
	{
		public static readonly string IdentityObj = "00010001";

		public static readonly string UsbObj = "033A0001";

		public static readonly string LightCurtainObj = "03AA0001";

		public static readonly string ConfigurationFile = "00370100";

		public static readonly string SystemInfoFile = "00370101";
	}
}
