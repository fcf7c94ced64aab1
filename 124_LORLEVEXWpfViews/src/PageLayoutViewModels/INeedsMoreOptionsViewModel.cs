/*
 * Declares a data page layout view model holding device type and revision components and a
 * settable extended display flag.
 */
namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    #region import list


    using LORLEVEX.PresentationModels.ViewModels;

    #endregion

    public interface INeedsMoreOptionsViewModel : IDataPageLayoutViewModel
    {
        #region public properties

        IComponentViewModel DeviceTypeViewModel { get; set; }

        IComponentViewModel RevisionViewModel { get; set; }

        /// <summary>
        /// A whole nested page layout, not a single component view model.
        /// </summary>
        IDataPageLayoutViewModel LogixNeedsMoreOptionsViewModel { get; set; }

        bool IsNeedsMoreOptionsExtendedShown { get; set; }

        #endregion
    }
}
