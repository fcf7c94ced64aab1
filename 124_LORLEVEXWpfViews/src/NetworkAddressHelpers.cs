/*
 * Static helpers that pick labels, views and view models for the network address area from the
 * concrete kind of IAddress held in the repository. Ethernet addresses get a combo-box view and
 * view model, and other kinds get blank placeholders. The header label tells indexed addresses
 * apart from Ethernet addresses.
 */
using System.Windows.Controls;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.ComponentViews;
using LORLEVEX.WpfViews.Properties;
using System;

namespace LORLEVEX.WpfViews
{
    public static class NetworkAddressHelpers
    {
        public static string DisplayNetworkLabel(ModelRepository repository)
        {
            IAddress address = repository.Get<IAddress>();

            // The indexed test comes first, so an address that implements both interfaces gets the
            // node label. An address that implements neither, or a null address, yields an empty
            // string.
            if (address is IIndexedAddress)
            {
                return Resources.IdentityHeader_Node;
            }
            else if (address is IEthernetAddress)
            {
                return Resources.IdentityHeader_EthernetAddress;
            }

            return string.Empty;
        }

        public static UserControl MakeEthernetComboBoxViewOrBlankView(ModelRepository repository, IComponentViewModel componentViewModel, Guid frameworkModalEventScope)
        {
            IAddress address = repository.Get<IAddress>();
            IEventScopes eventScopes = repository.Get<IEventScopes>();

            if (address is IEthernetAddress)
            {
                return DefaultEthernetAddressComboBoxView.BuildEthernetAddressComboBoxView(componentViewModel, eventScopes, frameworkModalEventScope);
            }
            else
            {
                return new BlankView();
            }
        }

        public static IComponentViewModel MakeEthernetComboBoxViewModelOrBlankViewModel(ModelRepository repository, INetworkAddressViewModel networkAddressViewModel)
        {
            IAddress address = repository.Get<IAddress>();

            if (address is IEthernetAddress)
            {
                return DefaultEthernetAddressComboBoxViewModel.BuildNetworkAddressComboBoxViewModel(repository, networkAddressViewModel);
            }
            else
            {
                return new BlankViewModel();
            }
        }

        public static UserControl NetworkAdddressControl(UserControl networkView)
        {
            // A BlankView input maps to a new BlankView. Any other input must be a
            // DefaultNetworkAddressView, or the cast below throws.
            if (networkView is BlankView)
            {
                //Don't do anything yet b/c there isn't a view on the Network Address Tab.
                return new BlankView();
            }

            DefaultNetworkAddressView identityView = (DefaultNetworkAddressView)networkView;
            // Returns the UserControl that the view currently hosts in its NetworkAddressControl.
            return (UserControl)identityView.NetworkAddressControl.Content;
        }

        public static bool ShowAdvancedEthernetLink(IEthernetAddressViewModel networkAddressViewModel)
        {
            // The link is hidden for the point-to-point and custom Ethernet types and whenever NAT
            // addresses are unsupported; every other type with NAT support shows it.
            // SelectedEthernetValue must be non-null here.
            if (networkAddressViewModel.SelectedEthernetValue.Value == EthernetType.PointToPoint ||
                networkAddressViewModel.SelectedEthernetValue.Value == EthernetType.Custom ||
                networkAddressViewModel.IsNatAddressSupported == false)
            {
                return false;
            }

            return true;
        }
    }
}
