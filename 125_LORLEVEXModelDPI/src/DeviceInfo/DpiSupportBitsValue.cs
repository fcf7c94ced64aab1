/*
 * Holds a device's product support options as a flags value, together with a separate
 * ConstantOptions copy that IsPeripheral and Default read, and that the tech support text items
 * read through the manager. The options are known only after the device has been read.
 * PreInitialize copies the current data into ConstantOptions. Initialize later sets
 * ConstantOptions explicitly and fills the data as well if no real reading has been stored yet.
 * Default follows ConstantOptions, so it changes whenever either method runs. Trend values travel
 * as 64-bit unsigned numbers and are cast back without checks.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using Datum = LORLEVEX.Utilities.Datum;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    internal class DpiSupportBitsValue : BasicChangingData<DpiProductSupportOptions, IDpiDeviceInfoClass>, IDpiSupportBitsValue
    {
        #region fields

        public const string PathName = "SupportBits";

        #endregion

        internal DpiSupportBitsValue(IDpiDeviceInfoClass manager): base(manager, PathName)
        {
        }

        /// <summary>
        /// Initial setup of items that must be done before initialization
        /// </summary>
        public void PreInitialize()
        {
            // This copies whatever Data holds at this moment, which may still be the default if
            // nothing has been read.
            ConstantOptions = Data.Value;
        }

        /// <summary>
        /// A little extra work for Supportbits, as we don't know the constants until we read the value.
        /// </summary>
        public void Initialize(DpiProductSupportOptions constantOptions)
        {
            ConstantOptions = constantOptions;
            // A timestamp at or before Datum.EpsilonDateTime means Data was never set from a real
            // reading, so the supplied options become the data. A value that was already read is
            // kept, even if it differs from constantOptions.
            if (Data.UtcTimeStamp <= Datum.EpsilonDateTime)
            {
                Data = GetData(constantOptions, DateTime.MinValue);
            }
        }

        public DpiProductSupportOptions ConstantOptions { get; private set; }

        public bool IsPeripheral
        {
            [DebuggerStepThrough]
            get { return ConstantOptions.HasFlag(DpiProductSupportOptions.DeviceIsPeripheral); }
        }


        public override Datum<DpiProductSupportOptions> GetData(DpiProductSupportOptions value, DateTime utcTimeStamp)
        {
            return new Datum<DpiProductSupportOptions>(value, value.ToString(), (ulong)value, utcTimeStamp);
        }

        public override Datum<DpiProductSupportOptions> Default
        {
            [DebuggerStepThrough]
            get { return GetData(ConstantOptions, DateTime.MinValue); }
        }

        public override string Description
        {
            [DebuggerStepThrough]
            get { return Resources.Desc_SupportBits; }
        }

        public DatumVariantType DataUsage
        {
            [DebuggerStepThrough]
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Maximum
        {
            [DebuggerStepThrough]
            get
            {
                // Casting ulong.MaxValue sets every bit, so the maximum has all option flags on.
                DpiProductSupportOptions optionsValue = (DpiProductSupportOptions)ulong.MaxValue;
                return GetData(optionsValue, DateTime.MinValue);
            }
        }

        public Datum Minimum
        {
            [DebuggerStepThrough]
            get
            {
                DpiProductSupportOptions optionsValue = DpiProductSupportOptions.None;
                return GetData(optionsValue, DateTime.MinValue);
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Any 64-bit number is accepted and cast, including bits with no named option, so this
            // always succeeds.
            DpiProductSupportOptions supportOptions = (DpiProductSupportOptions) trendValue.UInt_64;
            data = GetData(supportOptions, utcTimeStamp);
            return Result.GetSuccessResult();
        }

    }
}
