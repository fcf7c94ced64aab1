/*
 * Fixed, fully formed paths into the identity object, whose key 00010001 matches
 * ConfigObjectKeys.IdentityObj; none has a placeholder, so they are used without string.Format.
 */
namespace NORSAREX.Device.Interfaces.CIPFullName
{
	public static class IdentityObjFullNames
	{
		public static readonly string VendorId = "00010001/VendorID/UINT";

		public static readonly string DeviceType = "00010001/DeviceType/UINT";

		public static readonly string ProductCode = "00010001/ProductCode/UINT";

		/// <summary>
		/// Revision is a two-member struct in which member 0 is major and member 1 is minor, each a
		/// USINT.
		/// </summary>
		public static readonly string MajorRevision = "00010001/Revision/STRUCT/0USINT";

		public static readonly string MinorRevision = "00010001/Revision/STRUCT/1USINT";

		public static readonly string AssignedName = "00010001/AssignedName/STRINGI";

		public static readonly string AssignedDescription = "00010001/AssignedDescription/STRINGI";
	}
}
