/*
 * Exposes an online flag, a collection of per-port status event cards, and a header view model, as
 * well as a scroll command with a matching scrollbar-stopped event.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

using LORLEVEX.PresentationModels.ViewModels;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public interface IStatusEventsViewModel 
    {
        bool IsOnline { get; }
        ObservableCollection<IStatusEventPortCardViewModel> StatusEventPortCardViewModels { get; }
        IStatusEventsHeaderViewModel StatusEventsHeaderViewModel { get; }
        ICommand DeviceStatusScrollChanged { get; }
        event EventHandler<EventArgs> ScrollbarStopped;

        /// <summary>
        /// DisableUpdates and EnableUpdates take no arguments and return nothing, so callers cannot
        /// tell from this contract whether updates are currently paused.
        /// </summary>
        void DisableUpdates();
        void EnableUpdates();
    }
}
