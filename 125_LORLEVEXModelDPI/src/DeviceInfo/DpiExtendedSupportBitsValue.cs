/*
 * Holds the device's extended support option flags and the ConstantOptions that other values read
 * to decide support, such as the NVS CRC and protection mode values. PreInitialize copies the
 * current data value into ConstantOptions. Initialize ORs in unicast and safety bits from catalog
 * data and stores the result. It writes that result as data only while the data still has its
 * initial near-zero timestamp. Default always follows ConstantOptions.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    internal class DpiExtendedSupportBitsValue : BasicChangingData<DpiProductExtendedSupportOptions, IDpiDeviceInfoClass>, 
        IDpiExtendedSupportBitsValue
	{
        public const string PathName = "ExtendedSupportBits";

		public DpiExtendedSupportBitsValue(IDpiDeviceInfoClass manager) : base(manager, PathName) { }

        public void PreInitialize()
        {
            // Seeds ConstantOptions from whatever Data currently holds, so Default reflects it
            // before Initialize runs.
            ConstantOptions = Data.Value;
        }

        public void Initialize(DpiProductExtendedSupportOptions constantOptions)
        {
            // Example: with no bits passed in, a unicast-capable safety card ends up as UnicastIO
            // | SafetyObj | CipSafety.
            if (Manager.CatalogData.IsUnicastSupported)
                constantOptions |= DpiProductExtendedSupportOptions.UnicastIO;

            // Adding additional bits based on safety card condition.
            if (Manager.CatalogData.IsSafetyCard)
                constantOptions |= DpiProductExtendedSupportOptions.SafetyObj | DpiProductExtendedSupportOptions.CipSafety;

            ConstantOptions = constantOptions;

            // SetData() is not called, the constructor used a zero time stamp, so even though Initialize() might be called from 
            // multiple thread, it should always be to update the data with the same constant options. So long as that is true,
            // this is thread safe.
            if (Data.UtcTimeStamp <= Datum.EpsilonDateTime)
                Data = GetData(constantOptions);
        }

        #region [ IChangingData Overloads ]

        public override Datum<DpiProductExtendedSupportOptions> GetData(DpiProductExtendedSupportOptions value, System.DateTime utcTimeStamp)
        {
            // The numeric form is the flags cast to ulong, which matches the UInt_64 trend usage.
            return new Datum<DpiProductExtendedSupportOptions>(value, value.ToString(), (ulong)value, utcTimeStamp);
        }

		public override string Description
		{
			get { return LORLEVEX.Model.DPI.Properties.Resources.Desc_ExtSptBits; }
		}

		public override Datum<DpiProductExtendedSupportOptions> Default
		{
			get
			{
				// Until PreInitialize or Initialize runs, ConstantOptions holds the enum's zero
				// value, so Default does too.
				DpiProductExtendedSupportOptions defaultOptions = ConstantOptions;
				return GetData(defaultOptions);
			}
		}

        public DpiProductExtendedSupportOptions ConstantOptions { get; private set; }

		public override bool IsSupported
		{
			get
			{
				// Gated on the ExtendedProductOptions bit of the regular support bits, not on
				// these extended bits.
				if (!Manager.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.ExtendedProductOptions))
					return false;
				return base.IsSupported;
			}
		}

		#endregion

		#region [ ITrendData Implementation ]

		public DatumVariantType DataUsage
		{
			get { return DatumVariantType.UInt_64; }
		}

		public Datum Minimum
		{
			get
			{
				DpiProductExtendedSupportOptions initialState = DpiProductExtendedSupportOptions.None;
				return GetData(initialState);
			}
		}

		public Datum Maximum
		{
			// Casting UInt64.MaxValue sets every bit, so Maximum spans any flag combination.
			get { return GetData((DpiProductExtendedSupportOptions)System.UInt64.MaxValue); }
		}

		public Result TryGetData(DatumVariant trendValue, System.DateTime utcTimeStamp, out Datum data)
		{
			// The trend value is cast straight to flags without validation, so unknown bits pass
			// through.
			var options = (DpiProductExtendedSupportOptions)trendValue.UInt_64;
			data = GetData(options, utcTimeStamp);
			return Result.GetSuccessResult();
		}

		#endregion
	}
}
