/*
 * Holds the 16-bit write-protect password of the parameter class under "WriteProtectPassword".
 * Peripherals, and devices whose constant options include PasswordObj, report it as unsupported;
 * otherwise the base support rules apply. Its text is masked, and a changed value is reported to
 * DeviceInfo as a config change. Input runs through TryGetValue for trimming and parsing, Validate
 * for the manager's password maximum and then the manager's own rules, and CanWrite for support
 * and then the manager.
 */
using System;
using System.Globalization;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Parameters
{
    class DpiWriteProtectPasswordValue : BasicChangingData<UInt16, IDpiParametersClass>, IDpiWriteProtectPasswordValue
    {
        public const string PathName = "WriteProtectPassword";
        public DpiWriteProtectPasswordValue(IDpiParametersClass owner)
            : base(owner, PathName)
        { }

        public override bool IsSupported
        {
            get
            {
                // The peripheral check runs first, so a peripheral is unsupported whatever its
                // options.
                if (Manager.DeviceInfo.SupportBits.IsPeripheral)
                    return false;
                // A device with the PasswordObj option is treated as not supporting this value.
                if (Manager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.PasswordObj))
                    return false;

                return base.IsSupported;
            }
        }

        public override Datum<UInt16> GetData(UInt16 value, DateTime utcTimeStamp)
        {
            // The text is masked so the password never shows; the number is still kept in the
            // Datum.
            return new Datum<UInt16>(value, "•••", value, utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return Properties.Resources.Desc_WriteProtectPassword;
            }
        }

        public override Datum<UInt16> Default
        {
            get
            {
                // The default password is 0, stamped DateTime.MinValue.
                return GetData(0, DateTime.MinValue);
            }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            bool changed = base.SetData(data, updater);

            // DeviceInfo is told only when the base reports an actual change, so rewriting the
            // same value sends no notice.
            if(changed)
                Manager.DeviceInfo.ConfigValueChanged(updater, data.UtcTimeStamp);

            return changed;
        }

        #region IWritableData<UInt16> Members
        public ValidateResponse<UInt16> TryGetValue(string valueString)
        {
            // Null becomes empty, which then fails to parse; surrounding spaces are trimmed, so "
            // 42 " parses as 42.
            if (valueString == null)
                valueString = string.Empty;
            else
                valueString = valueString.Trim();

            UInt16 parsedValue;
            // UInt16 parsing rejects negatives and anything above 65535, so "70000" fails here.
            if (UInt16.TryParse(valueString, out parsedValue))
                return new ValidateResponse<UInt16>(parsedValue, Result.GetSuccessResult());

            return new ValidateResponse<UInt16>(
                default(UInt16),
                new Result(
                    "couldn't parse as ushort",
                    Properties.Resources.UnableToParse,
                    string.Format(
                        CultureInfo.CurrentCulture,
                        Properties.Resources.NotValidNumber,
                        valueString)));
        }

        public IWritable<UInt16> WriteSource { get; set; }
        #endregion 

        public ValidateResponse<UInt16> Validate(UInt16 value)
        {
            // A maximum of 0 turns this check off. With a maximum of 9999, the value 10000 fails,
            // and the message quotes both numbers. The rejected value is still carried in the
            // response.
            if (Manager.MaximumPasswordValue > 0 && value > Manager.MaximumPasswordValue)
                return new ValidateResponse<UInt16>(
                    value,
                    new Result(
                        "value is above maximum password value",
                        Properties.Resources.PasswordOutOfRange_Header,
                        string.Format(
                            CultureInfo.CurrentCulture,
                            Properties.Resources.BeyondMax,
                            value.ToString(CultureInfo.CurrentCulture),
                            Manager.MaximumPasswordValue.ToString(CultureInfo.CurrentCulture))));

            // Only values within the maximum reach the manager's own validation.
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get
            {
                // Unsupported devices get a failure naming the port number and this value's
                // description, before the manager is asked.
                if (!this.IsSupported)
                    return new Result(
                        "device doesn't support write protect password",
                        Properties.Resources.NotSupported_Header, 
                        string.Format(
                            CultureInfo.CurrentCulture,
                            Properties.Resources.NotSupportedPtX_XYZ1,
                            Manager.Port.Number,
                            Description));
                
                return Manager.CanWrite(this);
            }
        }

        #region ITrendData Members

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64 /*UInt16 isn't in the types, but it can handle it*/; }
        }

        public Datum Minimum
        {
            get { return GetData(0, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            // Follows the manager's current limit; a limit of 0 makes the trend range 0 to 0.
            get { return GetData(Manager.MaximumPasswordValue, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Narrowed to 16 bits without a range check, and success is always returned.
            data = GetData((ushort)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }

        #endregion
    }
}
