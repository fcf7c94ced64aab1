/*
 * Keeps the peripheral display objects shown in a summary view and offers one command that opens
 * the device definition modal on its peripherals page. The command does two things in order. First
 * it publishes a full-blocking event on the main modal scope whose content is a new device
 * definition modal, and disables the parent window close button. Then it publishes a page-changed
 * event on the device definition modal scope. Both events go through the synchronous publish, so
 * the modal is shown before its page is switched.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.DeviceDefinitionModal;
using LORLEVEX.WpfViews.EventAggregator;
using LORLEVEX.WpfViews.PeripheralHelpers;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.PeripheralViewModels
{
    /// <summary>
    /// ViewModel for PeripheralSummaryView
    /// </summary>
    public class PeripheralSummaryViewModel
    {
        private IEventScopes m_eventScopes;
        private ModelRepository m_repository;

        /// <summary>
        /// Returns a list of items that the peripheral summary view will be updated with.
        /// </summary>
        /// <value>The peripherals.</value>
        public ICollection<PeripheralDisplayObject> Peripherals
        {
            get;
            private set;
        }

        /// <summary>
        /// PeripheralSummaryViewModel ctor
        /// </summary>
        /// <param name="peripherals"></param>
        /// <param name="repository"></param>
        /// <param name="eventScopes"></param>
        public PeripheralSummaryViewModel(ICollection<PeripheralDisplayObject> peripherals, ModelRepository repository, IEventScopes eventScopes)
        {
            m_repository = repository;
            m_eventScopes = eventScopes;
            Peripherals = peripherals;
            // The modal is opened before the page change because the page-changed event is
            // published on the device definition modal's own scope.
            EditPeripheralsCommand = new RelayCommand(o =>
            {
                OpenDeviceDefinition();
                GoToPeripheralsPage();
            });
        }

        /// <summary>
        /// EditPeripheralsCommand
        /// </summary>
        public ICommand EditPeripheralsCommand { get; }
        
        private void OpenDeviceDefinition()
        {
            // The blocking event is scoped to the main modal scope, and its content comes from the
            // repository's IDeviceDefinitionModal.
            var udcFullBlockingEventArgs = new UdcFullBlockingEventArgs(m_eventScopes.MainModalScope);
            var deviceDefinitionModalVM = m_repository.Get<IDeviceDefinitionModal>();
            udcFullBlockingEventArgs.BlockingContent = deviceDefinitionModalVM.GetNewDeviceDefinitionModal();
            udcFullBlockingEventArgs.Margin = new Thickness(15);
            // The flag marks this blocking content as the device definition modal, not some other
            // full-blocking content.
            udcFullBlockingEventArgs.IsDeviceDefinitionModal = true;
            EventAggregatorSingleton.Instance.EventAggregator.SynchronousPublish(udcFullBlockingEventArgs);
            // This runs after the modal has been published, and it applies to the global event
            // scope rather than the modal scope.
            ParentWindowEventHelper.DisableParentWindowCloseButton(m_eventScopes.UDCGlobalEventScopeIdentifier);
        }

        private void GoToPeripheralsPage()
        {
            // PageName carries the localized peripherals page name, so the receiver matches on
            // that resource string.
            var pageChanged = new PageChangedEventArgs(m_eventScopes.DeviceDefinitionModalScope)
            {
                PageName = Resources.Peripherals
            };
            EventAggregatorSingleton.Instance.EventAggregator.SynchronousPublish(pageChanged);
        }
    }
}
