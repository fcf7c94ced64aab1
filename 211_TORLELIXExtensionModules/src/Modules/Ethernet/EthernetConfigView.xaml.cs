/*
 * Code-behind for the Ethernet configuration view. Load and unload events set the bound
 * EthernetPluginViewModel's IsControlFocused flag through the dispatcher. A mouse press on an
 * empty subnet mask box fills it with a mask derived from the IP address already entered.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TORLELIX.UIFramework.CommonControl;
using TORLELIX.Utility;

namespace TORLELIX.ExtensionModules.Modules.Ethernet
{
    /// <summary>
    /// Logic for EthernetConfigView.xaml
    /// </summary>
    public partial class EthernetConfigView : UserControl
    {
        /// <summary>
        /// Text that the address boxes are compared against to decide whether they are empty.
        /// </summary>
        private const string DefaultEmptyAddressValue = "...";
        public EthernetConfigView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only; it has an effect only when the DataContext is an EthernetPluginViewModel.
        /// </summary>
        private bool IsShowing
        {
            set
            {
                EthernetPluginViewModel vm = DataContext as EthernetPluginViewModel;
                if (vm != null)
                {
                    // BeginInvoke queues the update, so the flag changes after the current Loaded
                    // or Unloaded handler returns.
                    Dispatcher.BeginInvoke(new Action(() => { vm.IsControlFocused = value; }));
                }
            }
        }

        /// <summary>
        /// Auto generate subnet mask from the ip address when the subnet mask box is clicked while empty
        /// </summary>
        private void SubnetMaskBox_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            IPAddressControl ipAddressControl = sender as IPAddressControl;
            if (ipAddressControl != null)
            {
                // A mask is generated only when an IP address has been entered and the mask box is
                // still empty, so a mask the user typed is never overwritten.
                if (!IPAddressBox.Text.EqualsOrdinal(DefaultEmptyAddressValue) && SubnetMaskBox.Text.EqualsOrdinal(DefaultEmptyAddressValue))
                {
                    uint mask = EthernetUtil.AutoGenerateSubnetMask(IPAddressBox.IPAddress);
                    SubnetMaskBox.IPAddress = ConvertUtil.ConvertUINTToIPString(mask);
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            IsShowing = true;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            IsShowing = false;
        }
    }
}
