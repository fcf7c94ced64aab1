/*
 * Hosts the advanced runtime settings for a terminal project as a WPF panel whose controls are
 * kept in step with a view model and with the settings manager taken from the shell's global
 * services. The constructor loads the current runtime properties into the view model, makes it the
 * DataContext, and then fits the layout to the current platform. Network text boxes and their
 * checkboxes write each change to the service first and copy it into the view model only when the
 * service accepts it; a rejected change is undone by redrawing the controls from the view model.
 * The display and input settings write only to the view model. The shared m_Initializing flag
 * mutes every handler while code, not the user, is setting control values.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using PVcBridgePackage.Interfaces;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// Interaction logic for AdvancedSettingsEditorWPF.xaml
    /// </summary>
    public partial class AdvancedSettingsEditorWPF : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Raised after each click on the first-load checkbox; every subscriber is called
        /// separately, so an exception in one does not stop the rest.
        /// </summary>
        public event EventHandler IsSetTerminalOnFirstLoadValueChanged;
        /// <summary>
        /// Settings manager obtained from the bridge service. It can be null, and every write path
        /// checks it before use.
        /// </summary>
        readonly IPVcSettingsManager m_Service;

        /// <summary>
        /// True while control values are being set from code; the handlers return early so that
        /// programmatic changes are not written back as user edits.
        /// </summary>
        private bool m_Initializing;
        /// <summary>
        /// View model that holds the current settings and serves as the DataContext. Its nullable
        /// properties use null for "not set".
        /// </summary>
        private readonly JALROTIX.PVcSettingsPackage.VM.VMRunTimeSettingService vm_RunTimeSettingService;
        
        /// <summary>
        /// The order matters: the view model must be filled before UpdateUI reads from it, and the
        /// flag must be cleared before any user input arrives.
        /// </summary>
        public AdvancedSettingsEditorWPF()
        {

            InitializeComponent();

            m_Initializing = true;
            // The bridge service is cast to the settings-manager interface; if the service is
            // absent or lacks that interface, m_Service is null and the editor keeps working
            // against the view model alone.
            m_Service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(JALROTIX.PVcBridgePackage.Interfaces.SPVcBridgeServices)) as IPVcSettingsManager;



            vm_RunTimeSettingService = new VM.VMRunTimeSettingService();
            // Starts as a fresh object and is filled only when a service exists, so without a
            // service the view model is initialized from whatever defaults a new
            // ApplicationConfigService carries.
            ApplicationConfigService appConfig = new ApplicationConfigService();
            if (m_Service != null)
            {
                m_Service.GetRuntimeProperties(ref appConfig);
            }

            bool isContrastApplicable = CheckContrastApplicability();
            // The view model gets the same service reference before Initialize, in case Initialize
            // or later property setters depend on it.
            vm_RunTimeSettingService.Service = m_Service;
            vm_RunTimeSettingService.Initialize(appConfig, isContrastApplicable);

            m_Initializing = false;


            // The list's items are the boxed EnumScreenSaverMode values, which is why the handlers
            // can cast SelectedItem straight back to that enum.
            m_ScreenSaverModeList.ItemsSource = Enum.GetValues(typeof(EnumScreenSaverMode));
            this.DataContext = vm_RunTimeSettingService;
            // Runs last, after DataContext is set, because it reads the platform and then calls
            // UpdateUI, which needs the initialized view model.
            InitializeEditor();
        }

        /// <summary>
        /// Result goes to the view model's Initialize. It is false on both branches, whether or not
        /// the project organizer service is found.
        /// </summary>
        private bool CheckContrastApplicability()
        {
           IPVcPrjOrgService m_PVcPrjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (m_PVcPrjOrgService != null)
            {
                ApplicationInfo currentApplicationInfo;
                m_PVcPrjOrgService.GetCurrentApplicationInfo(out currentApplicationInfo);
                // The terminals with a contrast setting (X70, X120, X170, J170) are of another
                // family than this version's platform list holds.
                switch (currentApplicationInfo.PlatformInfo.PlatformType)
                {
                    default:
                        return false;
                }
            }
            else
            {
                Trace.TraceError("ProjectOrganizer service is Null,Enables the Contrast value");
                return false;
            }
        }

        /// <summary>
        /// Reads the current platform from the project organizer and shows or hides
        /// platform-specific parts of the layout, then refreshes all network controls. With no
        /// organizer service, both flags stay false and the Ethernet grid is hidden.
        /// </summary>
        public void InitializeEditor()
        {
           IPVcPrjOrgService m_PVcPrjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            bool isEthernetSetSupported = false;
            bool isHMX = false;
            if (m_PVcPrjOrgService != null)
            {
                ApplicationInfo currentApplicationInfo;
                m_PVcPrjOrgService.GetCurrentApplicationInfo(out currentApplicationInfo);
                isEthernetSetSupported = currentApplicationInfo.PlatformInfo.SupportsEthernet;
                // No HMX-series terminal is in this version's platform list, so isHMX stays false.
            }
            
            if (isEthernetSetSupported)
            {
                _GridEthernet.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden, not Collapsed, so the Ethernet grid still takes up its layout space and
                // the panel keeps the same size on every platform.
                _GridEthernet.Visibility = Visibility.Hidden;
            }
            if (isHMX)
            {
                // A zero-height GridLength collapses the USB row entirely, unlike the Ethernet
                // grid, which only becomes invisible.
                var usbRow = new System.Windows.GridLength(0);
                _USBRow.Height = usbRow;
            }
            UpdateUI();
        }

        /// <summary>
        /// Redraws every network control from the view model. For each setting, its checkbox is
        /// enabled only when IsSetTerminalOnFirstLoad is true, it is ticked when the value is
        /// non-null, and the matching text box is enabled only when both hold. For example, with
        /// the flag true and USBIPAddress null, the USB address checkbox is enabled and unticked,
        /// and its text box is disabled and empty.
        /// </summary>
        public void UpdateUI()
        {
            // Setting Text below raises TextChanged; the flag makes those handlers return at once,
            // so a redraw never writes back to the service and never recurses.
            m_Initializing = true;

            m_SetNetDeviceNameChkBox.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad;

            // Null means the setting is unset; an empty string means the setting is on but has no
            // value yet, so the box is ticked and the text is empty.
            m_SetNetDeviceNameChkBox.IsChecked = vm_RunTimeSettingService.NetworkDevName != null;
            m_DeviceNameText.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad && m_SetNetDeviceNameChkBox.IsChecked.Value;
            m_DeviceNameText.Text = vm_RunTimeSettingService.NetworkDevName != null ? vm_RunTimeSettingService.NetworkDevName : "";

            m_SetUSBIPAddrChkBox.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad;

            m_SetUSBIPAddrChkBox.IsChecked = vm_RunTimeSettingService.USBIPAddress != null;
            m_USBIPAddrText.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad && m_SetUSBIPAddrChkBox.IsChecked.Value;
            m_USBIPAddrText.Text = vm_RunTimeSettingService.USBIPAddress != null ? vm_RunTimeSettingService.USBIPAddress : "";

            m_SetUSBSubnetMaskChkBox.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad;

            m_SetUSBSubnetMaskChkBox.IsChecked = vm_RunTimeSettingService.USBIPSubnet != null;
            m_USBSubnetMaskText.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad && m_SetUSBSubnetMaskChkBox.IsChecked.Value;
            m_USBSubnetMaskText.Text = vm_RunTimeSettingService.USBIPSubnet != null ?vm_RunTimeSettingService.USBIPSubnet : "";

            m_SetUSBDefaultGatewayChkBox.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad;

            m_SetUSBDefaultGatewayChkBox.IsChecked = vm_RunTimeSettingService.USBIPDefaultGateway != null;
            m_USBDefaultGatewayText.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad && m_SetUSBDefaultGatewayChkBox.IsChecked.Value;
            m_USBDefaultGatewayText.Text = vm_RunTimeSettingService.USBIPDefaultGateway != null ? vm_RunTimeSettingService.USBIPDefaultGateway : "";

            m_SetEthernetUseDHCPChkBox.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad;

            // StaticIPDhcp is a nullable bool: null means unset, true means DHCP, false means a
            // static address.
            m_SetEthernetUseDHCPChkBox.IsChecked = vm_RunTimeSettingService.StaticIPDhcp.HasValue;
            m_radiobtnDHCP.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad && m_SetEthernetUseDHCPChkBox.IsChecked.Value;
            m_radiobtnStatic.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad && m_SetEthernetUseDHCPChkBox.IsChecked.Value;
            m_radiobtnDHCP.IsChecked = vm_RunTimeSettingService.StaticIPDhcp.HasValue ? vm_RunTimeSettingService.StaticIPDhcp.Value : false;
            // Static is always the opposite of DHCP, so when StaticIPDhcp is null the Static
            // button shows as selected, though both buttons are disabled because the checkbox is
            // unticked.
            m_radiobtnStatic.IsChecked = m_radiobtnDHCP.IsChecked.Value ? false : true;

            m_SetEthernetIPAddrChkBox.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad;

            m_SetEthernetIPAddrChkBox.IsChecked = vm_RunTimeSettingService.StaticIPAddress != null;
            m_EthernetIPAddrText.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad && m_SetEthernetIPAddrChkBox.IsChecked.Value;
            m_EthernetIPAddrText.Text = vm_RunTimeSettingService.StaticIPAddress != null ? vm_RunTimeSettingService.StaticIPAddress : "";

            m_SetEthernetSubnetMaskChkBox.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad;

            m_SetEthernetSubnetMaskChkBox.IsChecked = vm_RunTimeSettingService.StaticIPSubnet != null;
            m_EthernetSubnetMaskText.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad && m_SetEthernetSubnetMaskChkBox.IsChecked.Value;
            m_EthernetSubnetMaskText.Text = vm_RunTimeSettingService.StaticIPSubnet != null ? vm_RunTimeSettingService.StaticIPSubnet : "";

            m_SetEthernetDefaultGatewayChkBox.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad;

            m_SetEthernetDefaultGatewayChkBox.IsChecked = vm_RunTimeSettingService.StaticIPDefaultGateway != null;
            m_EthernetDefaultGatewayText.IsEnabled = vm_RunTimeSettingService.IsSetTerminalOnFirstLoad && m_SetEthernetDefaultGatewayChkBox.IsChecked.Value;
            m_EthernetDefaultGatewayText.Text = vm_RunTimeSettingService.StaticIPDefaultGateway != null ? vm_RunTimeSettingService.StaticIPDefaultGateway : "";
            m_Initializing = false;
        }

        /// <summary>
        /// The six address/name text handlers below share this pattern: the typed text goes to the
        /// service under the property's name, and the view model is updated only if
        /// SetRuntimeProperty returns true.
        /// </summary>
        private void m_EthernetIPAddrText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (m_Initializing)
                return;

            var value = this.m_EthernetIPAddrText.Text;
            if (m_Service != null && m_Service.SetRuntimeProperty("StaticIPAddress", value))
            {
                vm_RunTimeSettingService.StaticIPAddress = value;
            }
            else UpdateUI();
        }

        private void m_EthernetSubnetMaskText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (m_Initializing)
                return;

            var value = this.m_EthernetSubnetMaskText.Text;
            if (m_Service != null && m_Service.SetRuntimeProperty("StaticIPSubnet", value))
            {
                vm_RunTimeSettingService.StaticIPSubnet = value;
            }
            else UpdateUI();
        }

        private void m_EthernetDefaultGatewayText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (m_Initializing)
                return;

            var value = this.m_EthernetDefaultGatewayText.Text;
            if (m_Service != null && m_Service.SetRuntimeProperty("StaticIPDefaultGateway", value))
            {
                vm_RunTimeSettingService.StaticIPDefaultGateway = value;
            }
            else UpdateUI();
        }

        private void m_USBIPAddrText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (m_Initializing)
                return;

            var value = this.m_USBIPAddrText.Text;
            if (m_Service != null && m_Service.SetRuntimeProperty("USBIPAddress", value))
            {
                vm_RunTimeSettingService.USBIPAddress = value;
            }
            else UpdateUI();
        }

        private void m_USBSubnetMaskText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (m_Initializing)
                return;

            var value = this.m_USBSubnetMaskText.Text;
            if (m_Service != null && m_Service.SetRuntimeProperty("USBIPSubnet", value))
            {
                vm_RunTimeSettingService.USBIPSubnet = value;
            }
            else UpdateUI();
        }

        private void m_USBDefaultGatewayText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (m_Initializing)
                return;

            var value = this.m_USBDefaultGatewayText.Text;
            if (m_Service != null && m_Service.SetRuntimeProperty("USBIPDefaultGateway", value))
            {
                vm_RunTimeSettingService.USBIPDefaultGateway = value;
            }
            else UpdateUI();
        }
        private void m_DeviceNameText_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (m_Initializing)
                return;

            var value = this.m_DeviceNameText.Text;
            if (m_Service != null && m_Service.SetRuntimeProperty("NetworkDevName", value))
            {
                vm_RunTimeSettingService.NetworkDevName = value;
            }
            else UpdateUI();
        }


        /// <summary>
        /// The seven network checkbox handlers share this pattern: ticking stores "" (on, empty)
        /// and unticking stores null (off) in the view model, then pushes that value to the service
        /// without checking the result.
        /// </summary>
        private void m_SetNetDeviceNameChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A null IsChecked would only occur in a three-state checkbox; it is ignored, as is
            // any click during a programmatic update.
            if ((this.m_SetNetDeviceNameChkBox.IsChecked == null) || m_Initializing) return;

            if (m_SetNetDeviceNameChkBox.IsChecked.Value) vm_RunTimeSettingService.NetworkDevName = "";
            else vm_RunTimeSettingService.NetworkDevName = null;

            if (m_Service != null)
            {
                if (vm_RunTimeSettingService.NetworkDevName != null) m_Service.SetRuntimeProperty("NetworkDevName", vm_RunTimeSettingService.NetworkDevName);
                else m_Service.SetRuntimeProperty("NetworkDevName", null);
            }

            // The redraw enables or disables the matching text box to agree with the new tick
            // state and clears its text.
            UpdateUI();
        }

        private void m_SetUSBIPAddrChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_SetUSBIPAddrChkBox.IsChecked == null) || m_Initializing) return;

            if (m_SetUSBIPAddrChkBox.IsChecked.Value) vm_RunTimeSettingService.USBIPAddress = "";
            else vm_RunTimeSettingService.USBIPAddress = null;

            if (m_Service != null)
            {
                if (vm_RunTimeSettingService.USBIPAddress != null) m_Service.SetRuntimeProperty("USBIPAddress", vm_RunTimeSettingService.USBIPAddress);
                else m_Service.SetRuntimeProperty("USBIPAddress", null);
            }

            UpdateUI();
        }

        private void m_SetUSBSubnetMaskChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_SetUSBSubnetMaskChkBox.IsChecked == null) || m_Initializing) return;

            if (m_SetUSBSubnetMaskChkBox.IsChecked.Value) vm_RunTimeSettingService.USBIPSubnet = "";
            else vm_RunTimeSettingService.USBIPSubnet = null;

            if (m_Service != null)
            {
                if (vm_RunTimeSettingService.USBIPSubnet != null) m_Service.SetRuntimeProperty("USBIPSubnet", vm_RunTimeSettingService.USBIPSubnet);
                else m_Service.SetRuntimeProperty("USBIPSubnet", null);
            }

            UpdateUI();
        }

        private void m_SetUSBDefaultGatewayChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_SetUSBDefaultGatewayChkBox.IsChecked == null) || m_Initializing) return;

            if (m_SetUSBDefaultGatewayChkBox.IsChecked.Value) vm_RunTimeSettingService.USBIPDefaultGateway = "";
            else vm_RunTimeSettingService.USBIPDefaultGateway = null;

            if (m_Service != null)
            {
                if (vm_RunTimeSettingService.USBIPDefaultGateway != null) m_Service.SetRuntimeProperty("USBIPDefaultGateway", vm_RunTimeSettingService.USBIPDefaultGateway);
                else m_Service.SetRuntimeProperty("USBIPDefaultGateway", null);
            }

            UpdateUI();
        }
        private void m_SetEthernetUseDHCPChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_SetEthernetUseDHCPChkBox.IsChecked == null) || m_Initializing) return;

            // Ticking turns the setting on with false, so the redraw selects the Static radio
            // button rather than DHCP until the user picks DHCP.
            if (m_SetEthernetUseDHCPChkBox.IsChecked.Value) vm_RunTimeSettingService.StaticIPDhcp = false;
            else vm_RunTimeSettingService.StaticIPDhcp = null;

            if (m_Service != null)
            {
                if (vm_RunTimeSettingService.StaticIPDhcp.HasValue) m_Service.SetRuntimeProperty("StaticIPDhcp", vm_RunTimeSettingService.StaticIPDhcp);
                else m_Service.SetRuntimeProperty("StaticIPDhcp", null);
            }

            UpdateUI();

        }

        private void m_SetEthernetIPAddrChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_SetEthernetIPAddrChkBox.IsChecked == null) || m_Initializing) return;

            if (m_SetEthernetIPAddrChkBox.IsChecked.Value) vm_RunTimeSettingService.StaticIPAddress = "";
            else vm_RunTimeSettingService.StaticIPAddress = null;

            if (m_Service != null)
            {
                if (vm_RunTimeSettingService.StaticIPAddress != null) m_Service.SetRuntimeProperty("StaticIPAddress", vm_RunTimeSettingService.StaticIPAddress);
                else m_Service.SetRuntimeProperty("StaticIPAddress", null);
            }

            UpdateUI();
        }

        private void m_SetEthernetSubnetMaskChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_SetEthernetSubnetMaskChkBox.IsChecked == null) || m_Initializing) return;

            if (m_SetEthernetSubnetMaskChkBox.IsChecked.Value) vm_RunTimeSettingService.StaticIPSubnet = "";
            else vm_RunTimeSettingService.StaticIPSubnet = null;

            if (m_Service != null)
            {
                if (vm_RunTimeSettingService.StaticIPSubnet != null) m_Service.SetRuntimeProperty("StaticIPSubnet", vm_RunTimeSettingService.StaticIPSubnet);
                else m_Service.SetRuntimeProperty("StaticIPSubnet", null);
            }

            UpdateUI();
        }

        private void m_SetEthernetDefaultGatewayChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_SetEthernetDefaultGatewayChkBox.IsChecked == null) || m_Initializing) return;

            if (m_SetEthernetDefaultGatewayChkBox.IsChecked.Value) vm_RunTimeSettingService.StaticIPDefaultGateway = "";
            else vm_RunTimeSettingService.StaticIPDefaultGateway = null;

            if (m_Service != null)
            {
                if (vm_RunTimeSettingService.StaticIPDefaultGateway != null) m_Service.SetRuntimeProperty("StaticIPDefaultGateway", vm_RunTimeSettingService.StaticIPDefaultGateway);
                else m_Service.SetRuntimeProperty("StaticIPDefaultGateway", null);
            }

            UpdateUI();
        }

        /// <summary>
        /// The display and input checkbox handlers write only to the view model. Ticking copies the
        /// current control value, and unticking sets the property to null.
        /// </summary>
        private void m_BrightnessChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (m_Initializing) return;

            // Compares with true, so an indeterminate checkbox counts as unticked and clears
            // Brightness, unlike the other handlers, which return early on null.
            if (m_BrightnessChkBox.IsChecked == true)
            {
                try
                {
                    // If reading or converting the control's value throws, the catch sets a fixed
                    // fallback of 100.
                    vm_RunTimeSettingService.Brightness = (uint)m_BrightnessValue.Value;
                }
                catch
                {
                    vm_RunTimeSettingService.Brightness = 100;
                }
            }
            else vm_RunTimeSettingService.Brightness = null;
        }

        /// <summary>
        /// Turning the first-load option off makes every dependent setting unset. Each of the 14
        /// properties is cleared in the service, and each is cleared in the view model only where
        /// the service accepted the change. Nothing changes at all unless the service first accepts
        /// the new flag.
        /// </summary>
        private void m_SetRTOnFirstLoadChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_SetRTOnFirstLoadChkBox.IsChecked == null) || m_Initializing) return;

            var value = this.m_SetRTOnFirstLoadChkBox.IsChecked.Value;
            if (m_Service != null && m_Service.SetRuntimeProperty("IsSetTerminalOnFirstLoad", value))
            {
                vm_RunTimeSettingService.IsSetTerminalOnFirstLoad = value; if (!value)
                {
                    if (m_Service.SetRuntimeProperty("Brightness", null)) vm_RunTimeSettingService.Brightness = null;

                    if (m_Service.SetRuntimeProperty("Contrast", null)) vm_RunTimeSettingService.Contrast = null;

                    if (m_Service.SetRuntimeProperty("ScreenSaverMode", null)) vm_RunTimeSettingService.ScreenSaverMode = null;

                    if (m_Service.SetRuntimeProperty("ScreenSaverTimeout", null)) vm_RunTimeSettingService.ScreenSaverTimeout = null;

                    if (m_Service.SetRuntimeProperty("KeyRepeatRate", null)) vm_RunTimeSettingService.KeyRepeatRate = null;

                    if (m_Service.SetRuntimeProperty("KeyRepeatDelay", null)) vm_RunTimeSettingService.KeyRepeatDelay = null;

                    if (m_Service.SetRuntimeProperty("NetworkDevName", null)) vm_RunTimeSettingService.NetworkDevName = null;

                    if (m_Service.SetRuntimeProperty("USBIPAddress", null)) vm_RunTimeSettingService.USBIPAddress = null;

                    if (m_Service.SetRuntimeProperty("USBIPSubnet", null)) vm_RunTimeSettingService.USBIPSubnet = null;

                    if (m_Service.SetRuntimeProperty("USBIPDefaultGateway", null)) vm_RunTimeSettingService.USBIPDefaultGateway = null;

                    if (m_Service.SetRuntimeProperty("StaticIPDhcp", null)) vm_RunTimeSettingService.StaticIPDhcp = null;

                    if (m_Service.SetRuntimeProperty("StaticIPAddress", null)) vm_RunTimeSettingService.StaticIPAddress = null;

                    if (m_Service.SetRuntimeProperty("StaticIPSubnet", null)) vm_RunTimeSettingService.StaticIPSubnet = null;

                    if (m_Service.SetRuntimeProperty("StaticIPDefaultGateway", null)) vm_RunTimeSettingService.StaticIPDefaultGateway = null;
                    // Untick the six display and input checkboxes, which UpdateUI does not manage.
                    // Setting IsChecked from code does not raise Click, so their handlers do not
                    // run again here.
                    Unchecked();
                }
            }

            // Runs whether or not the service accepted the flag, so the network controls are
            // enabled or disabled according to the view model's flag.
            UpdateUI();
            if (this.IsSetTerminalOnFirstLoadValueChanged != null)
            {
                // Each delegate is invoked separately and its exception swallowed, so one failing
                // subscriber cannot block the others or abort this click.
                foreach (EventHandler eh in this.IsSetTerminalOnFirstLoadValueChanged.GetInvocationList())
                {
                    try
                    {
                        eh(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        private void m_ContrastChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_ContrastChkBox.IsChecked == null) || m_Initializing) return;

            if (m_ContrastChkBox.IsChecked.Value)
            {
                try
                {
                    // Same pattern as brightness, with 100 as the fallback when the value cannot
                    // be read.
                    vm_RunTimeSettingService.Contrast = (uint)m_ContrastValue.Value;
                }
                catch
                {
                    vm_RunTimeSettingService.Contrast = 100;
                }
            }
            else vm_RunTimeSettingService.Contrast = null;
        }

        private void m_ScreenSaverModeChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_ScreenSaverModeChkBox.IsChecked == null) || m_Initializing) return;

            if (m_ScreenSaverModeChkBox.IsChecked.Value)
            {
                try
                {
                    // SelectedItem holds a boxed EnumScreenSaverMode; if the cast throws, for
                    // example when nothing is selected, ENABLE_SS is used.
                    vm_RunTimeSettingService.ScreenSaverMode = (PVcCommonLibrary.Designtime.Enumerations.EnumScreenSaverMode)m_ScreenSaverModeList.SelectedItem;
                }
                catch
                {
                    vm_RunTimeSettingService.ScreenSaverMode = PVcCommonLibrary.Designtime.Enumerations.EnumScreenSaverMode.ENABLE_SS;
                }
            }
            else vm_RunTimeSettingService.ScreenSaverMode = null;
        }

        private void m_ScreenSaverTimeoutChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_ScreenSaverTimeoutChkBox.IsChecked == null) || m_Initializing) return;

            if (m_ScreenSaverTimeoutChkBox.IsChecked.Value)
            {
                try
                {
                    vm_RunTimeSettingService.ScreenSaverTimeout = (uint)m_ScreenSaverTimeoutValue.Value;
                }
                catch (Exception)
                {
                    // Fallback of 600 when the timeout control's value cannot be read or
                    // converted.
                    vm_RunTimeSettingService.ScreenSaverTimeout = 600;
                }
            }
            else vm_RunTimeSettingService.ScreenSaverTimeout = null;
        }

        private void m_KeyRepeatRateChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_KeyRepeatRateChkBox.IsChecked == null) || m_Initializing) return;

            if (m_KeyRepeatRateChkBox.IsChecked.Value)
            {
                try
                {
                    vm_RunTimeSettingService.KeyRepeatRate = (uint)m_KeyRepeatRateValue.Value;
                }
                catch
                {
                    // Fallback of 0 when the repeat-rate value cannot be read or converted.
                    vm_RunTimeSettingService.KeyRepeatRate = 0;

                }
            }
            else vm_RunTimeSettingService.KeyRepeatRate = null;

        }

        private void m_KeyRepeatDelayChkBox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if ((this.m_KeyRepeatDelayChkBox.IsChecked == null) || m_Initializing) return;

            if (m_KeyRepeatDelayChkBox.IsChecked.Value)
            {
                try
                {
                    vm_RunTimeSettingService.KeyRepeatDelay = (uint)m_KeyRepeatDelayValue.Value;
                }
                catch
                {
                    // Fallback of 375, the same value the focus-loss check below resets to.
                    vm_RunTimeSettingService.KeyRepeatDelay = 375;
                }
            }
            else vm_RunTimeSettingService.KeyRepeatDelay = null;
        }


        /// <summary>
        /// A new selection is copied into the view model only while the screen-saver checkbox is
        /// ticked; otherwise the mode stays null and the choice is kept only in the list.
        /// </summary>
        private void m_ScreenSaverModeList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (m_Initializing) return;

            if ((this.m_ScreenSaverModeChkBox.IsChecked == true))
            {
                var item = (EnumScreenSaverMode)m_ScreenSaverModeList.SelectedItem;
                vm_RunTimeSettingService.ScreenSaverMode = item;
            }

        }

        /// <summary>
        /// Called only after the first-load option is turned off, when the view model values behind
        /// these boxes have been cleared.
        /// </summary>
        private void Unchecked()
        {
            m_BrightnessChkBox.IsChecked = false;
            m_ContrastChkBox.IsChecked = false;
            m_ScreenSaverModeChkBox.IsChecked = false;
            m_KeyRepeatDelayChkBox.IsChecked = false;
            m_KeyRepeatRateChkBox.IsChecked = false;
            m_ScreenSaverTimeoutChkBox.IsChecked = false;
        }

        /// <summary>
        /// Keeps the delay within 200 to 2000 inclusive when focus leaves the control: 150 or 2500
        /// becomes 375, while 200 and 2000 are kept. It has no m_Initializing guard and writes only
        /// to the control, not to the view model.
        /// </summary>
        private void m_KeyRepeatDelayValue_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            var value = m_KeyRepeatDelayValue.Value;
            if ((value < 200) || (value > 2000))
            {
                m_KeyRepeatDelayValue.Value = 375;
            }
        }


        /// <summary>
        /// Selecting DHCP writes true. If the service rejects the write or is absent, UpdateUI
        /// restores both radio buttons from the view model.
        /// </summary>
        private void m_radiobtnDHCP_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (m_radiobtnDHCP.IsChecked == null || m_Initializing) return;

            var value = this.m_radiobtnDHCP.IsChecked.Value;

            if (m_Service != null && m_Service.SetRuntimeProperty("StaticIPDhcp", value))
            {
                vm_RunTimeSettingService.StaticIPDhcp = value;
            }
            else UpdateUI();
        }
        private void m_radiobtnStatic_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (m_radiobtnStatic.IsChecked == null || m_Initializing) return;

            // Negated because the stored flag means DHCP: clicking Static, which leaves it
            // checked, writes false.
            var value = !this.m_radiobtnStatic.IsChecked.Value;

            if (m_Service != null && m_Service.SetRuntimeProperty("StaticIPDhcp", value))
            {
                vm_RunTimeSettingService.StaticIPDhcp = value;
            }
            else UpdateUI();
        }



    }
}
