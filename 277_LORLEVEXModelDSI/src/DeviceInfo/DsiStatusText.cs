/*
 * Holds the device status text as a string changing-data value. Null is stored as an empty string,
 * the value has no numeric range, and it cannot be built from trend data.
 */
namespace LORLEVEX.Model.DSI.DeviceInfo
{
    using System;
    using Utilities;
    using Core;
    using StdDrive;

        internal class DsiStatusText : BasicChangingData<string, IDsiDeviceInfoClass>, IDsiStatusText
    {
        public DsiStatusText(IDsiDeviceInfoClass owner)
            : base(owner, "StatusText")
        {
        }

        public override Datum<string> GetData(string value, DateTime utcTimeStamp)
        {
            // Null is normalized so that both the value and its display text are always non-null
            // strings.
            if (value.IsNull())
            {
                value = String.Empty;
            }

            return new Datum<string>(value, value, utcTimeStamp);
        }

        public override Datum<string> Default
        {
            get { return GetData(String.Empty, DateTime.MinValue); }
        }

        public override string Description
        {
            get { return Properties.Resources.Desc_StatusText; }
        }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.StringOnly; }
        }

        public Datum Maximum
        {
            // Maximum and Minimum are both empty strings, because text has no range.
            get { return new Datum<string>(String.Empty, String.Empty, DateTime.MinValue); }
        }

        public Datum Minimum
        {
            get { return new Datum<string>(String.Empty, String.Empty, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Trend conversion always fails with null data, so callers must check the result
            // before using the output.
            data = null;
            return new Result("try get data doesn't work for string data types.",
                Properties.Resources.Unable_to_get_data,
                Properties.Resources.Unable_to_get_0_from_trend_data);
        }
    }
}
