using System;
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.BaseTypes;
using LORLEVEX.WpfViews.ComponentViews.NetworkAddress;
using LORLEVEX.WpfViews.ComponentViews.NetworkAddress.EthernetAddressTypes;
using LORLEVEX.PresentationModels.ViewModels;
using System.ComponentModel;
using LORLEVEX.PresentationModels.Models;


namespace LORLEVEX.WpfViews.ComponentViews
{
    /// <summary>
    /// Interaction logic for DefaultNetworkAddressView.xaml
    /// </summary>
    public partial class DefaultNetworkAddressView
    {
        private readonly INetworkAddressViewModel m_viewModel;
        /// <summary>
        /// Records which address type the shown sub-view was built for, so an unchanged type keeps
        /// the existing sub-view.
        /// </summary>
        private NetworkAddressType m_currentNetworkAddressType;
        private readonly IEventScopes m_eventScopes;
        private readonly bool m_editable;
        private readonly System.Guid m_frameworkModalEventScope;

        public DefaultNetworkAddressView(IComponentViewModel networkAddressViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope, bool editable)
        {
            InitializeComponent();

            m_editable = editable;
            m_viewModel = (INetworkAddressViewModel)networkAddressViewModel;
            m_eventScopes = eventScopes;
            m_frameworkModalEventScope = frameworkModalEventScope;
            // The initial sub-view is always built here, whatever the starting address type.
            NetworkAddressControl.Content = DetermineWhichControlToUse(m_viewModel.NetworkAddressType);

            m_currentNetworkAddressType = m_viewModel.NetworkAddressType;

            // Every property change schedules a display update, even when the address type is
            // unchanged.
            m_viewModel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
        }

        /// <summary>
        /// Builds the default network address view.
        /// </summary> 
        /// <param name="componentViewModel">The view model for this component.</param>
        /// <param name="eventScopes">Contains information regarding the scopes associated with this presentation layer.</param>
        /// <param name="frameworkModalEventScope">Dialog Event Scope.</param>
        /// <param name="editable">Returns if the view is editable.</param>
        /// <returns>UserControl.</returns>
        public static UserControl BuildDefaultNetworkAddressView(IComponentViewModel componentViewModel, IEventScopes eventScopes, Guid frameworkModalEventScope, bool editable)
        {
            return componentViewModel.CreateNewComponentView(() => new DefaultNetworkAddressView(componentViewModel, eventScopes, frameworkModalEventScope, editable));
        }

        /// <summary>
        /// Make the view for the privateNetwork radio button
        /// </summary>
        /// <returns>ComponentUserControl</returns>
        private ComponentUserControl MakePrivateNetworkView()
        {
            return new DefaultPrivateNetworkView(m_viewModel, m_eventScopes, m_frameworkModalEventScope);
        }

        /// <summary>
        /// Make the view for the IpAddress radio button
        /// </summary>
        /// <returns>ComponentUserControl</returns>
        private ComponentUserControl MakeIpAddressView()
        {
            return new DefaultIpAddressView(m_viewModel, m_eventScopes, m_frameworkModalEventScope);
        }

        /// <summary>
        /// Make the view for the HostName radio button
        /// </summary>
        /// <returns>ComponentUserControl</returns>
        private ComponentUserControl MakeHostNameView()
        {
            var hostNameView = new DefaultNameView(m_viewModel, m_eventScopes, m_frameworkModalEventScope);
            // Only the host name sub-view gets a fixed automation name.
            hostNameView.AutomationName = "IdentityPage_TextBox_EthernetHostName";
            return hostNameView;
        }

        /// <summary>
        /// Make the view for the AddressIndexer
        /// </summary>
        /// <returns>ComponentUserControl</returns>
        private ComponentUserControl MakeIndexedAddressView()
        {
            return new DefaultIndexedAddressView(m_viewModel, m_eventScopes, m_frameworkModalEventScope);
        }
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateDisplay();
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Determines which control to make based off the network address type selected.
        /// </summary>
        /// <param name="networkAddressType">Network Address Type selected.</param>
        /// <returns>ComponentUserControl.</returns>
        private ComponentUserControl DetermineWhichControlToUse(NetworkAddressType networkAddressType)
        {
            switch (networkAddressType)
            {
                case NetworkAddressType.PrivateNetworkEthernet:
                    return MakePrivateNetworkView();
                case NetworkAddressType.IPAddressEthernet:
                    return (MakeIpAddressView());
                case NetworkAddressType.HostNameEthernet:
                    return MakeHostNameView();
                case NetworkAddressType.CNETIndexed:
                    return MakeIndexedAddressView();
                // Indexed and scoped indexed addresses share the same editor.
                case NetworkAddressType.SlotsIndexed:
                    return MakeIndexedAddressView();
                // Unknown address types fall back to the IP address editor.
                default:
                    return MakeIpAddressView();
            }
        }

        /// <summary>
        /// Sets the display 
        /// </summary>
        private void SetDisplayControl()
        {
            // Rebuilding only on a type change keeps the current sub-view and its in-progress
            // input.
            if (m_currentNetworkAddressType != m_viewModel.NetworkAddressType)
            {
                NetworkAddressControl.Content = DetermineWhichControlToUse(m_viewModel.NetworkAddressType);
            }
            m_currentNetworkAddressType = m_viewModel.NetworkAddressType;
        }

        /// <summary>
        /// Updates the contents of the current display.
        /// </summary>
        private void UpdateDisplay()
        {
            // Deferred to the dispatcher so the swap happens on the UI thread after the current
            // change notification finishes.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SetDisplayControl();

                // A newly built sub-view starts read-only, so editable mode must be reapplied
                // after every update.
                if (m_editable)
                {
                    ((ComponentUserControl) NetworkAddressControl.Content).IsReadOnly = false;
                }
            }));
        }
    }
}
