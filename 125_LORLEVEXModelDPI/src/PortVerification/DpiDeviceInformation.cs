/*
 * Changing-data node for one port verification instance's device information. It is registered on
 * the class under the item's path prefix followed by "DeviceInformation", and each
 * DpiPortVerificationItem owns one of these nodes.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using System;
using System.Globalization;

namespace LORLEVEX.Model.DPI.PortVerification
{
	internal class DpiDeviceInformation : BasicChangingData<DpiPortVerifDeviceInfo, IDpiPortVerificationClass>, IDpiDeviceInformation
	{
		public const string PathName = "DeviceInformation";
		public IDpiPortVerificationItem Item { get; private set; }

		/// <summary>
		/// The base is the class manager, not the item, so the full path is the item prefix plus
		/// PathName, for example "Item_3_DeviceInformation".
		/// </summary>
		public DpiDeviceInformation(IDpiPortVerificationItem owner, string pathToItem)
			: base(owner.Manager, pathToItem + PathName)
		{
			Item = owner;
		}

		#region BasicChangingData Members

		public override Datum<DpiPortVerifDeviceInfo> GetData(DpiPortVerifDeviceInfo value, DateTime utcTimeStamp)
		{
			return new Datum<DpiPortVerifDeviceInfo>(value, value.ToString(), utcTimeStamp);
		}

		public override string Description
		{
			// The description names the instance by formatting Item.Instance into the resource
			// text with the current culture.
			get { return String.Format(CultureInfo.CurrentCulture, Resources.PortVerifInstDescription, Item.Instance); }
		}

		public override Datum<DpiPortVerifDeviceInfo> Default
		{
			get
			{
				// The default has both codes set to zero, empty texts and a DateTime.MinValue
				// timestamp.
				return GetData(new DpiPortVerifDeviceInfo(0, 0, String.Empty, String.Empty), DateTime.MinValue);
			}
		}

		#endregion
	}
}
