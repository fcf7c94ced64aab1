/*
 * Contract for a writable DpiTimeService value that exposes its IDpiTimeClass through Manager.
 */
namespace LORLEVEX.Model.DPI.Time
{
    using LORLEVEX.Model.Core;
    public interface IDpiTimeCommandWriteValue :
        IWritableData<DpiTimeService>
    {
        #region Owners
        IDpiTimeClass Manager { get; }
        #endregion


    }
}
