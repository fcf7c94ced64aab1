/*
 * Contract for choosing a safety feedback device from an observable collection, with a settable
 * selection and an enabled flag. Validation rules, dirty tracking and change events come from the
 * inherited interfaces.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface ISafetyFeedbackViewModel : IValidationRulesSource, INotifyPropertyChanged, IDirtyState, IPropertyChangedViewModel
    {
        ObservableCollection<ISafetyFeedbackDevice> FeedbackOptions { get; }

        ISafetyFeedbackDevice SelectedDevice { get; set; }

        Boolean IsFeedbackOptionsEnabled { get; }
    }
}
