namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    ///     Marks the view model of a page layout or of a region of one.
    /// </summary>
    public interface IPageLayoutViewModel
    {
    }
}
