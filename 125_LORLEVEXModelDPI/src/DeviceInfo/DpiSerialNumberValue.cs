/*
 * Exposes the device serial number as a 32-bit unsigned value, with current-culture decimal text
 * and a 64-bit numeric copy for trending. Support requires the DeviceSerialNumber bit of the
 * manager's constant support options before the base check. Default and Minimum are zero, and
 * Maximum is UInt32.MaxValue; both bounds carry a MinValue timestamp.
 */
using System;
using System.Globalization;

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
	internal class DpiSerialNumberValue : BasicChangingData<UInt32, IDpiDeviceInfoClass>, IDpiSerialNumberValue
	{
        public const string PathName = "SerialNumber";

		public DpiSerialNumberValue(IDpiDeviceInfoClass manager) : base(manager, PathName) { }

		#region [ IChangingData Overloads ]

		public override bool IsSupported
		{
			get
			{
				if (!Manager.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.DeviceSerialNumber))
					return false;
                return base.IsSupported;
            }
		}

		public override Datum<UInt32> GetData(UInt32 value, System.DateTime utcTimeStamp)
		{
			// Widening to UInt64 loses nothing, so the numeric form equals the serial number.
			return new Datum<UInt32>(value, value.ToString(CultureInfo.CurrentCulture), (UInt64)value, utcTimeStamp);
		}

		public override Datum<UInt32> Default
		{
			get { return GetData(0); }
		}

		public override string Description
		{
			get { return LORLEVEX.Model.DPI.Properties.Resources.Desc_SerialNumber; }
		}

		#endregion

		#region [ ITrendData Implementation ]

		public DatumVariantType DataUsage
		{
			get { return DatumVariantType.Int_64; }
		}

		public Datum Maximum
		{
			// The bound is built directly rather than through GetData, so it keeps a MinValue
			// timestamp.
			get { return new Datum<UInt32>(UInt32.MaxValue, UInt32.MaxValue.ToString(CultureInfo.CurrentCulture), (UInt64)UInt32.MaxValue, System.DateTime.MinValue); }
		}

		public Datum Minimum
		{
			get { return new Datum<UInt32>(0, 0.ToString(CultureInfo.CurrentCulture), 0UL, System.DateTime.MinValue); }
		}

		public Result TryGetData(DatumVariant trendValue, System.DateTime utcTimeStamp, out Datum data)
		{
			// The upper 32 bits of the trend value are dropped, so 0x100000005 becomes serial
			// number 5.
			var value = (UInt32)trendValue.UInt_64;
			data = new Datum<UInt32>(value, value.ToString(CultureInfo.CurrentCulture), (UInt64)value, utcTimeStamp);
			return Result.GetSuccessResult();
		}

		#endregion
	}
}
