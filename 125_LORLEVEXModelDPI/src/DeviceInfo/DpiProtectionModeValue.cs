/*
 * Exposes the device's protection-level flags, with zero as both default and minimum. Support
 * requires the ProtectionMode bit of the manager's extended support constant options, so it
 * depends on those options having been initialized. The numeric and trend forms are the flags
 * truncated to 16 bits.
 */
using System;
using System.Globalization;

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
	internal class DpiProtectionModeValue : BasicChangingData<ProtectionLevels, IDpiDeviceInfoClass>, IDpiProtectionModeValue
	{
        public const string PathName = "ProtectionMode";

		public DpiProtectionModeValue(IDpiDeviceInfoClass owner) : base(owner, PathName) { }

		#region [ IChangingData Implementation ]

		public override Datum<ProtectionLevels> GetData(ProtectionLevels value, System.DateTime utcTimeStamp)
		{
            // Casting through UInt16 drops any bits above 16, so the numeric form lies in the
            // range 0 to 65535.
            return new Datum<ProtectionLevels>(value, value.ToString(), (UInt64)(UInt16)value, utcTimeStamp);
		}

		public override Datum<ProtectionLevels> Default
		{
			get { return GetData((ProtectionLevels)0); }
		}

		public override string Description
		{
			get { return LORLEVEX.Model.DPI.Properties.Resources.Desc_ProtectionMode; }
		}

		public override bool IsSupported
		{
			get
			{
				if (!Manager.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.ProtectionMode))
					return false;
				return base.IsSupported;
			}
		}

		#endregion

		#region [ ITrendData Implementation ]

		public DatumVariantType DataUsage
		{
			get { return DatumVariantType.Int_64; }
		}

		public Datum Maximum
		{
			get { return GetData((ProtectionLevels)UInt16.MaxValue); }
		}

		public Datum Minimum
		{
			// Minimum is built directly with the text "0", whereas GetData would use the enum's
			// ToString text.
			get { return new Datum<ProtectionLevels>((ProtectionLevels)0, 0.ToString(CultureInfo.CurrentCulture), 0UL, System.DateTime.MinValue); }
		}

		public Result TryGetData(DatumVariant trendValue, System.DateTime utcTimeStamp, out Datum data)
		{
			// Trend values are truncated to 16 bits, so 0x10001 becomes 1.
			var value = (ProtectionLevels)(UInt16)trendValue.UInt_64;
			data = new Datum<ProtectionLevels>(value, value.ToString(), (UInt64)(UInt16)value, utcTimeStamp);
			return Result.GetSuccessResult();
		}

		#endregion
	}
}
