using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using System.ComponentModel;

namespace LORLEVEX.PresentationModels.ViewModels
{
    /// <summary>
    /// View model for the A to D datalink toggles. IsPageDirty reports dirty state for the whole
    /// page, not just this control.
    /// </summary>
    public interface IDatalinkEnableViewModel : IDirtyState, IValidationRulesSource, IComponentViewModel, INotifyPropertyChanged, ISetFocus
    {
        /// <summary>
        /// Gets or sets value indicating whether A IsSelected
        /// </summary>
        bool DatalinkAIsSelected { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether B IsSelected
        /// </summary>
        bool DatalinkBIsSelected { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether C IsSelected
        /// </summary>
        bool DatalinkCIsSelected { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether D IsSelected
        /// </summary>
        bool DatalinkDIsSelected { get; set; }

        bool IsVisible { get; }

        bool IsParameterColumnVisible { get; }

        bool IsEnabled { get; }

        bool IsInvalid { get; set; }

        bool IsFocused { get; set; }

        bool IsPageDirty { get; }
    }
}
