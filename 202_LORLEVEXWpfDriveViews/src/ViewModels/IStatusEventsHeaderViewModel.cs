/*
 * Exposes, for a status events header, a list of ports and a list of status event type names, each
 * with a settable current selection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using LORLEVEX.PresentationModels.ViewModels;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public interface IStatusEventsHeaderViewModel : IPropertyChangedViewModel, IComponentViewModel
    {
        /// <summary>
        /// Each entry pairs an integer with a string; SelectedPort has the same int type as those
        /// keys.
        /// </summary>
        ObservableCollection<KeyValuePair<int, string>> Ports { get; }
        int SelectedPort { get; set; }
        string SelectedStatusEventType { get; set; }
        ObservableCollection<string> StatusEventTypes { get; }
    }
}
