using System.Windows.Controls;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    /// Banner that supplies its title as a view.
    /// </summary>
    public interface IBannerPageLayoutViewModel
    {
        /// <summary>
        ///     Gets the banner title view.
        /// </summary>
        /// <value>
        ///     The banner title view.
        /// </value>
        /// <remarks>
        ///     Requirement Pdf Ux
        /// </remarks>
        UserControl BannerTitleView { get; }
    }
}
