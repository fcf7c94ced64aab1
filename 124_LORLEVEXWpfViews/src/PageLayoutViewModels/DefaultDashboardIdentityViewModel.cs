/*
 * Holds the dashboard identity section: a toolbar plus ten component view models for device name,
 * description, AdcEnabled, image, network address, type, product, revision, electronic keying and
 * drive rating. All of them are built from the same repository. Load, submit and dirty checks call
 * the ten component view models in one fixed order, and the toolbar takes part in none of them. A
 * peripheral summary flag is exposed for binding.
 */
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class DefaultDashboardIdentityViewModel : NotifyPropertyChanged, IDefaultDashboardIdentityViewModel
    {
        private bool m_showPeripheralSummary;
        private ModelRepository m_repository;

        public bool ShowPeripheralSummary
        {
            get { return m_showPeripheralSummary; }
            // Raises PropertyChanged on every set, even when the value is unchanged.
            set
            {
                m_showPeripheralSummary = value;
                this.RaisePropertyChanged("ShowPeripheralSummary");
            }
        }

        public IToolBarViewModel ToolBarViewModel { get; set; }
        public IComponentViewModel DeviceNameViewModel { get; set; }
        public IComponentViewModel DeviceDescriptionViewModel { get; set; }
        public IComponentViewModel AdcEnabledViewModel { get; set; }

        public IComponentViewModel DeviceImageViewModel { get; set; }
        public IComponentViewModel NetworkViewModel { get; set; }
        public IComponentViewModel DeviceTypeViewModel { get; set; }
        public IComponentViewModel DeviceProductViewModel { get; set; }
        public IComponentViewModel RevisionViewModel { get; set; }
        public IComponentViewModel ElectronicKeyingViewModel { get; set; }
        public IComponentViewModel DriveRatingViewModel { get; set; }
        

        /// <summary>
        /// Leaves every component view model null, so they must be assigned through the public
        /// setters before load, submit or dirty checks run.
        /// </summary>
        public DefaultDashboardIdentityViewModel()
        { }
        public DefaultDashboardIdentityViewModel(ModelRepository repository)
        {
            m_repository = repository;
            ToolBarViewModel = DefaultToolBarViewModel.BuildToolBarViewModel(repository);
            DeviceNameViewModel = DefaultNameViewModel.BuildDeviceNameViewModel(repository);
            DeviceDescriptionViewModel = DefaultDeviceDescriptionViewModel.BuildDeviceDescriptionViewModel(repository);
            AdcEnabledViewModel = DefaultAdcEnabledViewModel.BuildAdcEnabledViewModel(repository);
            DeviceImageViewModel = DefaultDeviceImageViewModel.BuildDeviceImageViewModel(repository);
            NetworkViewModel = DefaultNetworkAddressViewModel.BuildNetworkAddressViewModel(repository);
            DeviceTypeViewModel = DefaultDeviceTypeViewModel.BuildDeviceTypeViewModel(repository);
            DeviceProductViewModel = DefaultProductViewModel.BuildProductViewModel(repository);
            RevisionViewModel = DefaultRevisionViewModel.BuildDefaultRevisionViewModel(repository);
            ElectronicKeyingViewModel = DefaultElectronicKeyingViewModel.BuildDefaultElectronicKeyingViewModel(repository);
            DriveRatingViewModel = DefaultDriveRatingViewModel.BuildDriveRatingViewModel(repository);
            // Loading runs only after all ten component view models exist, because it calls each
            // of them.
            LoadComponentViewModelData();
        }

        public void SubmitComponentViewModelData()
        {
            // Each component writes its own value to the model. An exception from one stops the
            // components after it from being written.
            DeviceNameViewModel.UpdateToModel();
            DeviceDescriptionViewModel.UpdateToModel();
            AdcEnabledViewModel.UpdateToModel();
            
            DeviceImageViewModel.UpdateToModel();
            NetworkViewModel.UpdateToModel();
            DeviceTypeViewModel.UpdateToModel();
            DeviceProductViewModel.UpdateToModel();
            RevisionViewModel.UpdateToModel();
            ElectronicKeyingViewModel.UpdateToModel();
            DriveRatingViewModel.UpdateToModel();
        }

        public void LoadComponentViewModelData()
        {
            DeviceNameViewModel.RetrieveFromModel();
            DeviceDescriptionViewModel.RetrieveFromModel();
            AdcEnabledViewModel.RetrieveFromModel();
            DeviceImageViewModel.RetrieveFromModel();
            NetworkViewModel.RetrieveFromModel();
            DeviceTypeViewModel.RetrieveFromModel();
            DeviceProductViewModel.RetrieveFromModel();
            RevisionViewModel.RetrieveFromModel();
            ElectronicKeyingViewModel.RetrieveFromModel();
            DriveRatingViewModel.RetrieveFromModel();
        }

        public bool IsDirty()
        {
            // Stops at the first dirty component, so the later ones are not asked.
            return DeviceNameViewModel.IsDirty() ||
                   DeviceDescriptionViewModel.IsDirty() ||
                   AdcEnabledViewModel.IsDirty() ||
                   DeviceImageViewModel.IsDirty() ||
                   NetworkViewModel.IsDirty() ||
                   DeviceTypeViewModel.IsDirty() ||
                   DeviceProductViewModel.IsDirty() ||
                   RevisionViewModel.IsDirty() ||
                   ElectronicKeyingViewModel.IsDirty() ||
                   DriveRatingViewModel.IsDirty();
        }
    }
}
