/*
 * Builds the connection format page from two region view models, a mode-select region and a
 * data-type region, both made from the same repository and modal event scope. The dirty and
 * validation queries return true if either region returns true, and each region that reports
 * validation errors is asked to take focus.
 */
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.PageLayoutViewModels;

namespace LORLEVEX.WpfViews
{
    public class ConnectionFormatViewModel : NotifyPropertyChanged, IConnectionFormatViewModel
    {
        public IModeSelectRegionViewModel ModeSelectRegionViewModel { get; }
        public IDataTypeRegionViewModel DataTypeRegionViewModel { get; }

        /// <summary>
        /// Always true, because nothing here waits for a load event.
        /// </summary>
        public bool HasBeenLoaded { get; } = true;

        public ConnectionFormatViewModel(ModelRepository repository, System.Guid frameworkModalEventScope)
        {
            ModeSelectRegionViewModel = new ModeSelectRegionViewModel(repository, frameworkModalEventScope);
            DataTypeRegionViewModel = new DataTypeRegionViewModel(repository, frameworkModalEventScope);
        }

        #region IDirtyState Members

        public bool IsDirty()
        {
            return ModeSelectRegionViewModel.IsDirty() || DataTypeRegionViewModel.IsDirty();
        }

        #endregion

        #region IValidationState Members

        public bool HasValidationErrors()
        {
            return ModeSelectRegionViewModel.HasValidationErrors() || DataTypeRegionViewModel.HasValidationErrors();
        }

        #endregion

        #region ISetFocus Members

        /// <summary>
        /// Both regions are checked in order, so when both have errors the data-type region is
        /// asked to take focus last.
        /// </summary>
        public void SetFocus()
        {
            if (ModeSelectRegionViewModel.HasValidationErrors())
            {
                ModeSelectRegionViewModel.SetFocus();
            }

            if (DataTypeRegionViewModel.HasValidationErrors())
            {
                DataTypeRegionViewModel.SetFocus();
            }
        }

        #endregion
    }
}
