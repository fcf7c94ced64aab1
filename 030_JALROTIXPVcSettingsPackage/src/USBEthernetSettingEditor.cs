/*
 * Edits network settings held on an ApplicationConfigService: a network device name, the USB IP
 * address, subnet mask and gateway, and the Ethernet DHCP flag, IP address, subnet mask and
 * gateway. Each change is pushed by property name to a settings-manager service through
 * SetRuntimeProperty. Every setting has a "set" checkbox and a value control: null in the config
 * means unset, and ticking the checkbox stores an empty string (or false for DHCP). Value edits go
 * to the service first and reach the config only if the service accepts them; otherwise UpdateUI
 * rewrites the controls from the config. UpdateUI raises the shared m_Initializing flag so its own
 * writes to the controls don't re-enter the change handlers, and it first runs from
 * InitializeEditor, because the constructor leaves the controls unfilled.
 */
using Microsoft.VisualStudio.Shell;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.CommonLibrary.Runtime;
using JALROTIX.CommonLibrary.Runtime.SettingsManager;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// This class implements user control for USB setting editor UI
    /// </summary>
    public class USBEthernetSettingEditor : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Use this flag to identify whether the UI is initializing or not.
        /// </summary>
        private bool m_Initializing = false;

        /// <summary>
        /// Settings manager service used to push runtime properties.
        /// </summary>
        private readonly global::PVcBridgePackage.Interfaces.IPVcSettingsManager m_Service;

        /// <summary>
        /// Present config service to be used in editor when we need to define the retrieved
        /// app config service or undergoes some activities to change the data
        /// </summary>
        private readonly ApplicationConfigService m_AppConfigService;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer-created controls. The labels carry only resource text, and the table layout
        /// panels place each setting as a row: set checkbox in column 0, label in column 1 and
        /// value control in column 2.
        /// </summary>
        private Label label1;
        private TextBox m_DeviceNameText;
        /// <summary>
        /// Holds the USB panel in column 0 and the Ethernet panel in column 1 of its first row.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Contains the USB grid and its heading label3.
        /// </summary>
        private Panel m_USBSettingPanel;
        /// <summary>
        /// USB grid: row 0 is the IP address, row 1 the subnet mask, row 2 the default gateway.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel3;
        private CheckBox m_SetUSBIPAddrChkBox;
        private TextBox m_USBDefaultGatewayText;
        private Label label5;
        private TextBox m_USBSubnetMaskText;
        private TextBox m_USBIPAddrText;
        private Label label7;
        private CheckBox m_SetUSBDefaultGatewayChkBox;
        private Label label6;
        private CheckBox m_SetUSBSubnetMaskChkBox;
        private Label label3;
        /// <summary>
        /// Shown or hidden by InitializeEditor depending on whether the current platform supports
        /// Ethernet; the handlers of its controls stay attached either way.
        /// </summary>
        private Panel m_EthernetSettingPanel;
        /// <summary>
        /// Ethernet grid: row 0 is DHCP, row 1 the IP address, row 2 the subnet mask, row 3 the
        /// default gateway.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel4;
        /// <summary>
        /// Decides whether StaticIPDhcp is set at all (non-null), not whether DHCP is on.
        /// </summary>
        private CheckBox m_SetEthernetUseDHCPChkBox;
        private TextBox m_EthernetDefaultGatewayText;
        /// <summary>
        /// Holds the DHCP value itself; UpdateUI enables it only when the set checkbox above is
        /// ticked.
        /// </summary>
        private CheckBox m_EthernetUseDHCPChkBox;
        private TextBox m_EthernetSubnetMaskText;
        private CheckBox m_SetEthernetIPAddrChkBox;
        private TextBox m_EthernetIPAddrText;
        private Label label11;
        private CheckBox m_SetEthernetSubnetMaskChkBox;
        private CheckBox m_SetEthernetDefaultGatewayChkBox;
        private Label label8;
        private Label label10;
        private Label label9;
        private Label label4;
        /// <summary>
        /// Decides whether NetworkDevName is set (non-null); the name itself lives in
        /// m_DeviceNameText.
        /// </summary>
        private CheckBox m_SetNetDeviceNameChkBox;
        private Label label2;
        /// <summary>
        /// Holds the device name row, which sits outside the USB/Ethernet table.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel2;

        /// <summary>
        /// Initializes a new instance of the <see cref="USBEthernetSettingEditor"/> class.
        /// </summary>
        /// <param name="appConfigService">Currently active configuration service</param>
        public USBEthernetSettingEditor(ref ApplicationConfigService appConfigService)
        {
            // Set the intialization flag first.
            m_Initializing = true;

            // Initialize control components
            InitializeComponent();

            // Get the required gobal services we need for further steps.
            this.m_Service = Package.GetGlobalService(typeof(SPVcBridgeServices)) as global::PVcBridgePackage.Interfaces.IPVcSettingsManager;
            // The handlers write accepted values straight into this object, and UpdateUI reads
            // every control's state back from it, so it is what the controls are redrawn from.
            this.m_AppConfigService = appConfigService;

            // Attach events
            this.m_DeviceNameText.TextChanged += new EventHandler(this.m_DeviceNameText_TextChanged);
            // Handlers are attached only after InitializeComponent, so the resource values it
            // applies to these controls call none of them.
            this.m_SetNetDeviceNameChkBox.CheckedChanged += new EventHandler(this.m_SetNetDeviceNameChkBox_CheckedChanged);

            // Each setting gets two handlers: one for its value control, which asks the service
            // before storing, and one for its set checkbox, which stores "" or null and then
            // redraws.
            this.m_USBIPAddrText.TextChanged += new EventHandler(this.m_USBIPAddrText_TextChanged);
            this.m_SetUSBIPAddrChkBox.CheckedChanged += new EventHandler(this.m_SetUSBIPAddrChkBox_CheckedChanged);

            this.m_USBSubnetMaskText.TextChanged += new EventHandler(this.m_USBSubnetMaskText_TextChanged);
            this.m_SetUSBSubnetMaskChkBox.CheckedChanged += new EventHandler(this.m_SetUSBSubnetMaskChkBox_CheckedChanged);

            this.m_USBDefaultGatewayText.TextChanged += new EventHandler(this.m_USBDefaultGatewayText_TextChanged);
            this.m_SetUSBDefaultGatewayChkBox.CheckedChanged += new EventHandler(this.m_SetUSBDefaultGatewayChkBox_CheckedChanged);

            // DHCP is the one setting whose value control is a checkbox instead of a text box, so
            // both of its handlers listen to CheckedChanged.
            this.m_EthernetUseDHCPChkBox.CheckedChanged += new EventHandler(this.m_EthernetUseDHCPChkBox_CheckedChanged);
            this.m_SetEthernetUseDHCPChkBox.CheckedChanged += new EventHandler(this.m_SetEthernetUseDHCPChkBox_CheckedChanged);

            this.m_EthernetIPAddrText.TextChanged += new EventHandler(this.m_EthernetIPAddrText_TextChanged);
            this.m_SetEthernetIPAddrChkBox.CheckedChanged += new EventHandler(this.m_SetEthernetIPAddrChkBox_CheckedChanged);

            this.m_EthernetSubnetMaskText.TextChanged += new EventHandler(this.m_EthernetSubnetMaskText_TextChanged);
            this.m_SetEthernetSubnetMaskChkBox.CheckedChanged += new EventHandler(this.m_SetEthernetSubnetMaskChkBox_CheckedChanged);

            this.m_EthernetDefaultGatewayText.TextChanged += new EventHandler(this.m_EthernetDefaultGatewayText_TextChanged);
            this.m_SetEthernetDefaultGatewayChkBox.CheckedChanged += new EventHandler(this.m_SetEthernetDefaultGatewayChkBox_CheckedChanged);

            // Reset the intialization flag before ending.
            m_Initializing = false;
        }

        /// <summary>
        /// Method called when the use DHCP check box in set ethernet group box is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_SetEthernetUseDHCPChkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Skips changes made by UpdateUI, which raises m_Initializing while it writes Checked;
            // without this guard the redraw would send the value again and call UpdateUI from
            // inside itself.
            if (!m_Initializing)
            {
                // Ticking stores false rather than true, so a newly set DHCP value starts
                // unticked; unticking stores null, meaning not set.
                if (m_SetEthernetUseDHCPChkBox.Checked == true)
                {
                    this.m_AppConfigService.StaticIPDhcp = false;
                }
                else
                {
                    this.m_AppConfigService.StaticIPDhcp = null;
                }

                // Both branches pass the config's current value, null included, so the service
                // receives either false or null from this handler.
                if (this.m_AppConfigService.StaticIPDhcp != null)
                {
                    this.m_Service.SetRuntimeProperty("StaticIPDhcp", this.m_AppConfigService.StaticIPDhcp);
                }
                else
                {
                    this.m_Service.SetRuntimeProperty("StaticIPDhcp", null);
                }

                // Redraws so the DHCP value checkbox follows: after a tick it is enabled (given
                // IsSetTerminalOnFirstLoad) and unticked; after an untick it is disabled and
                // unticked, since null shows as false.
                UpdateUI();
            }
        }

        /// <summary>
        /// Method called when the use DHCP check box in ethernet group box is checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_EthernetUseDHCPChkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the programmatic Checked write that UpdateUI makes.
            if (!m_Initializing)
            {
                bool NewValue = m_EthernetUseDHCPChkBox.Checked;

                // The service is asked first. If it is missing (the short-circuit then skips the
                // call) or it returns false, UpdateUI puts back the stored DHCP value, undoing the
                // click.
                if (m_Service == null || !m_Service.SetRuntimeProperty("StaticIPDhcp", NewValue))
                {
                    //Reset the UI back if failed or impossible
                    this.UpdateUI();
                }
                else
                {
                    // The config changes only after the service accepted the value, which keeps
                    // the two in step.
                    this.m_AppConfigService.StaticIPDhcp = NewValue;
                }
            }

        }

        /// <summary>
        /// Method called when the device name text is edited
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_DeviceNameText_TextChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                // Every keystroke fires TextChanged, so the whole current text is sent each time;
                // typing "ab" sends "a" and then "ab".
                string NewValue = this.m_DeviceNameText.Text;

                // A rejected or unsendable value makes UpdateUI restore the text from
                // NetworkDevName, discarding the keystroke that caused it.
                if (m_Service == null || !m_Service.SetRuntimeProperty("NetworkDevName", NewValue))
                {
                    //Reset the UI back if failed or impossible
                    this.UpdateUI();
                }
                else
                {
                    this.m_AppConfigService.NetworkDevName = NewValue;
                }
            }
        }

        /// <summary>
        /// Same send-then-store pattern as the device name handler, under the runtime property name
        /// USBIPAddress; accepted text is kept in USBIPAddress.
        /// </summary>
        private void m_USBIPAddrText_TextChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                string NewValue = this.m_USBIPAddrText.Text;

                // On failure the box snaps back to the stored address, so the user sees the edit
                // vanish rather than an error.
                if (m_Service == null || !m_Service.SetRuntimeProperty("USBIPAddress", NewValue))
                {
                    //Reset the UI back if failed or impossible
                    this.UpdateUI();
                }
                else
                {
                    this.m_AppConfigService.USBIPAddress = NewValue;
                }
            }
        }
        /// <summary>
        /// Send-then-store for the USB subnet mask, under the property name USBIPSubnet.
        /// </summary>
        private void m_USBSubnetMaskText_TextChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                string NewValue = this.m_USBSubnetMaskText.Text;

                if (this.m_Service == null || !m_Service.SetRuntimeProperty("USBIPSubnet", NewValue))
                {
                    //Reset the UI back if failed or impossible
                    this.UpdateUI();
                }
                else
                {
                    this.m_AppConfigService.USBIPSubnet = NewValue;
                }
            }

        }
        /// <summary>
        /// Send-then-store for the USB gateway, under the property name USBIPDefaultGateway.
        /// </summary>
        private void m_USBDefaultGatewayText_TextChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                string NewValue = this.m_USBDefaultGatewayText.Text;

                if (this.m_Service == null || !m_Service.SetRuntimeProperty("USBIPDefaultGateway", NewValue))
                {
                    //Reset the UI back if failed or impossible
                    this.UpdateUI();
                }
                else
                {
                    this.m_AppConfigService.USBIPDefaultGateway = NewValue;
                }
            }
        }
        /// <summary>
        /// The Ethernet text fields map to the StaticIP* properties; this one sends and stores
        /// StaticIPAddress.
        /// </summary>
        private void m_EthernetIPAddrText_TextChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                string NewValue = this.m_EthernetIPAddrText.Text;

                if (m_Service == null || !m_Service.SetRuntimeProperty("StaticIPAddress", NewValue))
                {
                    //Reset the UI back if failed or impossible
                    this.UpdateUI();
                }
                else
                {
                    this.m_AppConfigService.StaticIPAddress = NewValue;
                }
            }
        }
        /// <summary>
        /// Send-then-store for the Ethernet subnet mask, under StaticIPSubnet.
        /// </summary>
        private void m_EthernetSubnetMaskText_TextChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                string NewValue = this.m_EthernetSubnetMaskText.Text;

                if (this.m_Service == null || !m_Service.SetRuntimeProperty("StaticIPSubnet", NewValue))
                {
                    //Reset the UI back if failed or impossible
                    this.UpdateUI();
                }
                else
                {
                    this.m_AppConfigService.StaticIPSubnet = NewValue;
                }
            }
        }
        /// <summary>
        /// Send-then-store for the Ethernet gateway, under StaticIPDefaultGateway.
        /// </summary>
        private void m_EthernetDefaultGatewayText_TextChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                string NewValue = this.m_EthernetDefaultGatewayText.Text;

                if (this.m_Service == null || !m_Service.SetRuntimeProperty("StaticIPDefaultGateway", NewValue))
                {
                    //Reset the UI back if failed or impossible
                    this.UpdateUI();
                }
                else
                {
                    this.m_AppConfigService.StaticIPDefaultGateway = NewValue;
                }
            }

        }

        /// <summary>
        /// Method called when the Set net device name check box has it checked changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_SetNetDeviceNameChkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Ignores the programmatic Checked write that UpdateUI makes.
            if (!m_Initializing)
            {
                // Ticking starts the name as an empty string, which counts as set because only
                // null means unset; unticking clears it to null.
                if (m_SetNetDeviceNameChkBox.Checked == true)
                {
                    this.m_AppConfigService.NetworkDevName = "";
                }
                else
                {
                    this.m_AppConfigService.NetworkDevName = null;
                }

                // Either branch sends the value just stored, so the service gets "" when ticked
                // and null when unticked.
                if (this.m_AppConfigService.NetworkDevName != null)
                {
                    this.m_Service.SetRuntimeProperty("NetworkDevName", this.m_AppConfigService.NetworkDevName);
                }
                else
                {
                    this.m_Service.SetRuntimeProperty("NetworkDevName", null);
                }

                // The redraw enables the text box only when ticked and shows it empty in both
                // cases, since the stored value is now "" or null.
                UpdateUI();
            }
        }

        /// <summary>
        /// Same tick/untick scheme as the device name, applied to USBIPAddress: ticking stores "",
        /// unticking stores null, the stored value is sent, and the controls are redrawn.
        /// </summary>
        private void m_SetUSBIPAddrChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                if (m_SetUSBIPAddrChkBox.Checked == true)
                {
                    // Re-ticking after an untick starts from "" again; an address entered earlier
                    // is not brought back.
                    this.m_AppConfigService.USBIPAddress = "";
                }
                else
                {
                    this.m_AppConfigService.USBIPAddress = null;
                }

                if (this.m_AppConfigService.USBIPAddress != null)
                {
                    this.m_Service.SetRuntimeProperty("USBIPAddress", this.m_AppConfigService.USBIPAddress);
                }
                else
                {
                    this.m_Service.SetRuntimeProperty("USBIPAddress", null);
                }

                UpdateUI();
            }
        }

        /// <summary>
        /// Tick/untick scheme for USBIPSubnet: "" when ticked, null when unticked, then sent and
        /// redrawn.
        /// </summary>
        private void m_SetUSBSubnetMaskChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                if (m_SetUSBSubnetMaskChkBox.Checked == true)
                {
                    this.m_AppConfigService.USBIPSubnet = "";
                }
                else
                {
                    this.m_AppConfigService.USBIPSubnet = null;
                }

                if (this.m_AppConfigService.USBIPSubnet != null)
                {
                    this.m_Service.SetRuntimeProperty("USBIPSubnet", this.m_AppConfigService.USBIPSubnet);
                }
                else
                {
                    this.m_Service.SetRuntimeProperty("USBIPSubnet", null);
                }

                UpdateUI();
            }
        }

        /// <summary>
        /// Tick/untick scheme for USBIPDefaultGateway: "" when ticked, null when unticked, then
        /// sent and redrawn.
        /// </summary>
        private void m_SetUSBDefaultGatewayChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                if (m_SetUSBDefaultGatewayChkBox.Checked == true)
                {
                    this.m_AppConfigService.USBIPDefaultGateway = "";
                }
                else
                {
                    this.m_AppConfigService.USBIPDefaultGateway = null;
                }

                if (this.m_AppConfigService.USBIPDefaultGateway != null)
                {
                    this.m_Service.SetRuntimeProperty("USBIPDefaultGateway", this.m_AppConfigService.USBIPDefaultGateway);
                }
                else
                {
                    this.m_Service.SetRuntimeProperty("USBIPDefaultGateway", null);
                }

                UpdateUI();
            }
        }
        /// <summary>
        /// Tick/untick scheme for StaticIPAddress: "" when ticked, null when unticked, then sent
        /// and redrawn.
        /// </summary>
        private void m_SetEthernetIPAddrChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                if (m_SetEthernetIPAddrChkBox.Checked == true)
                {
                    this.m_AppConfigService.StaticIPAddress = "";
                }
                else
                {
                    this.m_AppConfigService.StaticIPAddress = null;
                }

                if (this.m_AppConfigService.StaticIPAddress != null)
                {
                    this.m_Service.SetRuntimeProperty("StaticIPAddress", this.m_AppConfigService.StaticIPAddress);
                }
                else
                {
                    this.m_Service.SetRuntimeProperty("StaticIPAddress", null);
                }

                UpdateUI();
            }
        }
        /// <summary>
        /// Tick/untick scheme for StaticIPSubnet: "" when ticked, null when unticked, then sent and
        /// redrawn.
        /// </summary>
        private void m_SetEthernetSubnetMaskChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                if (m_SetEthernetSubnetMaskChkBox.Checked == true)
                {
                    this.m_AppConfigService.StaticIPSubnet = "";
                }
                else
                {
                    this.m_AppConfigService.StaticIPSubnet = null;
                }

                if (this.m_AppConfigService.StaticIPSubnet != null)
                {
                    this.m_Service.SetRuntimeProperty("StaticIPSubnet", this.m_AppConfigService.StaticIPSubnet);
                }
                else
                {
                    this.m_Service.SetRuntimeProperty("StaticIPSubnet", null);
                }

                UpdateUI();
            }
        }
        /// <summary>
        /// Tick/untick scheme for StaticIPDefaultGateway: "" when ticked, null when unticked, then
        /// sent and redrawn.
        /// </summary>
        private void m_SetEthernetDefaultGatewayChkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_Initializing)
            {
                if (m_SetEthernetDefaultGatewayChkBox.Checked == true)
                {
                    this.m_AppConfigService.StaticIPDefaultGateway = "";
                }
                else
                {
                    this.m_AppConfigService.StaticIPDefaultGateway = null;
                }

                if (this.m_AppConfigService.StaticIPDefaultGateway != null)
                {
                    this.m_Service.SetRuntimeProperty("StaticIPDefaultGateway", this.m_AppConfigService.StaticIPDefaultGateway);
                }
                else
                {
                    this.m_Service.SetRuntimeProperty("StaticIPDefaultGateway", null);
                }

                UpdateUI();
            }
        }

        /// <summary>
        /// Initialize editor and required components in it
        /// </summary>
        public void InitializeEditor()
        {
            // A missing project service leaves SupportEthernet false, which hides the Ethernet
            // panel.
            IPVcPrjOrgService m_PlatformMgr = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            bool SupportEthernet = false;

            if (m_PlatformMgr != null)
            {
                ApplicationInfo CurrentAppInfo;
                // Reads the current application's info through an out parameter; its platform info
                // decides Ethernet support.
                m_PlatformMgr.GetCurrentApplicationInfo(out CurrentAppInfo);
                SupportEthernet = CurrentAppInfo.PlatformInfo.SupportsEthernet;
            }

            // Hiding the panel does not clear any StaticIP* values already in the config; UpdateUI
            // still loads them into the hidden controls.
            m_EthernetSettingPanel.Visible = SupportEthernet;

            // Fills every control from the config. The constructor does not do this, so this call
            // is what first shows real values.
            UpdateUI();
        }

        /// <summary>
        /// Update UI to show current network settings.
        /// </summary>
        public void UpdateUI()
        {
            // Raised so the Checked and Text writes below, each of which fires its change event,
            // are ignored by the handlers instead of being sent back to the service.
            m_Initializing = true;

            //UpdateUI for network device name
            this.m_SetNetDeviceNameChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            // Checked must be set before the next line, which reads it to decide whether the text
            // box is enabled.
            this.m_SetNetDeviceNameChkBox.Checked = (m_AppConfigService.NetworkDevName != null);
            // The value control is editable only when IsSetTerminalOnFirstLoad holds and the
            // setting is set. When IsSetTerminalOnFirstLoad is false, both the checkbox and the
            // text box are disabled whatever the stored value.
            this.m_DeviceNameText.Enabled =  this.m_AppConfigService.IsSetTerminalOnFirstLoad && this.m_SetNetDeviceNameChkBox.Checked;
            // A null name shows as an empty box, so "" and null look the same in the text; only
            // the checkbox tells them apart.
            this.m_DeviceNameText.Text = m_AppConfigService.NetworkDevName != null ? m_AppConfigService.NetworkDevName : "";

            //UpdateUI for USB IP address            
            this.m_SetUSBIPAddrChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            // Each remaining group repeats the same four steps: enable the set checkbox, tick it
            // when the value is non-null, enable the value control when both hold, and show the
            // value or an empty one.
            this.m_SetUSBIPAddrChkBox.Checked = m_AppConfigService.USBIPAddress != null;
            this.m_USBIPAddrText.Enabled = this.m_AppConfigService.IsSetTerminalOnFirstLoad && this.m_SetUSBIPAddrChkBox.Checked;
            this.m_USBIPAddrText.Text = m_AppConfigService.USBIPAddress != null ? m_AppConfigService.USBIPAddress : "";

            //UpdateUI for USB IP subnet mask
            this.m_SetUSBSubnetMaskChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            this.m_SetUSBSubnetMaskChkBox.Checked = m_AppConfigService.USBIPSubnet != null;
            this.m_USBSubnetMaskText.Enabled = this.m_AppConfigService.IsSetTerminalOnFirstLoad && this.m_SetUSBSubnetMaskChkBox.Checked;
            this.m_USBSubnetMaskText.Text = m_AppConfigService.USBIPSubnet != null ? m_AppConfigService.USBIPSubnet : "";

            //UpdateUI for USB Gateway
            this.m_SetUSBDefaultGatewayChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            this.m_SetUSBDefaultGatewayChkBox.Checked = m_AppConfigService.USBIPDefaultGateway != null;
            this.m_USBDefaultGatewayText.Enabled = this.m_AppConfigService.IsSetTerminalOnFirstLoad && this.m_SetUSBDefaultGatewayChkBox.Checked;
            this.m_USBDefaultGatewayText.Text = m_AppConfigService.USBIPDefaultGateway != null ? m_AppConfigService.USBIPDefaultGateway : "";

            //UpdateUI for Ethernet Use DHCP
            this.m_SetEthernetUseDHCPChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            // For DHCP the value control is a checkbox. Null shows as both boxes unticked; false
            // shows as set ticked and value unticked; true shows as both ticked.
            this.m_SetEthernetUseDHCPChkBox.Checked = m_AppConfigService.StaticIPDhcp != null;
            this.m_EthernetUseDHCPChkBox.Enabled = this.m_AppConfigService.IsSetTerminalOnFirstLoad && this.m_SetEthernetUseDHCPChkBox.Checked;
            // Value is read only after the null check, since StaticIPDhcp is nullable and null
            // maps to unticked.
            this.m_EthernetUseDHCPChkBox.Checked = m_AppConfigService.StaticIPDhcp != null ? m_AppConfigService.StaticIPDhcp.Value : false;

            //UpdateUI for Ethernet IP address
            this.m_SetEthernetIPAddrChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            this.m_SetEthernetIPAddrChkBox.Checked = m_AppConfigService.StaticIPAddress != null;
            this.m_EthernetIPAddrText.Enabled = this.m_AppConfigService.IsSetTerminalOnFirstLoad && this.m_SetEthernetIPAddrChkBox.Checked;
            this.m_EthernetIPAddrText.Text = m_AppConfigService.StaticIPAddress != null ? m_AppConfigService.StaticIPAddress : "";

            //UpdateUI for Ethernet IP subnet mask
            this.m_SetEthernetSubnetMaskChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            this.m_SetEthernetSubnetMaskChkBox.Checked = m_AppConfigService.StaticIPSubnet != null;
            this.m_EthernetSubnetMaskText.Enabled = this.m_AppConfigService.IsSetTerminalOnFirstLoad && this.m_SetEthernetSubnetMaskChkBox.Checked;
            this.m_EthernetSubnetMaskText.Text = m_AppConfigService.StaticIPSubnet != null ? m_AppConfigService.StaticIPSubnet : "";

            //UpdateUI for Ethernet Gateway
            this.m_SetEthernetDefaultGatewayChkBox.Enabled = m_AppConfigService.IsSetTerminalOnFirstLoad;
            this.m_SetEthernetDefaultGatewayChkBox.Checked = m_AppConfigService.StaticIPDefaultGateway != null;
            this.m_EthernetDefaultGatewayText.Enabled = this.m_AppConfigService.IsSetTerminalOnFirstLoad && this.m_SetEthernetDefaultGatewayChkBox.Checked;
            this.m_EthernetDefaultGatewayText.Text = m_AppConfigService.StaticIPDefaultGateway != null ? m_AppConfigService.StaticIPDefaultGateway : "";

            // From here on, user edits reach the handlers again.
            m_Initializing = false;
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer components; it is disposed only on an explicit Dispose
            // (disposing true), not on a finalizer pass.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call releases the control's own resources, including its child controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(USBEthernetSettingEditor));
            this.label1 = new System.Windows.Forms.Label();
            this.m_DeviceNameText = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_USBSettingPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.m_SetUSBIPAddrChkBox = new System.Windows.Forms.CheckBox();
            this.m_USBDefaultGatewayText = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.m_USBSubnetMaskText = new System.Windows.Forms.TextBox();
            this.m_USBIPAddrText = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.m_SetUSBDefaultGatewayChkBox = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.m_SetUSBSubnetMaskChkBox = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_EthernetSettingPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.m_SetEthernetUseDHCPChkBox = new System.Windows.Forms.CheckBox();
            this.m_EthernetDefaultGatewayText = new System.Windows.Forms.TextBox();
            this.m_EthernetUseDHCPChkBox = new System.Windows.Forms.CheckBox();
            this.m_EthernetSubnetMaskText = new System.Windows.Forms.TextBox();
            this.m_SetEthernetIPAddrChkBox = new System.Windows.Forms.CheckBox();
            this.m_EthernetIPAddrText = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.m_SetEthernetSubnetMaskChkBox = new System.Windows.Forms.CheckBox();
            this.m_SetEthernetDefaultGatewayChkBox = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_SetNetDeviceNameChkBox = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.m_USBSettingPanel.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.m_EthernetSettingPanel.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // m_DeviceNameText
            // 
            this.m_DeviceNameText.AccessibleDescription = null;
            this.m_DeviceNameText.AccessibleName = null;
            resources.ApplyResources(this.m_DeviceNameText, "m_DeviceNameText");
            this.m_DeviceNameText.BackgroundImage = null;
            this.m_DeviceNameText.Font = null;
            this.m_DeviceNameText.Name = "m_DeviceNameText";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AccessibleDescription = null;
            this.tableLayoutPanel1.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackgroundImage = null;
            this.tableLayoutPanel1.Controls.Add(this.m_USBSettingPanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_EthernetSettingPanel, 1, 0);
            this.tableLayoutPanel1.Font = null;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_USBSettingPanel
            // 
            this.m_USBSettingPanel.AccessibleDescription = null;
            this.m_USBSettingPanel.AccessibleName = null;
            resources.ApplyResources(this.m_USBSettingPanel, "m_USBSettingPanel");
            this.m_USBSettingPanel.BackgroundImage = null;
            this.m_USBSettingPanel.Controls.Add(this.tableLayoutPanel3);
            this.m_USBSettingPanel.Controls.Add(this.label3);
            this.m_USBSettingPanel.Font = null;
            this.m_USBSettingPanel.Name = "m_USBSettingPanel";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AccessibleDescription = null;
            this.tableLayoutPanel3.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.BackgroundImage = null;
            this.tableLayoutPanel3.Controls.Add(this.m_SetUSBIPAddrChkBox, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.m_USBDefaultGatewayText, 2, 2);
            this.tableLayoutPanel3.Controls.Add(this.label5, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.m_USBSubnetMaskText, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.m_USBIPAddrText, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.label7, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.m_SetUSBDefaultGatewayChkBox, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.label6, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.m_SetUSBSubnetMaskChkBox, 0, 1);
            this.tableLayoutPanel3.Font = null;
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // m_SetUSBIPAddrChkBox
            // 
            this.m_SetUSBIPAddrChkBox.AccessibleDescription = null;
            this.m_SetUSBIPAddrChkBox.AccessibleName = null;
            resources.ApplyResources(this.m_SetUSBIPAddrChkBox, "m_SetUSBIPAddrChkBox");
            this.m_SetUSBIPAddrChkBox.BackgroundImage = null;
            this.m_SetUSBIPAddrChkBox.Font = null;
            this.m_SetUSBIPAddrChkBox.Name = "m_SetUSBIPAddrChkBox";
            this.m_SetUSBIPAddrChkBox.UseVisualStyleBackColor = true;
            // 
            // m_USBDefaultGatewayText
            // 
            this.m_USBDefaultGatewayText.AccessibleDescription = null;
            this.m_USBDefaultGatewayText.AccessibleName = null;
            resources.ApplyResources(this.m_USBDefaultGatewayText, "m_USBDefaultGatewayText");
            this.m_USBDefaultGatewayText.BackgroundImage = null;
            this.m_USBDefaultGatewayText.Font = null;
            this.m_USBDefaultGatewayText.Name = "m_USBDefaultGatewayText";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // m_USBSubnetMaskText
            // 
            this.m_USBSubnetMaskText.AccessibleDescription = null;
            this.m_USBSubnetMaskText.AccessibleName = null;
            resources.ApplyResources(this.m_USBSubnetMaskText, "m_USBSubnetMaskText");
            this.m_USBSubnetMaskText.BackgroundImage = null;
            this.m_USBSubnetMaskText.Font = null;
            this.m_USBSubnetMaskText.Name = "m_USBSubnetMaskText";
            // 
            // m_USBIPAddrText
            // 
            this.m_USBIPAddrText.AccessibleDescription = null;
            this.m_USBIPAddrText.AccessibleName = null;
            resources.ApplyResources(this.m_USBIPAddrText, "m_USBIPAddrText");
            this.m_USBIPAddrText.BackgroundImage = null;
            this.m_USBIPAddrText.Font = null;
            this.m_USBIPAddrText.Name = "m_USBIPAddrText";
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
            // 
            // m_SetUSBDefaultGatewayChkBox
            // 
            this.m_SetUSBDefaultGatewayChkBox.AccessibleDescription = null;
            this.m_SetUSBDefaultGatewayChkBox.AccessibleName = null;
            resources.ApplyResources(this.m_SetUSBDefaultGatewayChkBox, "m_SetUSBDefaultGatewayChkBox");
            this.m_SetUSBDefaultGatewayChkBox.BackgroundImage = null;
            this.m_SetUSBDefaultGatewayChkBox.Font = null;
            this.m_SetUSBDefaultGatewayChkBox.Name = "m_SetUSBDefaultGatewayChkBox";
            this.m_SetUSBDefaultGatewayChkBox.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // m_SetUSBSubnetMaskChkBox
            // 
            this.m_SetUSBSubnetMaskChkBox.AccessibleDescription = null;
            this.m_SetUSBSubnetMaskChkBox.AccessibleName = null;
            resources.ApplyResources(this.m_SetUSBSubnetMaskChkBox, "m_SetUSBSubnetMaskChkBox");
            this.m_SetUSBSubnetMaskChkBox.BackgroundImage = null;
            this.m_SetUSBSubnetMaskChkBox.Font = null;
            this.m_SetUSBSubnetMaskChkBox.Name = "m_SetUSBSubnetMaskChkBox";
            this.m_SetUSBSubnetMaskChkBox.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_EthernetSettingPanel
            // 
            this.m_EthernetSettingPanel.AccessibleDescription = null;
            this.m_EthernetSettingPanel.AccessibleName = null;
            resources.ApplyResources(this.m_EthernetSettingPanel, "m_EthernetSettingPanel");
            this.m_EthernetSettingPanel.BackgroundImage = null;
            this.m_EthernetSettingPanel.Controls.Add(this.tableLayoutPanel4);
            this.m_EthernetSettingPanel.Controls.Add(this.label4);
            this.m_EthernetSettingPanel.Font = null;
            this.m_EthernetSettingPanel.Name = "m_EthernetSettingPanel";
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AccessibleDescription = null;
            this.tableLayoutPanel4.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.BackgroundImage = null;
            this.tableLayoutPanel4.Controls.Add(this.m_SetEthernetUseDHCPChkBox, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.m_EthernetDefaultGatewayText, 2, 3);
            this.tableLayoutPanel4.Controls.Add(this.m_EthernetUseDHCPChkBox, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.m_EthernetSubnetMaskText, 2, 2);
            this.tableLayoutPanel4.Controls.Add(this.m_SetEthernetIPAddrChkBox, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.m_EthernetIPAddrText, 2, 1);
            this.tableLayoutPanel4.Controls.Add(this.label11, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.m_SetEthernetSubnetMaskChkBox, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.m_SetEthernetDefaultGatewayChkBox, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.label8, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.label10, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.label9, 1, 2);
            this.tableLayoutPanel4.Font = null;
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // m_SetEthernetUseDHCPChkBox
            // 
            this.m_SetEthernetUseDHCPChkBox.AccessibleDescription = null;
            this.m_SetEthernetUseDHCPChkBox.AccessibleName = null;
            resources.ApplyResources(this.m_SetEthernetUseDHCPChkBox, "m_SetEthernetUseDHCPChkBox");
            this.m_SetEthernetUseDHCPChkBox.BackgroundImage = null;
            this.m_SetEthernetUseDHCPChkBox.Font = null;
            this.m_SetEthernetUseDHCPChkBox.Name = "m_SetEthernetUseDHCPChkBox";
            this.m_SetEthernetUseDHCPChkBox.UseVisualStyleBackColor = true;
            // 
            // m_EthernetDefaultGatewayText
            // 
            this.m_EthernetDefaultGatewayText.AccessibleDescription = null;
            this.m_EthernetDefaultGatewayText.AccessibleName = null;
            resources.ApplyResources(this.m_EthernetDefaultGatewayText, "m_EthernetDefaultGatewayText");
            this.m_EthernetDefaultGatewayText.BackgroundImage = null;
            this.m_EthernetDefaultGatewayText.Font = null;
            this.m_EthernetDefaultGatewayText.Name = "m_EthernetDefaultGatewayText";
            // 
            // m_EthernetUseDHCPChkBox
            // 
            this.m_EthernetUseDHCPChkBox.AccessibleDescription = null;
            this.m_EthernetUseDHCPChkBox.AccessibleName = null;
            resources.ApplyResources(this.m_EthernetUseDHCPChkBox, "m_EthernetUseDHCPChkBox");
            this.m_EthernetUseDHCPChkBox.BackgroundImage = null;
            this.m_EthernetUseDHCPChkBox.Font = null;
            this.m_EthernetUseDHCPChkBox.Name = "m_EthernetUseDHCPChkBox";
            this.m_EthernetUseDHCPChkBox.UseVisualStyleBackColor = true;
            // 
            // m_EthernetSubnetMaskText
            // 
            this.m_EthernetSubnetMaskText.AccessibleDescription = null;
            this.m_EthernetSubnetMaskText.AccessibleName = null;
            resources.ApplyResources(this.m_EthernetSubnetMaskText, "m_EthernetSubnetMaskText");
            this.m_EthernetSubnetMaskText.BackgroundImage = null;
            this.m_EthernetSubnetMaskText.Font = null;
            this.m_EthernetSubnetMaskText.Name = "m_EthernetSubnetMaskText";
            // 
            // m_SetEthernetIPAddrChkBox
            // 
            this.m_SetEthernetIPAddrChkBox.AccessibleDescription = null;
            this.m_SetEthernetIPAddrChkBox.AccessibleName = null;
            resources.ApplyResources(this.m_SetEthernetIPAddrChkBox, "m_SetEthernetIPAddrChkBox");
            this.m_SetEthernetIPAddrChkBox.BackgroundImage = null;
            this.m_SetEthernetIPAddrChkBox.Font = null;
            this.m_SetEthernetIPAddrChkBox.Name = "m_SetEthernetIPAddrChkBox";
            this.m_SetEthernetIPAddrChkBox.UseVisualStyleBackColor = true;
            // 
            // m_EthernetIPAddrText
            // 
            this.m_EthernetIPAddrText.AccessibleDescription = null;
            this.m_EthernetIPAddrText.AccessibleName = null;
            resources.ApplyResources(this.m_EthernetIPAddrText, "m_EthernetIPAddrText");
            this.m_EthernetIPAddrText.BackgroundImage = null;
            this.m_EthernetIPAddrText.Font = null;
            this.m_EthernetIPAddrText.Name = "m_EthernetIPAddrText";
            // 
            // label11
            // 
            this.label11.AccessibleDescription = null;
            this.label11.AccessibleName = null;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Font = null;
            this.label11.Name = "label11";
            // 
            // m_SetEthernetSubnetMaskChkBox
            // 
            this.m_SetEthernetSubnetMaskChkBox.AccessibleDescription = null;
            this.m_SetEthernetSubnetMaskChkBox.AccessibleName = null;
            resources.ApplyResources(this.m_SetEthernetSubnetMaskChkBox, "m_SetEthernetSubnetMaskChkBox");
            this.m_SetEthernetSubnetMaskChkBox.BackgroundImage = null;
            this.m_SetEthernetSubnetMaskChkBox.Font = null;
            this.m_SetEthernetSubnetMaskChkBox.Name = "m_SetEthernetSubnetMaskChkBox";
            this.m_SetEthernetSubnetMaskChkBox.UseVisualStyleBackColor = true;
            // 
            // m_SetEthernetDefaultGatewayChkBox
            // 
            this.m_SetEthernetDefaultGatewayChkBox.AccessibleDescription = null;
            this.m_SetEthernetDefaultGatewayChkBox.AccessibleName = null;
            resources.ApplyResources(this.m_SetEthernetDefaultGatewayChkBox, "m_SetEthernetDefaultGatewayChkBox");
            this.m_SetEthernetDefaultGatewayChkBox.BackgroundImage = null;
            this.m_SetEthernetDefaultGatewayChkBox.Font = null;
            this.m_SetEthernetDefaultGatewayChkBox.Name = "m_SetEthernetDefaultGatewayChkBox";
            this.m_SetEthernetDefaultGatewayChkBox.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Font = null;
            this.label8.Name = "label8";
            // 
            // label10
            // 
            this.label10.AccessibleDescription = null;
            this.label10.AccessibleName = null;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Font = null;
            this.label10.Name = "label10";
            // 
            // label9
            // 
            this.label9.AccessibleDescription = null;
            this.label9.AccessibleName = null;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Font = null;
            this.label9.Name = "label9";
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // m_SetNetDeviceNameChkBox
            // 
            this.m_SetNetDeviceNameChkBox.AccessibleDescription = null;
            this.m_SetNetDeviceNameChkBox.AccessibleName = null;
            resources.ApplyResources(this.m_SetNetDeviceNameChkBox, "m_SetNetDeviceNameChkBox");
            this.m_SetNetDeviceNameChkBox.BackgroundImage = null;
            this.m_SetNetDeviceNameChkBox.Font = null;
            this.m_SetNetDeviceNameChkBox.Name = "m_SetNetDeviceNameChkBox";
            this.m_SetNetDeviceNameChkBox.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AccessibleDescription = null;
            this.tableLayoutPanel2.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.BackgroundImage = null;
            this.tableLayoutPanel2.Controls.Add(this.m_DeviceNameText, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_SetNetDeviceNameChkBox, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel2.Font = null;
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // USBEthernetSettingEditor
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = null;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Font = null;
            this.MinimumSize = new System.Drawing.Size(154, 78);
            this.Name = "USBEthernetSettingEditor";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.m_USBSettingPanel.ResumeLayout(false);
            this.m_USBSettingPanel.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.m_EthernetSettingPanel.ResumeLayout(false);
            this.m_EthernetSettingPanel.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
