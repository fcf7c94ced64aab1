/*
 * Extends IDataManager with an IReadSourceFactory that supplies time-value readers and writers.
 */
namespace LORLEVEX.Model.DPI.Time
{
    using LORLEVEX.Model.Core;

    #region For Implementers of this IDpiTimeManager
    public interface IDpiTimeManager :
        IDataManager
    {

        IReadSourceFactory ReadSourceFactory { get; }
    }
    #endregion
}
