/*
 * Builds the address page's port cards and its reset-device tool from the address page model held
 * in the repository. The page model's port collection feeds two paths: a key/label list for the
 * reset tool, and the per-port card view models, which are rebuilt on every read of
 * PortCardViewModels. Before each rebuild, page-level flags are copied onto every port model, and
 * the ports are then narrowed to the one picked in the port selection header. Any change raised by
 * the header makes bound views re-read the cards, while a change on the page model only copies
 * CanWrite onto the ports.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.Views;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public class AddressPageViewModel : NotifyPropertyChanged, IAddressPageViewModel
    {
        private IPortSelectionHeaderViewModel m_portSelectionHeaderViewModel;
        private IDeviceStatusModel m_statusEventsPresentationModel;
        private IAddressPageModel m_model;
        /// <summary>
        /// One collection instance that MakePortCardList clears and refills, so bindings keep the
        /// same object across rebuilds.
        /// </summary>
        private ObservableCollection<IPortCardViewModel> m_portCardViewModels;
        private System.Guid m_frameworkModalEventScope;
        private ModelRepository m_repository;

        public IPortSelectionHeaderViewModel PortSelectionHeaderViewModel
        {
            get
            {
                return m_portSelectionHeaderViewModel;
            }
        }

        public UserControl ResetDevice { get; set; }

        public ObservableCollection<IPortCardViewModel> PortCardViewModels
        {
            get
            {
                // Each read rebuilds every card view and view model, so reading this property is
                // not cheap and replaces earlier card instances.
                return MakePortCardList();
            }
        }

        public bool AreCommPortsPresent
        {
            get
            {
                // Counts filtered cards, so with one port selected this is at most 1; reading it
                // also rebuilds the card list.
                return PortCardViewModels.Count > 0;
            }
        }

        public AddressPageViewModel(ModelRepository repository, System.Guid frameworkModalEventScope)
        {
            m_statusEventsPresentationModel = repository.Get<IDeviceStatusModel>();
            m_repository = repository;
            m_frameworkModalEventScope = frameworkModalEventScope;
            m_model = repository.Get<IAddressPageModel>();
            m_model.PropertyChanged += Model_PropertyChanged;
            m_portCardViewModels = new ObservableCollection<IPortCardViewModel>();
            // The header must exist before SetResetDeviceTool, because AreCommPortsPresent filters
            // through PortSelectionHeaderViewModel.SelectedPort.
            m_portSelectionHeaderViewModel = new PortSelectionHeaderViewModel(m_model);
            m_portSelectionHeaderViewModel.PropertyChanged += PortSelectionHeaderViewModel_PropertyChanged;
            SetResetDeviceTool();
        }

        private void SetResetDeviceTool()
        {
            IMultiTool resetTool = new ResetDeviceToolModel(GetPortsList(), m_repository);
            // The tool keeps its own enabled state only when at least one card is present after
            // filtering.
            resetTool.IsEnabled = resetTool.IsEnabled & AreCommPortsPresent;
            ResetDevice = new MultiToolView(resetTool);
        }

        private List<KeyValuePair<int, string>> GetPortsList()
        {
            var ttmp = new List<KeyValuePair<int, string>>();
            foreach (var port in m_model.PortCollection)
            {
                // Key is the port number and the label is number plus description, for example
                // port 2 described "Ethernet" gives (2, "2 - Ethernet").
                ttmp.Add(new KeyValuePair<int,string>(port.PortNum, port.PortNum.ToString() + " - " + port.PortDescription));
            }
            return ttmp;
        }

        private ObservableCollection<IPortCardViewModel> MakePortCardList()
        {
            m_portCardViewModels.Clear();

            foreach (var port in GetFilteredPorts())
            {
                var addressPortCard = new AddressPortCardView(new AddressPortCardViewModel(m_repository, port, m_frameworkModalEventScope));
                m_portCardViewModels.Add(new PortCardViewModel(port, m_frameworkModalEventScope, addressPortCard));
            }
            return m_portCardViewModels;
        }

        private IEnumerable<IAddressPortModel> GetFilteredPorts()
        {
            var ports = new List<IAddressPortModel>();
            foreach (IAddressPortModel port in m_model.PortCollection)
            {
                // The copy-address warning shows only when the page asks for it and this port is
                // an online, connected comm module.
                port.ShowCopyAddressWarning = m_model.ShowCopyAddressWarning && port.IsConnectedCommModule && port.IsOnline;
                port.IsModuleIPEnabled = m_model.IsModuleIPEnabled;
                port.CanWrite = m_model.CanWrite;
                ports.Add(port);
            }
            ports = ListFilterPort(ports);
            return ports;
        }

        private List<IAddressPortModel> ListFilterPort(List<IAddressPortModel> addressPortList)
        {
            int selectedPortNumber = PortSelectionHeaderViewModel.SelectedPort;
            // -1 means no port is selected, so every port is kept; otherwise only ports with that
            // number remain, which may be none.
            if (selectedPortNumber != -1)
            {
               return addressPortList.Where(x => x.PortNum == selectedPortNumber).ToList();
            }
            else
            {
                return addressPortList;
            }
        }

        private void PortSelectionHeaderViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any header property change makes bound views re-read PortCardViewModels and so
            // rebuild the filtered cards.
            RaisePropertyChanged("PortCardViewModels");
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only CanWrite is pushed to the ports here; the warning and module-IP flags are
            // refreshed only when the cards are rebuilt.
            foreach (var port in m_model.PortCollection)
            {
                (port as IAddressPortModel).CanWrite = m_model.CanWrite;
            }
        }
    }
}
