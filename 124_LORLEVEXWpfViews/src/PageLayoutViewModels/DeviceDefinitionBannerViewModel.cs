/*
 * Runs the banner of the device definition modal: title, close icon, close command, and the
 * upload, import and export button views. The constructor builds the three button view models from
 * the repository, loads them from their model, and then subscribes to the event aggregator.
 * Closing can come from the command or from a closed-connection event. Either way it publishes a
 * close request on the main modal scope, re-enables the parent window's close button and
 * unsubscribes. Submit, load and the dirty check pass through to the three button view models.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.EventAggregator;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class DeviceDefinitionBannerViewModel : IDeviceDefinitionBannerViewModel, ISubscriber<ClosedConnectionEventArgs>
    {
        private Guid m_mainModalScope = Guid.Empty;
        /// <summary>
        /// This scope is handed to each button view built below, separate from the main modal scope
        /// that the close request uses.
        /// </summary>
        private Guid m_frameworkModalEventScope;
        private Guid m_udcGlobalEventScope = Guid.Empty;
        private ModelRepository m_repository;
        private IEventScopes m_eventScopes;
        private UDCFramework m_udcFramework;

        private IComponentViewModel m_uploadButtonViewModel;
        private IComponentViewModel m_importButtonViewModel;
        private IComponentViewModel m_exportButtonViewModel;

        /// <summary>
        /// This constructor leaves every field at its default and does not subscribe to any event.
        /// </summary>
        public DeviceDefinitionBannerViewModel()
        {
        }

        public DeviceDefinitionBannerViewModel(ModelRepository repository, IEventScopes eventScopes, UDCFramework udcFramework, Guid frameworkModalEventScope)
        {
            m_mainModalScope = eventScopes.MainModalScope;
            m_udcGlobalEventScope = eventScopes.UDCGlobalEventScopeIdentifier;

            m_udcFramework = udcFramework;

            m_repository = repository;

            // The three button view models are assigned only when the repository holds a device
            // definition operations model.
            if (repository.Get<IDeviceDefinitionOperationsModel>().IsNotNull())
            {
                m_uploadButtonViewModel = DefaultOperationsViewModel.BuildDeviceDefinitionOperationsViewModel(repository);
                m_importButtonViewModel = DefaultOperationsViewModel.BuildDeviceDefinitionOperationsViewModel(repository);
                m_exportButtonViewModel = DefaultOperationsViewModel.BuildDeviceDefinitionOperationsViewModel(repository);
            }

            m_frameworkModalEventScope = frameworkModalEventScope;
            // The stored event scopes come from the repository, not from the eventScopes
            // parameter, which supplies only the two scope ids read above.
            m_eventScopes = repository.Get<IEventScopes>();

            // The button view models are loaded from their model before the subscription, so their
            // data is in place before any closed-connection event can arrive.
            LoadComponentViewModelData();
            EventAggregatorSingleton.Instance.EventAggregator.Subscribe(this);
        }

        public BitmapSource ModalCloseIcon => Resources.Close_16x.GetImageSource();

        public string Title => Resources.Device_Definition_BannerTitle;

        /// <summary>
        /// Each read creates a new RelayCommand that wraps the same close routine.
        /// </summary>
        public RelayCommand CloseModalCommand => new RelayCommand(SendCloseModalEvent);

        private void SendCloseModalEvent(object obj)
        {
            // The request goes to the main modal scope, and its two flags mark it as a close of
            // the device definition modal.
            UdcFullBlockingEventArgs closeModalMessage = new UdcFullBlockingEventArgs(m_mainModalScope)
            {
                CloseModal = true,
                IsDeviceDefinitionModal = true,
            };
            EventAggregatorSingleton.Instance.EventAggregator.Publish(closeModalMessage);
            ParentWindowEventHelper.EnableParentWindowCloseButton(m_udcGlobalEventScope);

            // After unsubscribing, later closed-connection events no longer reach this instance or
            // run the close sequence again.
            EventAggregatorSingleton.Instance.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// Each read builds a new view that is bound to the stored upload view model, event scopes
        /// and framework modal scope.
        /// </summary>
        public UserControl UploadButtonView => DefaultUploadView.BuildDefaultUploadView(m_uploadButtonViewModel, m_eventScopes, m_frameworkModalEventScope);

        public UserControl ImportButtonView => DefaultImportView.BuildDefaultImportView(m_importButtonViewModel, m_eventScopes, m_frameworkModalEventScope);

        public UserControl ExportButtonView => DefaultExportView.BuildDefaultExportView(m_exportButtonViewModel, m_eventScopes, m_frameworkModalEventScope);

        /// <summary>
        /// A lost connection closes the modal the same way the close command does. The null
        /// argument stands in for the command parameter, which the close routine ignores.
        /// </summary>
        public void OnEvent(ClosedConnectionEventArgs e)
        {
            SendCloseModalEvent( null );
        }

        public void SubmitComponentViewModelData()
        {
            m_uploadButtonViewModel.UpdateToModel();
            m_importButtonViewModel.UpdateToModel();
            m_exportButtonViewModel.UpdateToModel();
        }

        public void LoadComponentViewModelData()
        {
            m_uploadButtonViewModel.RetrieveFromModel();
            m_importButtonViewModel.RetrieveFromModel();
            m_exportButtonViewModel.RetrieveFromModel();
        }

        public bool IsDirty()
        {
            // The check short-circuits, so it stops at the first dirty button view model.
            return m_uploadButtonViewModel.IsDirty() ||
                m_importButtonViewModel.IsDirty() ||
                m_exportButtonViewModel.IsDirty();
        }
    }
}
