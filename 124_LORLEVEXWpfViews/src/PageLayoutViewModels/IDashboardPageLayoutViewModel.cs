using System.Collections.ObjectModel;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    ///     Dashboard Page Layout View Model Interface
    /// </summary>
    /// <remarks>
    ///     Requirement Pdf Ux
    /// </remarks>
    public interface IDashboardPageLayoutViewModel : IDataPageLayoutViewModel, IPageLayoutViewModel, IDirtyState
    {
        /// <summary>
        ///     gets or sets Dashboard Collection
        /// </summary>
        /// <value>
        ///     The dashboard collection.
        /// </value>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        ObservableCollection<IDataPageLayoutViewModel> DashboardCollection { get; set; }
    }
}
