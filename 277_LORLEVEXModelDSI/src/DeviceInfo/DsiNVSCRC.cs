/*
 * Holds the CRC of the device's nonvolatile configuration together with a validity flag. It is
 * supported only when both the base extended-support bit and the ConfigurationCRC extended bit are
 * set. UpdateIsValid changes only the flag under the manager lock and then this value's lock. For
 * trending, the 32-bit CRC is exposed as a 64-bit unsigned value.
 */
using System;
using System.Globalization;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

using LORLEVEX.Model.DSI.Properties;

namespace LORLEVEX.Model.DSI.DeviceInfo
{
    class DsiNVSCRC : BasicChangingData<CrcValue, IDsiDeviceInfoClass>, IDsiNVSCRC
    {
        public DsiNVSCRC(IDsiDeviceInfoClass owner)
            : base(owner, "NvsCrc")
        {
        }

        public override bool IsSupported
        {
            get
            {
                if (!this.Manager.SupportBits.Data.Value.HasFlag(DsiSupportBits.ExtendedSupportBits))
                {
                    return false;
                }
                if (!this.Manager.ExtendedSupportBits.Data.Value.HasFlag(DsiExtendedSupportBits.ConfigurationCRC))
                {
                    return false;
                }
                return base.IsSupported;
            }
        }

        public override Datum<CrcValue> GetData(CrcValue value, DateTime utcTimeStamp)
        {
            // The display string is the decimal CRC in the current culture, and the same number is
            // passed as the datum's trend value.
            return new Datum<CrcValue>(value, value.Value.ToString(CultureInfo.CurrentCulture), value.Value, utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return Resources.NvsCrc_Desc;
            }
        }

        public override Datum<CrcValue> Default
        {
            get
            {
                // The default is CRC 0 marked invalid, stamped with DateTime.MinValue.
                return this.GetData(new CrcValue(0, false), DateTime.MinValue);
            }
        }

        public void UpdateIsValid(bool isValid, DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            // The lock order is manager first, then self, matching
            // DsiAdcConfigSignatureValue.UpdateIsValid.
            lock (this.Manager.SyncRoot)
            {
                    lock (SyncRoot)
                    {
                        Datum<CrcValue> currentValue = Data;
                        // The stored CRC is kept and only the flag is replaced. SetData is called
                        // only when the resulting datum differs.
                        Datum<CrcValue> newValue = GetData(new CrcValue(currentValue.Value.Value, isValid), utcTimeStamp);
                        if (newValue != currentValue)
                        {
                            SetData(newValue, updater);
                        }
                    }
                }
        }

        #region ITrendData Members

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            get { return GetData(new CrcValue(0, false), DateTime.MinValue); }
        }

        public Datum Maximum
        {
            // The maximum is the full 32-bit range, 4294967295, marked invalid like the minimum.
            get { return GetData(new CrcValue(uint.MaxValue, false), DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // In the default unchecked context this cast keeps only the low 32 bits, so
            // 0x100000005 becomes 5.
            uint val = (uint)trendValue.UInt_64;
            // The datum is built in the same shape GetData produces. A trend value is always
            // marked invalid.
            data = new Datum<CrcValue>(new CrcValue(val, false), val.ToString(CultureInfo.CurrentCulture), val, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        #endregion
    }
}
