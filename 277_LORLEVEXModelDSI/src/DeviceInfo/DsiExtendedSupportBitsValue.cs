/*
 * Holds a device's extended support flags, which the other values in this folder test to decide
 * whether they are supported. The flags are supported only when the base support bits include
 * ExtendedSupportBits. PreInitialize copies the current data into ConstantOptions. Initialize sets
 * ConstantOptions and seeds Data only if no real value has been stored yet. For trending, the
 * flags are exposed as a 64-bit unsigned value.
 */
using System;

using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

using LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    class DsiExtendedSupportBitsValue : BasicChangingData<DsiExtendedSupportBits, IDsiDeviceInfoClass>, IDsiExtendedSupportBits
    {
        public DsiExtendedSupportBitsValue(IDsiDeviceInfoClass owner)
            : base(owner, "ExtendedSupportBits")
        {
        }

        public void PreInitialize()
        {
            this.ConstantOptions = this.Data.Value;
        }

        public void Initialize(DsiExtendedSupportBits constantOptions)
        {
            this.ConstantOptions = constantOptions;

            // Data is seeded only while its stamp is still at or below the epsilon time, as a
            // default stamped with DateTime.MinValue is. A value already stamped with a real time
            // is left unchanged, although ConstantOptions is still updated.
            if (this.Data.UtcTimeStamp <= Datum.EpsilonDateTime)
            {
                this.Data = this.GetData(constantOptions, DateTime.MinValue);
            }
        }

        public DsiExtendedSupportBits ConstantOptions
        {
            get;
            set;
        }

        public override Datum<DsiExtendedSupportBits> GetData(DsiExtendedSupportBits value, DateTime utcTimeStamp)
        {
            // The datum carries the enum name string and a 64-bit bit vector of the same flags for
            // trend use.
            return new Datum<DsiExtendedSupportBits>(value, value.ToString(), new BitVector64((ulong)value), utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return Resources.ExtendedSupportBits_Desc;
            }
        }

        public override Datum<DsiExtendedSupportBits> Default
        {
            get
            {
                return this.GetData(default(DsiExtendedSupportBits), DateTime.MinValue);
            }
        }

        public override bool IsSupported
        {
            get
            {
                if (!this.Manager.SupportBits.Data.Value.HasFlag(DsiSupportBits.ExtendedSupportBits))
                {
                    return false;
                }
                return base.IsSupported;
            }
        }

        #region ITrendData Members

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            get { return GetData(default(DsiExtendedSupportBits), DateTime.MinValue); }
        }

        public Datum Maximum
        {
            // The maximum is ushort.MaxValue, so only the low 16 bits are set even though the
            // trend type is 64-bit.
            get { return GetData((DsiExtendedSupportBits)ushort.MaxValue, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Any 64-bit pattern is accepted and cast straight to the enum, with no check against
            // known flags.
            data = this.GetData((DsiExtendedSupportBits)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        #endregion
    }
}
