/*
 * Exposes a device's manufacture date as changing data tied to the device info manager. Each value
 * is shown as a short date string, and the same date also serves as a trend value with fixed lower
 * and upper bounds. Support is first gated on a manufacture-data bit in the manager's constant
 * support options and then deferred to the base check.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    internal class DpiDateOfManufactureValue : BasicChangingData<System.DateTime, IDpiDeviceInfoClass>, IDpiDateOfManufactureValue
	{
        public const string PathName = "DateOfManufacture";

		public DpiDateOfManufactureValue(IDpiDeviceInfoClass manager) : base(manager, PathName) { }

		#region [ IChangingData Overloads ]

		public override Datum<System.DateTime> GetData(System.DateTime value, System.DateTime utcTimeStamp)
		{
			// The date is passed twice: once as the typed value and once as the third argument.
			// The text is formatted in the current culture.
			return new Datum<System.DateTime>(value, value.ToShortDateString(), value, utcTimeStamp);
		}

		public override string Description
		{
			get { return LORLEVEX.Model.DPI.Properties.Resources.Desc_DateOfManufacture; }
		}

		public override Datum<System.DateTime> Default
		{
			// Default equals Minimum, so a date that has not been read sits at the bottom of the
			// trend range.
			get { return GetData(System.DateTime.MinValue); }
		}

		public override bool IsSupported
		{
			get
			{
				// Base support is consulted only when the device reports the manufacture-data bit.
				if (!Manager.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.ManufactureDataAccessObj))
					return false;
				return base.IsSupported;
			}
		}

		#endregion

		#region [ ITrendData Implementation ]

		public DatumVariantType DataUsage
		{
			get { return DatumVariantType.DateTime; }
		}

		public Datum Minimum
		{
			get { return GetData(System.DateTime.MinValue); }
		}

		public Datum Maximum
        {
            get { return GetData(System.DateTime.MaxValue); }
        }

		public Result TryGetData(DatumVariant trendValue, System.DateTime utcTimeStamp, out Datum data)
		{
			// Only the variant's DateTime field is used, and no range check is made, so any date
			// yields success.
			var value = trendValue.DateTime;
			data = GetData(value, utcTimeStamp);
			return Result.GetSuccessResult();
		}
		#endregion
	}
}
