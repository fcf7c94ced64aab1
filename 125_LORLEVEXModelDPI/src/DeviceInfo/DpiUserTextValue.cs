/*
 * Holds a device's writable user text, a short string with an empty default. Initialize reads the
 * manager's extended support bits once to decide whether the device takes Unicode text, and
 * Validate depends on that flag, so Initialize should run after those bits have been read.
 * Validate turns null into empty, requires text that can be encoded as West European unless the
 * device is Unicode, limits the length to 16 characters, and then defers to the manager. Stored
 * changes notify the manager as configuration changes, and trending is refused for this string.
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
    internal class DpiUserTextValue : BasicChangingData<string, IDpiDeviceInfoClass>, IDpiUserTextValue
    {
        public DpiUserTextValue(IDpiDeviceInfoClass manager)
            : base(manager, PathName)
        {
        }

        /// <summary>
        /// Determine if the value is UNICODE
        /// </summary>
        public void Initialize()
        {
            // Until this runs, m_isUnicode stays false, so Validate applies the West European
            // encoding check.
            m_isUnicode = DpiInterpreter.IsUnicode(Manager.ExtendedSupportBits.Data.Value);
        }

        public const string PathName = "UserText";

        public bool IsUnicode
        {
            [DebuggerStepThrough] get { return m_isUnicode; }
        }

        #region IWritableData<string> Members

        public Result CanWrite
        {
            get { return Manager.CanWrite(this); }
        }

        /// <summary>
        /// No checks are made here apart from turning null into empty; rules are enforced only in
        /// Validate.
        /// </summary>
        public ValidateResponse<string> TryGetValue(string valueString)
        {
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

            // Devices that take Unicode skip the encoding check. Because encoding is checked
            // before length, an over-long string that also cannot be encoded reports the encoding
            // cause rather than the length cause.
            if (!m_isUnicode 
                && !OtherEncoding.WestEurope.MeetsEncoding(value))
            {
                return new ValidateResponse<string>(
                    value, 
                    new Result(
                        "non-unicode value can't be encoded as West-Europe: " + value,
                        DescriptionHelper.InvalidValueHeader(this),
                        Resources.InvalidUserText_Message,
                        new []{ Resources.InvalidUserText_CauseA_1 }));
            }

            // The length is the count of .NET string characters. For example, 17 characters fail
            // here with cause B, while exactly 16 pass on to the manager.
            if (value.Length > 16)
            {
                return new ValidateResponse<string>(
                    value, 
                    new Result(
                        "text string is more than 16 characters", 
                        DescriptionHelper.InvalidValueHeader(this), 
                        Resources.InvalidUserText_Message,
                        new[] { Resources.InvalidUserText_CauseB_1 }));
            }

            // Text that passes the local checks still needs the manager's approval.
            return Manager.Validate(this, value);
        }

        public IWritable<string> WriteSource { get; set; }

        #endregion

        public override Datum<string> GetData(string value, DateTime utcTimeStamp)
        {
            if (value.IsNull())
            {
                value = string.Empty;
            }
            return new Datum<string>(value, value, utcTimeStamp);
        }

        #region overridables

        public override Datum<string> Default
        {
            get { return new Datum<string>(string.Empty, string.Empty, DateTime.MinValue); }
        }

        public override string Description
        {
            [DebuggerStepThrough]
            get { return Resources.Desc_UserText; }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // Only a real change, as reported by the base class, notifies the manager, using the
            // new data's timestamp.
            bool isChanged = base.SetData(data, updater);
            if (isChanged)
            {
                Manager.ConfigValueChanged(updater, data.UtcTimeStamp);
            }
            return isChanged;
        }

        #endregion

        #region trend

        public DatumVariantType DataUsage
        {
            [DebuggerStepThrough]
            get { return DatumVariantType.StringOnly; }
        }

        public Datum Maximum
        {
            // Both limits are empty strings because text has no numeric range.
            get { return new Datum<string>(string.Empty, string.Empty, DateTime.MinValue); }
        }

        public Datum Minimum
        {
            get { return new Datum<string>(string.Empty, string.Empty, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The out datum is left null, and the failure result names this item's description.
            data = null;
            return new Result(
                    "try get data doesn't work for string data types.",
                    Resources.UnableToGetData_Header,
                    string.Format(CultureInfo.CurrentCulture, Resources.UnableToGetData_Message, Description));
        }
        #endregion
        /// <summary>
        /// Set only by Initialize; read by IsUnicode and Validate.
        /// </summary>
        bool m_isUnicode;
    }
}
