/*
 * Fixed ushort values for the identity object; they are static readonly rather than const, so
 * callers read them at run time.
 */
namespace NORSAREX.Device.Interfaces.CIPValueConst
{
	public static class IdentityObjValueConst
	{
		public static readonly ushort MileDexVendor = 1;

		public static readonly ushort ClassCode = 1;

		public static readonly ushort InstanceId = 1;

		public static readonly ushort OidDeviceType = 12;

		public static readonly ushort OidProductCode = 312;
	}
}
