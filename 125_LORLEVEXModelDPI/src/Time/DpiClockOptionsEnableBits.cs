/*
 * Exposes a timer's clock-option flags as a typed data item. Values are wrapped into Datum records
 * that carry a bit string and a raw 64-bit number, and trend samples convert back through that
 * same 64-bit form. TryGetValue turns text into flag values, reporting failure through the Result
 * rather than the value. The item reports itself unsupported unless its owning timer is a
 * system-time timer. Validation and write permission are delegated to the Manager taken from that
 * owner.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace LORLEVEX.Model.DPI.Time
{
    class DpiClockOptionsEnableBits : BasicChangingData<DpiClockOptionsEnableOptions, IDpiTimeClass>, IDpiClockOptionsEnableBits
    {
        private IDpiTimerItem m_owner;

		/// <summary>
		/// The base class receives the owner's Manager, so Validate and CanWrite below consult the
		/// same Manager as the owning timer item.
		/// </summary>
		internal DpiClockOptionsEnableBits(IDpiTimerItem owner, String pathId)
            : base(owner.Manager, pathId)
        {
            m_owner = owner;
        }

        /// <summary>
        ///  indicates the parent group item
        /// </summary>
        public IDpiTimerItem Owner
        {
			[DebuggerStepThrough]
			get { return m_owner; }
        }

        public override Boolean IsSupported
        {
            get
            {
                // A timer of any other type hides this item even when the base would report it
                // supported.
                if (Owner.TimerType != DpiTimerType.SystemTime)
                    return false;
                return base.IsSupported;
           }
        }

        public override Datum<DpiClockOptionsEnableOptions> GetData(DpiClockOptionsEnableOptions value, DateTime utcTimeStamp)
        {
            var datumString = Math2.ToBitString((uint)value);
            // The raw value is widened to UInt64 to match DataUsage, and TryGetData reads it back
            // from the same UInt_64 field.
            return new Datum<DpiClockOptionsEnableOptions>(value, datumString, (UInt64)value, utcTimeStamp);
        }

        public override string Description
        {
            get{
				return string.Format(
					CultureInfo.CurrentCulture,
					Resources.ClockOptionsEnableDescription,
					Owner.TimerInstance
					);
            }
        }

        public override Datum<DpiClockOptionsEnableOptions> Default
        {
            get { return GetData(DpiClockOptionsEnableOptions.None, DateTime.MinValue); }
        }

        public ValidateResponse<DpiClockOptionsEnableOptions> TryGetValue(string valueString)
        {
            DpiClockOptionsEnableOptions typedValue;
            // Enum.TryParse accepts a member name, a comma-separated list of names for combined
            // flags, or numeric text, and this overload is case-sensitive.
            if (Enum.TryParse<DpiClockOptionsEnableOptions>(valueString, out typedValue))
            {
                return new ValidateResponse<DpiClockOptionsEnableOptions>(typedValue, Result.GetSuccessResult());
            }

            UInt32 unsignedInteger;
            if (UInt32.TryParse(valueString, out unsignedInteger))
            {
                // Reached when the text is an unsigned decimal that the enum parse rejected; the
                // bits are cast as they are, without checking them against defined flags.
                return new ValidateResponse<DpiClockOptionsEnableOptions>((DpiClockOptionsEnableOptions)unsignedInteger,Result.GetSuccessResult());
            }

            Result result = new Result("enum isn't defined",
                    DescriptionHelper.InvalidValueHeader(this),
                    String.Format(CultureInfo.CurrentCulture, Resources.UnknownTimeService_Message, valueString));
            // On failure the value is None, so callers must inspect the Result rather than the
            // value to tell an error from an explicit None.
            return new ValidateResponse<DpiClockOptionsEnableOptions>(DpiClockOptionsEnableOptions.None, result);
        }

        #region IWritableData Members

        public IWritable<DpiClockOptionsEnableOptions> WriteSource { get; set; }

        #endregion

        #region IValidatedData Members

        public ValidateResponse<DpiClockOptionsEnableOptions> Validate(DpiClockOptionsEnableOptions value)
        {
            return Manager.Validate(this, value);
        }

        #endregion

        #region IWritableData<ValueDataType> Members

        /// <summary>
        /// Declared with new, so code holding this object through its base type gets the base
        /// CanWrite instead of the Manager's answer.
        /// </summary>
        public new Result CanWrite
        {
            get { return Manager.CanWrite(this); }
        }

        #endregion


        #region ITrendData Members

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            get { return GetData(DpiClockOptionsEnableOptions.None, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            // The upper trend bound is the three enable flags combined.
            get { return GetData(DpiClockOptionsEnableOptions.EnablePTPSlave | DpiClockOptionsEnableOptions.EnablePTPMaster | DpiClockOptionsEnableOptions.EnableNTPSlave, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = GetData((DpiClockOptionsEnableOptions)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        #endregion

    }
}
