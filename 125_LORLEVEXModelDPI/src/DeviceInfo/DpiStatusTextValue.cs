/*
 * Holds a device's status text as a read-only string data item with an empty default, and records
 * whether the device reports its text as Unicode. Initialize has to run after the manager's
 * extended support bits hold the value read from the device, because IsUnicode is computed once
 * from that value and then kept. Strings cannot be trended: the trend limits are empty strings and
 * TryGetData always returns a failure.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;
using Datum = LORLEVEX.Utilities.Datum;

namespace LORLEVEX.Model.DPI.DeviceInfo
{
    internal class DpiStatusTextValue : BasicChangingData<string, IDpiDeviceInfoClass>, IDpiStatusTextValue
    {
        public DpiStatusTextValue(IDpiDeviceInfoClass manager): base(manager, PathName)
        {
        }

        public const string PathName = "StatusText";

        /// <summary>
        /// Determine if the value is UNICODE
        /// </summary>
        public void Initialize()
        {
            // Until this runs, IsUnicode is false, and later changes to the extended support bits
            // do not update it.
            IsUnicode = DpiInterpreter.IsUnicode(Manager.ExtendedSupportBits.Data.Value);
        }

        public bool IsUnicode { get; private set; }

        public override Datum<string> GetData(string value, DateTime utcTimeStamp)
        {
            // Null becomes an empty string, so neither the value nor its display text is ever
            // null.
            if (value.IsNull())
            {
                value = string.Empty;
            }
            return new Datum<string>(value, value, utcTimeStamp);
        }

        #region overridables

        public override string Description
        {
            [DebuggerStepThrough]
            get { return Resources.Desc_StatusText; }
        }

        public override Datum<string> Default
        {
            [DebuggerStepThrough]
            get
            {
                return new Datum<string>(string.Empty, string.Empty, DateTime.MinValue);
            }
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
            // Both limits are empty strings because text has no numeric range to chart.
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
            // The out datum is left null, and the failure result carries a localized header and a
            // message naming this item's description.
            data = null;
            return new Result(
                    "try get data doesn't work for string data types.",
                    Resources.UnableToGetData_Header,
                    string.Format(CultureInfo.CurrentCulture, Resources.UnableToGetData_Message, Description));
        }
        #endregion
    }
}
