/*
 * Builds the view model for the banner area. The constructor creates device-name, operations and
 * network-address component view models from the repository and loads them from the model straight
 * away. LoadComponentViewModelData pulls model values into the three components and raises change
 * notifications so bound views rebuild. SubmitComponentViewModelData pushes the components' values
 * back to the model. The title view is built afresh from the device-name component on every read.
 */
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.ComponentViews;
using System;
using System.Windows.Controls;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    // Implements IBannerPageLayoutViewModel, but still allow the interface to be customized by inheriting and overriding client implementations.
    public class BannerPageLayoutViewModel : NotifyPropertyChanged, IBannerPageLayoutViewModel
    {
        #region Fields
        /// <summary>
        /// Held only so it can be exposed through Repository; the components receive the repository
        /// directly when they are built.
        /// </summary>
        ModelRepository               m_repository;
        Guid                          m_frameworkModalEventScope;
        IComponentViewModel           m_deviceNameViewModel;
        IComponentViewModel           m_bannerAddressViewModel;
        IComponentViewModel           m_operationsViewModel;
        #endregion

        #region Properties
        /// <summary>
        /// Name of banner view - you can add your own by inheriting
        /// </summary>
        public virtual UserControl BannerTitleView
        {
            get
            {
                // Each read builds a new title view around the device-name component, so raising
                // BannerTitleView in LoadComponentViewModelData makes bindings pick up a fresh
                // view.
                return DefaultBannerTitleView.BuildDefaultBannerTitleView(m_deviceNameViewModel);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every field at its default value: no components are built and nothing is loaded.
        /// </summary>
        public BannerPageLayoutViewModel()
        {
        }

        public BannerPageLayoutViewModel(ModelRepository repository, Guid frameworkModalEventScope)
        {
            m_repository               = repository;

            m_deviceNameViewModel      = DefaultNameViewModel.BuildDeviceNameViewModel(repository);
            m_operationsViewModel      = DefaultOperationsViewModel.BuildOperationsViewModel(repository);
            m_bannerAddressViewModel   = DefaultNetworkAddressViewModel.BuildNetworkAddressViewModel(repository);

            m_frameworkModalEventScope = frameworkModalEventScope;
            // LoadComponentViewModelData is virtual, so a subclass override runs here, before that
            // subclass's own constructor body has run.
            LoadComponentViewModelData();
        }
        #endregion Constructors

        #region Virtual Methods        
        public Guid FrameworkModalEventScope { get { return m_frameworkModalEventScope; } }
        public ModelRepository Repository { get { return m_repository; } }
        #endregion Virtual Methods

        #region Methods
        // Virtual methods that sub-classes can override as-needed
        public virtual void LoadComponentViewModelData()
        {
            m_deviceNameViewModel.RetrieveFromModel();
            m_operationsViewModel.RetrieveFromModel();
            m_bannerAddressViewModel.RetrieveFromModel();

            RaisePropertyChanged("NetworkAddressView");
            RaisePropertyChanged("BannerTitleView");
        }

        public void SubmitComponentViewModelData()
        {
            // Unlike loading, submitting is not virtual, and it writes the components back in the
            // order device name, operations, network address.
            m_deviceNameViewModel.UpdateToModel();
            m_operationsViewModel.UpdateToModel();
            m_bannerAddressViewModel.UpdateToModel();
        }
        #endregion Methods
    }
}
