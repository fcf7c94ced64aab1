/*
 * Groups a current time view model and a clock status view model with an online flag.
 */
using LORLEVEX.PresentationModels.ViewModels;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public interface ITimeObjectViewModel
    {
        ICurrentTimeViewModel CurrentTimeVM { get; }

        IClockStatusViewModel ClockStatusVM { get; }

        bool IsOnline { get; }
    }
}
