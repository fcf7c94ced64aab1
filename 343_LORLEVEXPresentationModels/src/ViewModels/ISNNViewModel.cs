/*
 * Contract for showing a read-only safety network number with dirty tracking and change
 * notification.
 */
using LORLEVEX.Utilities.EventAggregator;
using System.ComponentModel;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface ISNNViewModel : IComponentViewModel, IDirtyState, INotifyPropertyChanged
    {
        string SafetyNetworkNumber { get; }

    }
}
