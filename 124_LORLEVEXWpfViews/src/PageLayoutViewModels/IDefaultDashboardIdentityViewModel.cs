using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    /// Dashboard identity page, one component view model per field.
    /// </summary>
    public interface IDefaultDashboardIdentityViewModel : IDataPageLayoutViewModel, IPageLayoutViewModel, IDirtyState
    {
        /// <summary>
        /// Gets or sets the device name view model.
        /// </summary>
        IComponentViewModel DeviceNameViewModel
        {
            // Each field is settable so the page can swap component view models.
            get; set;
        }
        /// <summary>
        /// Gets or sets the device description view model.
        /// </summary>
        IComponentViewModel DeviceDescriptionViewModel
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the ADC enabled view model.
        /// </summary>
        IComponentViewModel AdcEnabledViewModel
        {
            get; set;
        }
      
        /// <summary>
        /// Gets or sets the device image view model.
        /// </summary>
        /// <value>The device image view model.</value>
        IComponentViewModel DeviceImageViewModel { get; set; }

        /// <summary>
        /// Gets or sets the Network view model.
        /// </summary>
        /// <value>The Network view model.</value>
        IComponentViewModel NetworkViewModel {get; set;}

        /// <summary>
        /// Gets or sets the device type view model.
        /// </summary>
        IComponentViewModel DeviceTypeViewModel
        {
            get; set;
        }
        /// <summary>
        /// Gets or sets the device product view model.
        /// </summary>
        IComponentViewModel DeviceProductViewModel
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the revision view model.
        /// </summary>
        IComponentViewModel RevisionViewModel
        {
            // Device revision.
            get; set;
        }

        /// <summary>
        /// Gets or sets the Electronic Keying view model.
        /// </summary>
        IComponentViewModel ElectronicKeyingViewModel
        {
            // Settings for electronic keying.
            get; set;
        }

        /// <summary>
        /// Gets or sets the Drive Rating view model.
        /// </summary>
        IComponentViewModel DriveRatingViewModel
        {
            // Drive rating shown on the page.
            get; set;
        }

        /// <summary>
        /// Gets or sets the tool bar view model.
        /// </summary>
        /// <value>The tool bar view model.</value>
        /// <remarks>
        /// Requirement BR307
        /// </remarks>
        IToolBarViewModel ToolBarViewModel { get; set; }

        /// <summary>
        /// This variable shows all of the peripherals list (non supported peripherals will be displayed)
        /// </summary>
        bool ShowPeripheralSummary 
        { 
            // When true, the summary lists all peripherals, including ones not supported.
            get; set; 
        }

    }
}
