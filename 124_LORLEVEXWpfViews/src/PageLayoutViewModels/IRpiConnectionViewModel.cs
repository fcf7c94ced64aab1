/*
 * Declares a read-only data page layout view model exposing a name, a spinner user control, and
 * double-valued minimum and maximum settings for that spinner.
 */
namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    using LORLEVEX.WpfViews.BaseTypes;

    public interface IRpiConnectionViewModel : IDataPageLayoutViewModel
    {
        #region properties

        string Name { get; }

        ComponentUserControl RpiSpinner { get; }

        double RpiSpinnerMin { get; }

        double RpiSpinnerMax { get; }

        #endregion properties
    }
}
