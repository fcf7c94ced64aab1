/*
 * Extends the device status and live update contracts with read-only feedback and status text, a
 * fault flag, and a bindable fault details command.
 */
namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    #region imports

    using System.Windows.Input;

    using LORLEVEX.PresentationModels.Models;

    #endregion imports

    public interface ISingleDeviceStatusViewModel : IDeviceStatusViewModel, ILiveUpdates
    {
        #region properties

        string Feedback { get; }

        string Status { get; }

        bool IsFaulted { get; }

        ICommand FaultDetails { get; }

        #endregion properties
    }
}
