/*
 * Represents one writable tech support text line of a device; the path id given to the constructor
 * tells instances apart, and the class defines two path constants for them, although both share
 * one description. The item counts as supported only when the manager's support options include
 * TechSupportLine_1_2 and the base class also reports support. Writes are checked by Validate:
 * null becomes empty, text over 255 characters or text that cannot be encoded as West European is
 * rejected, and then the manager decides. A stored change is reported to the manager as a
 * configuration change. Strings cannot be trended.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using Datum = LORLEVEX.Utilities.Datum;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    internal class DpiTechSupportTextValue : BasicChangingData<string, IDpiDeviceInfoClass>, IDpiTechSupportTextValue
    {
        public DpiTechSupportTextValue(IDpiDeviceInfoClass owner, string pathId)
            : base(owner, pathId)
        {
        }

        public const string PathNameText1 = "TechSupportText1";
        public const string PathNameText2 = "TechSupportText2";

        public override bool IsSupported
        {
            [DebuggerStepThrough]
            get
            {
                // This reads the manager's ConstantOptions rather than its data, so support
                // depends on how SupportBits was initialized.
                if (! Manager.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.TechSupportLine_1_2))
                {
                    return false;
                }
                return base.IsSupported;
            }
        }

        public override Datum<string> GetData(string value, DateTime utcTimeStamp)
        {
            if (value.IsNull())
            {
                value = string.Empty;
            }
            return new Datum<string>(value, value, utcTimeStamp);
        }

        public override Datum<string> Default
        {
            get { return GetData(string.Empty, DateTime.MinValue); }
        }

        public override string Description
        {
            [DebuggerStepThrough]
            get { return Resources.Desc_TechSptTxt1; }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // The manager is notified only when the base class reports a real change, using the
            // new data's timestamp; writing the same value sends no notification.
            bool isChanged = base.SetData(data, updater);
            if (isChanged)
            {
                Manager.ConfigValueChanged(updater, data.UtcTimeStamp);
            }
            return isChanged;
        }

        #region IWritableData<string> Members

        public Result CanWrite
        {
            // Whether writing is allowed is decided entirely by the manager.
            get { return Manager.CanWrite(this); }
        }

        public ValidateResponse<string> TryGetValue(string valueString)
        {
            // Any text is accepted here, with null turned into empty; the length and encoding
            // checks happen only in Validate.
            if (valueString.IsNull())
            {
                valueString = string.Empty;
            }
            return new ValidateResponse<string>(valueString, Result.GetSuccessResult());
        }

        public ValidateResponse<string> Validate(string value)
        {
            if (null == value)
            {
                value = string.Empty;
            }
            // The checks run in order: length, then encoding, then the manager. The first failure
            // is returned together with the value. For example, 256 characters fail here, and the
            // message is formatted with the limit 255.
            if (value.Length > 255)
            {
                return new ValidateResponse<string>(
                    value, 
                    new Result(
                        "data is too long", 
                        DescriptionHelper.InvalidValueHeader(this), 
                        string.Format(CultureInfo.CurrentCulture, Resources.StringTooLong_Message, 255)));
            }

            if (! OtherEncoding.WestEurope.MeetsEncoding(value))
            {
                return new ValidateResponse<string>(
                    value, 
                    new Result(
                        "string can't be encoded as West European", 
                        DescriptionHelper.InvalidValueHeader(this), 
                        Resources.BadCharacter_Message));
            }

            // Text that passes both local checks still needs the manager's approval.
            return Manager.Validate(this, value);
        }

        public IWritable<string> WriteSource { get; set; }

        #endregion

        #region trend

        public DatumVariantType DataUsage
        {
            [DebuggerStepThrough]
            get { return DatumVariantType.StringOnly; }
        }

        public Datum Maximum
        {
            [DebuggerStepThrough]
            get { return new Datum<string>(string.Empty, string.Empty, DateTime.MinValue); }
        }

        public Datum Minimum
        {
            [DebuggerStepThrough]
            get { return new Datum<string>(string.Empty, string.Empty, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The out datum is left null, and the failure message names this item's description.
            data = null;
            return new Result(
                    "try get data doesn't work for string data types.",
                    Resources.UnableToGetData_Header,
                    string.Format(CultureInfo.CurrentCulture, Resources.UnableToGetData_Message, Description));
        }

        #endregion
    }
}
