using System.Collections.ObjectModel;
using System.ComponentModel;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.PageLayoutViewModels;

namespace LORLEVEX.WpfViews
{
    /// <summary>
    /// Combines the page, dirty, validation and focus contracts with the two region view models it
    /// hosts.
    /// </summary>
    public interface IConnectionFormatViewModel : IPageLayoutViewModel, IDirtyState, INotifyPropertyChanged, IValidationState, ISetFocus
    {
        /// <summary>
        /// View Model of the Mode Select region
        /// </summary>
        IModeSelectRegionViewModel ModeSelectRegionViewModel { get; }

        /// <summary>
        /// View Model of the Data Collection region
        /// </summary>
        IDataTypeRegionViewModel DataTypeRegionViewModel { get; }
    }
}
