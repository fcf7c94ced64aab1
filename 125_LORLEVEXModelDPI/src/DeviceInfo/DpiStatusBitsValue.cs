/*
 * Exposes a device's status bits as a changing data item whose value is a StatusBits flags enum,
 * reported as supported only when the manager's extended support options include the StatusBits
 * option. GetData builds every datum here, including Default, Minimum, Maximum and values restored
 * from a trend, so each one carries the enum, its ToString text and its ulong number. Trending
 * stores the value as a 64-bit unsigned number.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using Datum = LORLEVEX.Utilities.Datum;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    internal class DpiStatusBitsValue : BasicChangingData<StatusBits, IDpiDeviceInfoClass>, IDpiStatusBitsValue
    {
        public DpiStatusBitsValue(IDpiDeviceInfoClass manager)
            : base(manager, PathName)
        {
        }

        public const string PathName = "StatusBits";

        /// <summary>
        /// Get the supported value, based on the <see cref="P:Manager.ExtendedSupportBits"/> entry.
        /// </summary>
        public override bool IsSupported
        {
            // The check reads ConstantOptions rather than the current data value, so support
            // follows whatever the extended support bits were initialized with.
            get { return Manager.ExtendedSupportBits.ConstantOptions.HasFlag(DpiProductExtendedSupportOptions.StatusBits); }
        }

        public override Datum<StatusBits> GetData(StatusBits value, DateTime utcTimeStamp)
        {
            // The ulong cast gives the numeric form used for trending; for example, a raw value of
            // 5 becomes a datum whose number is 5 and whose text comes from the enum's ToString.
            return new Datum<StatusBits>(value, value.ToString(), (ulong)value, utcTimeStamp);
        }

        #region overridables

        public override string Description
        {
            [DebuggerStepThrough]
            get { return Resources.StatusBits_Description; }
        }

        public override Datum<StatusBits> Default
        {
            [DebuggerStepThrough]
            get { return GetData(0, DateTime.MinValue); }
        }

        #endregion

        #region trend

        public DatumVariantType DataUsage
        {
            [DebuggerStepThrough]
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Maximum
        {
            [DebuggerStepThrough]
            get { return GetData((StatusBits)ulong.MaxValue, DateTime.MinValue); }
        }

        public Datum Minimum
        {
            [DebuggerStepThrough]
            get { return GetData(0, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The stored number is cast straight back to flags without checking which bits are
            // defined, so this always reports success.
            StatusBits value = (StatusBits)trendValue.UInt_64;
            data = GetData(value, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        #endregion
    }
}
