/*
 * Contract for changing DpiTimeZoneData that exposes its IDpiTimeClass as Manager.
 */
namespace LORLEVEX.Model.DPI.Time
{
    using LORLEVEX.Model.Core;
    public interface IDpiTimeZoneData :
        IChangingData<DpiTimeZoneData>
    {
        #region Owner
        IDpiTimeClass Manager { get; }
        #endregion
    }
}
