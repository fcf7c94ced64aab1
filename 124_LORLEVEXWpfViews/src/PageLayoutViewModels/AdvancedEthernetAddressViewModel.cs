/*
 * Keeps a controller IPv4 address in step between an Ethernet address view model and a NAT address
 * view model, and tracks whether the user changed it. The constructor loads the NAT view model,
 * derives the controller address from the Ethernet view model's selected type, and then records
 * three baseline values. While NAT routing is off, setting ControllerIPAddress also copies the
 * address into the NAT view model. Submitting turns the address back into either a private-network
 * last octet or a full address before the Ethernet view model writes to its model.
 */
using System;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class AdvancedEthernetAddressViewModel : NotifyPropertyChanged, IAdvancedEthernetAddressViewModel
    {
        public IEventScopes EventScopes { get; private set; }
        public IComponentViewModel NatAddressIPv4ViewModel { get; set; }
        
        /// <summary>
        /// These baselines are captured once, after loading. UpdateDirtyState compares them with
        /// current values as strings, so a null address compares as the empty string.
        /// </summary>
        private readonly string m_initialEthernetAddressValue;
        private readonly string m_initialOptionalAddressValue;
        private readonly bool m_initialNATRoutingEnabledValue;
        private bool m_isDirty;
        private IEthernetAddressViewModel m_ethernetAddressViewModel;
        private ModelRepository m_repository;
        private IPv4Address? m_controllerIPAddress;
        
        public IPv4Address? ControllerIPAddress 
        {
            get
            {
                return m_controllerIPAddress;
            }
            set
            {
                // Null and unchanged values are ignored. The NAT sync runs before the
                // notification, so listeners already see the updated NAT address.
                if (value.HasValue && m_controllerIPAddress != value)
                {
                    m_controllerIPAddress = value;
                    NatRoutingDisabledSync();
                    this.RaisePropertyChanged("ControllerIPAddress");
                }
            }
        }


        public IEnumerable<IValidationRule> ControllerIPAddressRules { get; private set; }

        public bool IsAdvancedEthernetAddressEnabled
        {
            get
            {
                return m_ethernetAddressViewModel.IsEthernetEnabled;
            }
        }

        public AdvancedEthernetAddressViewModel()
        { }

        public AdvancedEthernetAddressViewModel(ModelRepository repository, IComponentViewModel ethernetAddressViewModel)
        {
            m_repository = repository;
            EventScopes = repository.Get<IEventScopes>();
            m_ethernetAddressViewModel = (IEthernetAddressViewModel)ethernetAddressViewModel;
            NatAddressIPv4ViewModel = DefaultNatAddressViewModel.BuildDefaultControllerAddressViewModel(repository);
            // The NAT view model must be built and loaded before the next call, because loading
            // the controller address ends with NatRoutingDisabledSync, which reads this view model
            // and may write to it.
            NatAddressIPv4ViewModel.RetrieveFromModel();
            LoadConrollerIPAddressProperty();
            ControllerIPAddressRules = m_ethernetAddressViewModel.Rules;
            m_ethernetAddressViewModel.PropertyChanged += new PropertyChangedEventHandler(EthernetAddressViewModel_PropertyChanged);
            
            var natViewModel = GetNatAddressIPv4ViewModel();
            m_initialEthernetAddressValue = m_controllerIPAddress.ToString();
            m_initialOptionalAddressValue = natViewModel.Address.ToString();
            m_initialNATRoutingEnabledValue = natViewModel.NATRoutingEnabled;
        }

        public void UpdateDirtyState()
        {
            var natViewModel = GetNatAddressIPv4ViewModel();
            // A change in any one of the three values marks the view dirty; for example, turning
            // NAT routing on while both addresses stay the same still sets the flag. IsDirty
            // returns only what this method last computed, so it reports false until this method
            // is called.
            m_isDirty = m_initialEthernetAddressValue != m_controllerIPAddress.ToString()
                        || m_initialOptionalAddressValue != natViewModel.Address.ToString()
                        || m_initialNATRoutingEnabledValue != natViewModel.NATRoutingEnabled;
        }

        private DefaultNatAddressViewModel GetNatAddressIPv4ViewModel()
        {
            return (DefaultNatAddressViewModel)NatAddressIPv4ViewModel;
        }

        private void EthernetAddressViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every change on the Ethernet view model is forwarded under this one fixed name,
            // whichever property changed.
            this.RaisePropertyChanged("EthernetAddressViewModel_PropertyChanged");
        }

        private void NatRoutingDisabledSync()
        {
            INatAddressViewModel vm = (INatAddressViewModel)this.NatAddressIPv4ViewModel;
            // With NAT routing off, the NAT address mirrors the controller address; with it on,
            // the NAT address keeps whatever the user entered.
            if (vm.NATRoutingEnabled == false)
            {
                vm.Address = m_controllerIPAddress;
            }
        }

        private void LoadConrollerIPAddressProperty()
        {
            // Only the IPAddress and PrivateNetwork types set the controller address. For any
            // other type the previous value stays and only the final NAT sync runs.
            var val = m_ethernetAddressViewModel.SelectedEthernetValue.Value;

            if (val == EthernetType.IPAddress)
            {
                string controllerIP = m_ethernetAddressViewModel.IPAddress.ToString();
                if (controllerIP.IsNullOrEmpty())
                {
                    controllerIP = "0.0.0.0";
                }

                m_controllerIPAddress = new IPv4Address(IPv4Address.Parse(controllerIP));
                InitializeControllerIPAddressRules_IPv4(m_ethernetAddressViewModel.Rules);
            }

            if ( val == EthernetType.PrivateNetwork)
            {
                string controllerIP = string.Empty;
                // A missing last octet defaults to 1. Otherwise the octet is appended to the
                // resource prefix, so an octet of 25 gives the prefix followed by 25.
                if (m_ethernetAddressViewModel.PrivateNetworkLastOctet.ToString().IsNullOrEmpty())
                {
                    controllerIP = Resources.PrivateNetworkFirst3Octets + "1";
                }
                else
                {
                    controllerIP = Resources.PrivateNetworkFirst3Octets + m_ethernetAddressViewModel.PrivateNetworkLastOctet.ToString();
                }
                m_controllerIPAddress = new IPv4Address(IPv4Address.Parse(controllerIP));
                InitializeControllerIPAddressRules_Int(m_ethernetAddressViewModel.Rules);
            }
             NatRoutingDisabledSync();
        }



        private void InitializeControllerIPAddressRules_Int(IEnumerable<IValidationRule> enumerable)
        {
            ControllerIPAddressRules = m_ethernetAddressViewModel.Rules;
        }

        private void InitializeControllerIPAddressRules_IPv4(IEnumerable<IValidationRule> enumerable)
        {
            ControllerIPAddressRules = m_ethernetAddressViewModel.Rules;
        }

        private void SetEthernetAddressViewModelEthernetType()
        {
            // m_controllerIPAddress must hold a value here, because Nullable.Value throws
            // InvalidOperationException when it is empty.
            var b1 = m_controllerIPAddress.Value.IPAddressByte0;
            var b2 = m_controllerIPAddress.Value.IPAddressByte1;
            var b3 = m_controllerIPAddress.Value.IPAddressByte2;

            var isPrivateNetwork = b1 == (byte)192 && b2 == (byte)168 && b3 == (byte)1;

            if (isPrivateNetwork)
            {
                var pn = m_controllerIPAddress.Value.IPAddressByte3;
                m_ethernetAddressViewModel.PrivateNetworkLastOctet = pn;
                m_ethernetAddressViewModel.SelectedEthernetValue = new Datum<EthernetType>(EthernetType.PrivateNetwork, EthernetType.PrivateNetwork.ToLocalString(), DateTime.MinValue);
            }
            else
            {
                m_ethernetAddressViewModel.IPAddress = m_controllerIPAddress;
                m_ethernetAddressViewModel.SelectedEthernetValue = new Datum<EthernetType>(EthernetType.IPAddress, EthernetType.IPAddress.ToLocalString(), DateTime.MinValue);
            }
        }

        public void SubmitComponentViewModelData()
        {
            // The Ethernet view model is reclassified first, so UpdateToModel writes the new type
            // and value.
            SetEthernetAddressViewModelEthernetType();
            m_ethernetAddressViewModel.UpdateToModel();
        }

        public void LoadComponentViewModelData()
        {
            m_ethernetAddressViewModel.RetrieveFromModel();
            // Reloading the Ethernet view model first means the controller address is derived from
            // fresh model data. The NAT view model is not reloaded here.
            LoadConrollerIPAddressProperty();
        }

        public bool IsDirty()
        {
            return m_isDirty;
        }

        public bool HasValidationErrors()
        {
            // Only the NAT view model is checked. If it does not implement IValidationState, no
            // errors are reported.
            var validationViewModel = NatAddressIPv4ViewModel as IValidationState;
            return validationViewModel != null && validationViewModel.HasValidationErrors();
        }

        public bool HasBeenLoaded
        {
            get { return false; }
        }

        public void SetFocus()
        {
            var validationViewModel = NatAddressIPv4ViewModel as IValidationState;
            // A NAT view model that implements IValidationState must also implement ISetFocus, or
            // this cast throws InvalidCastException.
            if (validationViewModel != null) ((ISetFocus)validationViewModel).SetFocus();
        }

        public event EventHandler<EventArgs> ViewModelChanged
        {
            // Subscribing throws NotSupportedException and unsubscribing does nothing, so this
            // event never delivers a notification.
            add { throw new NotSupportedException(); }
            remove { }
        }
    }
}
