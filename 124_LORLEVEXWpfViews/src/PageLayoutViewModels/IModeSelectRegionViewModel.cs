/*
 * Declares a page layout view model that combines dirty tracking, validation state, focus setting
 * and change notification, exposing its fields as a read-only list alongside one separate
 * component view model.
 */
namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    #region import list

    using System.Collections.Generic;
    using System.ComponentModel;

    using LORLEVEX.PresentationModels.ViewModels;
    using LORLEVEX.Utilities.EventAggregator;

    #endregion

    public interface IModeSelectRegionViewModel : IPageLayoutViewModel, IDirtyState, INotifyPropertyChanged, IValidationState, ISetFocus
    {
        #region public properties

        IReadOnlyList<IFieldViewModel> FieldViewModels { get; }

        IComponentViewModel DatalinkEnableViewModel { get; }

        #endregion
    }
}
