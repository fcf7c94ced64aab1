/*
 * Shows a private network address part that binds straight to the network address view model
 * rather than to itself. The constructor casts the model, sets the event scopes and starts the
 * view read-only.
 */
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.PresentationModels.ViewModels;
using System;
using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.WpfViews.ComponentViews.NetworkAddress.EthernetAddressTypes
{
    /// <summary>
    /// Interaction logic for DefaultPrivateNetworkView.xaml
    /// </summary>
    public partial class DefaultPrivateNetworkView : ComponentUserControl
    {
        private INetworkAddressViewModel m_viewModel;
        public DefaultPrivateNetworkView(IComponentViewModel networkAddressViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope)
        {
            InitializeComponent();

            EventScopes = eventScopes;
            FrameworkModalEventScope = frameworkModalEventScope;

            // Throws InvalidCastException if the model does not implement
            // INetworkAddressViewModel.
            m_viewModel = (INetworkAddressViewModel)networkAddressViewModel;

            DataContext = m_viewModel;

            IsReadOnly = true;

        }
    }
}
