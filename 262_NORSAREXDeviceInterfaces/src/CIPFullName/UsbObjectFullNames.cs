/*
 * Complete paths to five ENUM attributes of the USB object, whose key 033A0001 matches
 * ConfigObjectKeys.UsbObj; none needs string.Format.
 */
namespace NORSAREX.Device.Interfaces.CIPFullName
{
	public static class UsbObjectFullNames
	{
		public static readonly string Status = "033A0001/Status/ENUM";

		public static readonly string State = "033A0001/State/ENUM";

		public static readonly string Suspend = "033A0001/Suspended/ENUM";

		public static readonly string Mode = "033A0001/Mode/ENUM";

		public static readonly string BusSpeed = "033A0001/BusSpeed/ENUM";
	}
}
