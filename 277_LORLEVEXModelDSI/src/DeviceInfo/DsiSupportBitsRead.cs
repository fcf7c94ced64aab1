/*
 * Holds the device's support-bit flags as a numeric changing-data value limited to 16 bits.
 * PreInitialize keeps the value from the opening read as constant options, and Initialize replaces
 * those options with the definition value. Initialize seeds Data only when no real read has set
 * it, and Default always returns the current constant options.
 */
namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using System;
    using Utilities;
    using Core;
    using StdDrive;

    internal class DsiSupportBitsRead : BasicChangingData<DsiSupportBits, IDsiDeviceInfoClass>, IDsiSupportBits
    {
        public DsiSupportBitsRead(IDsiDeviceInfoClass owner)
            : base(owner, "SupportBits")
        {
        }

        public void PreInitialize()
        {
            // Captures whatever the opening read left in Data, so Default matches the device until
            // Initialize supplies definition values.
            ConstantOptions = Data.Value;
        }

        public void Initialize(DsiSupportBits constantOptions)
        {
            ConstantOptions = constantOptions;
            // A timestamp at or before EpsilonDateTime means no read has happened; the seeded
            // value gets MinValue, so a later Initialize would still overwrite it.
            if (Data.UtcTimeStamp <= Datum.EpsilonDateTime)
            {
                Data = GetData(constantOptions, DateTime.MinValue);
            }
        }

        public DsiSupportBits ConstantOptions { get; set; }
        
        public override Datum<DsiSupportBits> GetData(DsiSupportBits value, DateTime utcTimeStamp)
        {
            // The bit vector is built from the value truncated to 16 bits, so it matches the 0 to
            // 65535 range given by Minimum and Maximum.
            return new Datum<DsiSupportBits>(value, value.ToString(), new BitVector64((UInt16)value), utcTimeStamp);
        }

        public override string Description
        {
            get { return Properties.Resources.SupportBits_Desc; }
        }

        public override Datum<DsiSupportBits> Default
        {
            get { return GetData(ConstantOptions, DateTime.MinValue); }
        }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            get { return GetData((DsiSupportBits)UInt16.MinValue, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get { return GetData((DsiSupportBits)UInt16.MaxValue, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The 64-bit trend value is cast straight to the flags type, and the call always
            // reports success.
            data = GetData((DsiSupportBits)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
    }
}
