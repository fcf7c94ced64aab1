/*
 * Backs a dialog that picks a device to add to an I/O wiring. The constructor collects the
 * IAcfIoDeviceInfo entries listed directly by the resource's device info collection providers. It
 * wraps each one in a DeviceInfoViewModel and exposes them through a view filtered by SearchText.
 * The add command is enabled only when a device is selected and Order is free and at least
 * MinimumOrder. Running it adds the device through the wiring view model. It then moves both Order
 * and MinimumOrder to the next free order.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Data;
using System.Windows.Input;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Workbench.Wpf;
using ZalveLia.Workbench.Wpf.Core;
using ZalveLia.Workbench.Wpf.Extensions;

namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    public class DeviceSelectorViewModel : ObservableObject
    {
        /// <summary>
        /// Remains empty unless the resource has a connection info subpart.
        /// </summary>
        private readonly string _target = string.Empty;
        private string _searchText = string.Empty;
        private readonly ObservableCollection<IDeviceInfoViewModel> _availableDevices;
        private readonly IIoWiringViewModel _ioWiring;
        /// <summary>
        /// Order requested for the next device; checked against MinimumOrder and the orders the
        /// wiring already uses.
        /// </summary>
        private int _order;
        private string _alias;
        private string _comment;
        private IDeviceInfoViewModel _selectedDeviceInfo;
        private ICommand _addDeviceCommand;


        public string Target
        {
            get
            {
                return _target;
            }
        }

        public ICollectionView DevicesView
        {
            get;
            private set;
        }

        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                _searchText = value;
                // The field must be set before Refresh, because the filter reads _searchText while
                // re-evaluating each item.
                DevicesView.Refresh();
                NotifyPropertyChanged(() => SearchText);
            }
        }

        public IDeviceInfoViewModel SelectedDeviceInfo
        {
            get
            {
                return _selectedDeviceInfo;
            }
            set
            {
                _selectedDeviceInfo = value;
                NotifyPropertyChanged(() => SelectedDeviceInfo);
            }
        }

        public int Order
        {
            get
            {
                return _order;
            }
            set
            {
                _order = value;
                NotifyPropertyChanged(() => Order);
            }
        }
        /// <summary>
        /// Starts at the constructor's first available index and is raised after each add; changing
        /// it raises no change notification.
        /// </summary>
        public int MinimumOrder
        {
            get;
            private set;
        }

        public string Alias
        {
            get
            {
                return _alias;
            }
            set
            {
                _alias = value;
                NotifyPropertyChanged(() => Alias);
            }
        }

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                _comment = value;
                NotifyPropertyChanged(() => Comment);
            }
        }

        public ICommand AddDeviceCommand
        {
            get
            {
                // Created once on first access; the command consults CanAddDevice to decide
                // whether it can run.
                return _addDeviceCommand ?? (_addDeviceCommand = new RelayCommand(
                    c => OnAddDevice(),
                    c => CanAddDevice()));
            }
        }


        public DeviceSelectorViewModel(int firstAvailableIndex, IIoWiringViewModel ioWiring)
        {
            _ioWiring = ioWiring;
            // Takes only the top-level entries of each provider; nested devices appear through
            // each DeviceInfoViewModel's ChildDevices.
            var availableDeviceInfos = ioWiring.Resource.GetThreadElements<IAcfDeviceInfoCollectionProvider>()
                                                        .SelectMany(provider => provider.DeviceInfos)
                                                        .OfType<IAcfIoDeviceInfo>()
                                                        .Where(deviceInfo => deviceInfo != null)
                                                        .ToArray();
            _availableDevices = new ObservableCollection<IDeviceInfoViewModel>();
            foreach (var deviceInfo in availableDeviceInfos)
            {
                _availableDevices.Add(new DeviceInfoViewModel(deviceInfo));
            }
            DevicesView = CollectionViewSource.GetDefaultView(_availableDevices);
            // The cast holds because only DeviceInfoViewModel instances are added to the
            // collection.
            DevicesView.Filter = d => ((DeviceInfoViewModel)d).HasText(_searchText);
            SelectedDeviceInfo = null;

            MinimumOrder = firstAvailableIndex;
            // The requested order starts at the lowest allowed value.
            Order = MinimumOrder;

            var connection = ioWiring.Resource.FindSubpart<IAcfConnectionInfo>();
            if (connection != null)
            {
                _target = connection.DeviceInfo.Name;
            }
        }

        /// <summary>
        /// For example, with MinimumOrder 4, an Order of 3 fails; an Order of 5 fails if the wiring
        /// already uses 5; an unused order of 5 with a selection passes.
        /// </summary>
        private bool CanAddDevice()
        {
            if (_selectedDeviceInfo == null)
            {
                return false;
            }
            if (_order < MinimumOrder)
            {
                return false;
            }
            if (_ioWiring.OrderIsUsed(_order))
            {
                return false;
            }
            return true;
        }

        private void OnAddDevice()
        {
            // Alias and Comment are passed as they stand and may be null if never set.
            _ioWiring.AddDevice(SelectedDeviceInfo.Info, Order, Alias, Comment);
            // After the add, the requested order and its floor both move to the first free order,
            // so the next add cannot go below it.
            Order = _ioWiring.GetFirstAvailableOrder();
            MinimumOrder = Order;
        }

        public override string ToString()
        {
            return Target;
        }
    }
}
