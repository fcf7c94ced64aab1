using System;
using System.Diagnostics;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Time
{
    /// <summary>
    /// The ID of the time zone that the device uses, one of the IDs of its time zone list.
    /// </summary>
    class DpiActiveTimeZoneID : BasicChangingData<UInt16, IDpiTimeClass>, IDpiActiveTimeZoneID
    {
        internal DpiActiveTimeZoneID(IDpiTimeClass owner, String pathId)
            : base(owner, pathId)
        {
        }

        /// <summary>
        /// The ID that the catalog gives as the device's default.
        /// </summary>
        public UInt16 DefaultActiveTimeZoneID { get; set; }

        public override Datum<UInt16> GetData(UInt16 value, DateTime utcTimeStamp)
        {
            var zone = Manager.TimeZones.FirstOrDefaultZone(value);
            var text = zone.IsNull() || String.IsNullOrEmpty(zone.DisplayName)
                ? value.ToString(CultureInfo.CurrentCulture)
                : zone.DisplayName;
            return new Datum<UInt16>(value, text, value, utcTimeStamp);
        }

        public override string Description
        {
            [DebuggerStepThrough]
            get { return Resources.Desc_ActiveTimeZoneId; }
        }

        public override Datum<UInt16> Default
        {
            get { return GetData(DefaultActiveTimeZoneID, DateTime.MinValue); }
        }

        public ValidateResponse<UInt16> TryGetValue(string valueString)
        {
            UInt16 value;
            if (!Math2.TryParseInteger(valueString, out value))
            {
                return new ValidateResponse<UInt16>(0, CommonStrings.NotANumberError(valueString));
            }
            return new ValidateResponse<UInt16>(value, Result.GetSuccessResult());
        }

        public IWritable<UInt16> WriteSource { get; set; }

        public ValidateResponse<UInt16> Validate(UInt16 value)
        {
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get { return Manager.CanWrite(this); }
        }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            get { return GetData(UInt16.MinValue, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get { return GetData(UInt16.MaxValue, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = GetData((UInt16)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
    }

    static class DpiTimeZoneListExtensions
    {
        /// <summary>
        /// The zone of the list with the given ID, or null.
        /// </summary>
        public static DpiTimeZone FirstOrDefaultZone(this System.Collections.Generic.IEnumerable<DpiTimeZone> zones, UInt16 id)
        {
            foreach (var zone in zones)
            {
                if (zone.ID == id)
                    return zone;
            }
            return null;
        }
    }
}
