/*
 * Declares the contract for a page layout view model that exposes one replaceable component view
 * model per identity field, plus a nested page layout, a read-only field list and an Ethernet link
 * visibility flag. Because it extends INotifyPropertyChanged, WPF bindings can observe changes to
 * these settable properties through the PropertyChanged event.
 */
namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    #region import list

    using System.Collections.Generic;
    using System.ComponentModel;

    using LORLEVEX.PresentationModels.ViewModels;

    #endregion

    public interface IIdentityPageLayoutViewModel : IDataPageLayoutViewModel, INotifyPropertyChanged
    {
        #region public properties

        IComponentViewModel DeviceTypeViewModel { get; set; }

        IComponentViewModel ProductViewModel { get; set; }

        IComponentViewModel ConnectedModuleViewModel { get; set; }

        IComponentViewModel DeviceVendorNameViewModel { get; set; }

        IComponentViewModel DeviceParentNameViewModel { get; set; }

        IComponentViewModel DeviceNameViewModel { get; set; }

        IComponentViewModel DeviceDescriptionViewModel { get; set; }

        IComponentViewModel NetworkComboBoxViewModel { get; set; }

        IComponentViewModel NetworkAddressViewModel { get; set; }

        IComponentViewModel RevisionViewModel { get; set; }

        IComponentViewModel ElectronicKeyingViewModel { get; set; }

        IComponentViewModel DriveRatingViewModel { get; set; }

        IComponentViewModel RatingInfoViewModel { get; set; }

        /// <summary>
        /// Typed as a whole data page layout rather than a single component, so another page is
        /// nested inside this one.
        /// </summary>
        IDataPageLayoutViewModel NeedsMoreOptionsViewModel { get; set; }

        IReadOnlyList<IFieldViewModel> FieldViewModels { get; }

        IComponentViewModel SNNViewModel { get; set; }

        /// <summary>
        /// Get-only, unlike the other component view models here, so callers cannot replace it
        /// through this interface.
        /// </summary>
        IComponentViewModel SafetyFeedbackViewModel { get; }

        bool ShowAdvancedEthernetLink { get; set; }

        #endregion

        #region public methods

        void SetAdvancedEthernetLinkVisibility();

        #endregion
    }
}
