/*
 * Exposes an observable port list so bound views follow additions and removals.
 */
using System.Collections.ObjectModel;
using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    public interface IPortCollection
    {
        ObservableCollection<IPort> PortCollection { get; }
    }
}
