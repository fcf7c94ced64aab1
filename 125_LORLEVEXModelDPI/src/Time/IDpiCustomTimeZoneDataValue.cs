namespace LORLEVEX.Model.DPI.Time
{
    using LORLEVEX.Model.Core;

    /// <summary>
    /// The rules of the device's custom time zone, used when the active time zone is the custom one.
    /// </summary>
    public interface IDpiCustomTimeZoneDataValue :
        IDpiTimeZoneData, IWritableData<DpiTimeZoneData>
    {
    }
}
