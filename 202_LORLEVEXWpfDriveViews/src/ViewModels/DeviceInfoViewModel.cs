namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using LORLEVEX.DrivePresentationModels.PresentationModels;
    using LORLEVEX.PresentationModels.Models;
    using LORLEVEX.PresentationModels.Repository;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.EventAggregator;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.WpfDriveViews.Views;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Controls presentation state of view components for device information page in Drive Manager.
    /// </summary>
    public class DeviceInfoViewModel : NotifyPropertyChanged, IDeviceInfoViewModel
    {
        private IEventScopes m_eventScopes;
        private IDeviceInfoModel m_model;
        private ModelRepository m_repository;
        private ObservableCollection<IPortCardViewModel> m_portCardViewModels;
        private IPortSelectionHeaderViewModel m_portSelectionHeaderViewModel;
        private Guid m_frameworkModalEventScope;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInfoViewModel"/> class.
        /// </summary>
        public DeviceInfoViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInfoViewModel"/> class.
        /// </summary>
        /// <param name="repository">ModelRepository</param>
        public DeviceInfoViewModel(ModelRepository repository, Guid frameworkModalEventScope)
        {
            // Both constructor overloads leave the port header and collections unset only in the
            // parameterless form; this one requires a non-null repository that can supply
            // IEventScopes and IDeviceInfoModel.
            m_repository = repository;
            m_eventScopes = repository.Get<IEventScopes>();
            m_frameworkModalEventScope = frameworkModalEventScope;
            m_model = repository.Get<IDeviceInfoModel>();
            m_portCardViewModels = new ObservableCollection<IPortCardViewModel>();
            // The header view model reads the same model, so its SelectedPort refers to port
            // numbers in m_model.PortCollection.
            m_portSelectionHeaderViewModel = new PortSelectionHeaderViewModel(m_model);
            // A change to any header property, not just the selection, rebuilds the card list on
            // the next read of PortCardViewModels.
            m_portSelectionHeaderViewModel.PropertyChanged += PortSelectionHeaderViewModel_PropertyChanged;
        }

        /// <summary>
        /// Indicates whether a message banner to denote an empty port list should be visible in the view.
        /// </summary>
        public bool IsEmptyPortListMessageVisible => IsOnline && PortCardViewModels.Count() == 0;

        /// <summary>
        /// Indicates whether the device is online.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return m_model.IsOnline;
            }
        }

        /// <summary>
        /// Indicates whether a message banner to denote an online state for the page should be visible.
        /// </summary>
        public bool IsPageOnlineMessageVisible => !IsOnline;
        /// <summary>
        /// Port card items that will be shown on the view.
        /// </summary>
        public ObservableCollection<IPortCardViewModel> PortCardViewModels
        {
            get
            {
                // Offline returns a fresh empty collection rather than clearing
                // m_portCardViewModels, so the cached cards from the last online read stay in the
                // field until the next rebuild.
                if (!IsOnline)
                {
                    return new ObservableCollection<IPortCardViewModel>();
                }

                // Every read rebuilds all cards, so binding this property several times builds new
                // detail views each time.
                return MakePortCardList();
            }
        }

        /// <summary>
        /// Gets Port Selection Header View Model
        /// </summary>
        public IPortSelectionHeaderViewModel PortSelectionHeaderViewModel => m_portSelectionHeaderViewModel;

        /// <summary>
        /// Returns the device info ports, filtered by the port selected in the Port Selection Header.
        /// </summary>
        /// <returns>Collection of Device Info Ports</returns>
        private IEnumerable<IDeviceInfoPort> GetFilteredStatusEventPorts()
        {
            List<IDeviceInfoPort> deviceInfoPortList = new List<IDeviceInfoPort>();

            foreach (IPort port in m_model.PortCollection)
            {
                // The cast throws InvalidCastException if any port in the collection does not
                // implement IDeviceInfoPort.
                deviceInfoPortList.Add((IDeviceInfoPort)port);
            }

            deviceInfoPortList = ListFilterPort(deviceInfoPortList);

            return deviceInfoPortList;
        }

        /// <summary>
        /// Return only one port if a port has been selected in the Port Selection Header.
        /// </summary>
        /// <returns>Collection of Device Info Ports - only one if a specific port is selected</returns>
        private List<IDeviceInfoPort> ListFilterPort(List<IDeviceInfoPort> deviceInfoPortList)
        {
            int selectedPortNumber = PortSelectionHeaderViewModel.SelectedPort;

            // -1 means no specific port is selected and all ports are kept; any other number keeps
            // only ports with that PortNum, which may leave the list empty.
            if (selectedPortNumber != -1)
            {
                return deviceInfoPortList.Where(x => x.PortNum == selectedPortNumber).ToList();
            }

            return deviceInfoPortList;
        }

        /// <summary>
        /// Create port card models for the ports that match the port selection.
        /// </summary>
        /// <returns>Port card view models to show on the screen.</returns>
        private ObservableCollection<IPortCardViewModel> MakePortCardList()
        {
            // The same collection instance is cleared and refilled, so bindings holding it see
            // Clear then one Add per port.
            m_portCardViewModels.Clear();

            foreach (IDeviceInfoPort port in GetFilteredStatusEventPorts())
            {
                var deviceInfoDetailsView = new DeviceInfoDetailsView(new DeviceInfoDetailsViewModel(port));
                m_portCardViewModels.Add(new PortCardViewModel(port, m_frameworkModalEventScope, deviceInfoDetailsView));
            }

            return m_portCardViewModels;
        }

        /// <summary>
        /// Perform updates when online state changes.
        /// </summary>
        /// <param name="sender">Received event arg sender</param>
        /// <param name="e">Received event arg</param>
        private void Model_OnlineStateChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(nameof(IsEmptyPortListMessageVisible));
            RaisePropertyChanged(nameof(IsOnline));
            RaisePropertyChanged(nameof(IsPageOnlineMessageVisible));
            RaisePropertyChanged(nameof(PortCardViewModels));
        }
        private void PortSelectionHeaderViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(PortCardViewModels));
            // The empty-list banner depends on the card count, so it must be re-raised whenever
            // the port filter changes.
            RaisePropertyChanged(nameof(IsEmptyPortListMessageVisible));
        }
    }
}
