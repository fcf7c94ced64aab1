using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    ///     Holds information that persist across pages
    /// </summary>
    /// <remarks>
    ///     Requirement Pdf Ux
    /// </remarks>
    public interface IDataPageLayoutViewModel : IPageLayoutViewModel, IDirtyState
    {
        /// <summary>
        ///     Submits the component view model data.
        /// </summary>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        void SubmitComponentViewModelData();

        /// <summary>
        /// Loads the values for the component view model.
        /// </summary>
        void LoadComponentViewModelData();

    }
}
