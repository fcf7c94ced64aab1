using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    ///     Status shown on the dashboard's status card; the card switches its live updates on while
    ///     it is shown.
    /// </summary>
    public interface IDeviceStatusViewModel : ILiveUpdates
    {
    }
}
