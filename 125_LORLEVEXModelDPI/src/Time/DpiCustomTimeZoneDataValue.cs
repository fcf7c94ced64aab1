using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// The rules of the device's custom time zone.
    /// </summary>
    class DpiCustomTimeZoneDataValue : BasicChangingData<DpiTimeZoneData, IDpiTimeClass>, IDpiCustomTimeZoneDataValue
    {
        internal DpiCustomTimeZoneDataValue(IDpiTimeClass owner, String pathId)
            : base(owner, pathId)
        {
        }

        public override Datum<DpiTimeZoneData> GetData(DpiTimeZoneData value, DateTime utcTimeStamp)
        {
            return new Datum<DpiTimeZoneData>(value, value.ToString(), utcTimeStamp);
        }

        public override string Description
        {
            [DebuggerStepThrough]
            get { return Resources.CustomTimeZoneDataDescription; }
        }

        public override Datum<DpiTimeZoneData> Default
        {
            get { return GetData(DpiTimeZoneData.DefaultTimeZoneData, DateTime.MinValue); }
        }

        /// <summary>
        /// The rules have no text form to parse.
        /// </summary>
        public ValidateResponse<DpiTimeZoneData> TryGetValue(string valueString)
        {
            return new ValidateResponse<DpiTimeZoneData>(DpiTimeZoneData.DefaultTimeZoneData, new Result("Cannot parse data from a string."));
        }

        public IWritable<DpiTimeZoneData> WriteSource { get; set; }

        public ValidateResponse<DpiTimeZoneData> Validate(DpiTimeZoneData value)
        {
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get { return Manager.CanWrite(this); }
        }
    }
}
