/*
 * Shows and edits the Ethernet settings of device port 13 as a wizard page. Controls built in
 * InitializeComponent are each bound to a port-13 parameter and hold the editable values. OnLoad
 * adds tooltips naming each bound parameter, then calls updateActual. updateActual checks whether
 * the device is online, reads the actual address, subnet and gateway as four octet parameters
 * each, and enables or disables the online panel to match. The reset button runs ApplyChanges,
 * sends a request to the port, waits, then rereads the actual values and refreshes all wizard
 * pages.
 */
#region Using directives

using System;
using RADrvWizardControls;
using System.Windows.Forms;
using ZenmeTro;

#endregion

namespace PF755_StartupWizard
{
	public class PF755_EthernetPort : WizardPage
	{
		#region Fields

		protected TreeWizardForm myparent;
		private System.ComponentModel.IContainer components;
		protected Label titleLabel;
		private Label AddressConfigSrcLabel;
		private ParameterComboBox AddressConfigSourceCB;
		private Label ipAddressLabel;
		private Label IPSubnetLabel;
		private Label IPGatewayLabel;
		private ParameterComboBox bootPCB;
		private Label bootPLabel;
		private ParameterComboBox webEnableCB;
		private Label webEnableLabel;
		private ParameterComboBox commFaultActionCB;
		private Label commFaultActionLabel;
		private ParameterComboBox idleFauleActionCB;
		private Label idleFaultActionLabel;
		private ParameterComboBox rateCB;
		private Label rateLabel;
		private Label webFeaturesLabel;
		private Button resetModuleButton;
		private Panel OnlinePanel;
		private Label actualLabel;
		private Label datalinksFromNetActualLabel;
		private Label datalinksToNetActualLabel;
		private Label rateActualLabel;
		private Label IPGatewayActualLabel;
		private Label IPSubnetActualLabel;
		private Label IPAddressActualLabel;
		private ParameterTextBox datalinksFromNetActualTB;
		private ParameterTextBox datalinksToNetActualTB;
		private ParameterTextBox rateActualTB;
		private ParameterCheckBox webFeaturesCkB;
		private ParameterIPControl parameterIPControl1;
		private ParameterIPControl parameterIPControl2;
		private ParameterIPControl parameterIPControl3;
		private TextBox IPGatewayActualTB;
		private TextBox IPSubnetActualTB;
		private TextBox IPAddressActualTB;
		private Label ResetModuleLable;
		/// <summary>
		/// Port number used for the octet reads and the reset request, and compared with the
		/// connected port to decide whether reset is allowed; it equals the PortNumber given to
		/// every bound control below.
		/// </summary>
		private int myPort = 13;

		#endregion
		#region The Constructor

		public PF755_EthernetPort()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
		}

		/// <summary>
		/// myparent is assigned only outside design mode, so in the designer it stays null.
		/// </summary>
		public PF755_EthernetPort(TreeWizardForm mywizard)
		{
			InitializeComponent();
			if (!DesignMode)
			{
				myparent = mywizard;
			}
		}
		#endregion
		#region Displaying Valid Parameter Bounds and Defaults

		/// <summary>
		/// Calls the base first, then returns in design mode before any Wizard or device access.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			// If we're in design mode, quit without doing anything
			if (DesignMode)
			{
				return;
			}

			// This page's contents are "static"; they aren't dynamically populated depending
			// on what the drive is reporting via the comm port -- show our tooltips
			//
			ParameterID paramID = AddressConfigSourceCB.ParameterID;
			Wizard.WizardToolTip.SetToolTip(AddressConfigSrcLabel, "[" + "P" + paramID.Number.ToString() +" - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
			
			
			paramID = parameterIPControl1.FirstParameterID;		
			// Each IP control covers four consecutive parameters starting at FirstParameterID;
			// parameterIPControl1 starts at 38, so its tooltip reads "[P38-41 - name - 4]", with
			// trailing spaces trimmed from the name.
			int endID = (int)paramID.Number + 3;
			Wizard.WizardToolTip.SetToolTip(ipAddressLabel, "[" + "P" + paramID.Number.ToString() +"-" + endID.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName.TrimEnd(' ') +" - 4]");
			paramID = parameterIPControl2.FirstParameterID;
			endID = (int)paramID.Number + 3;
		    Wizard.WizardToolTip.SetToolTip(IPSubnetLabel, "[" + "P" + paramID.Number.ToString() +"-" + endID.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName.TrimEnd(' ') +" - 4]");
			
			paramID = parameterIPControl3.FirstParameterID;		
			endID = (int)paramID.Number + 3;
			// add the toolton text 
			Wizard.WizardToolTip.SetToolTip(IPGatewayLabel, "[" + "P" + paramID.Number.ToString() +"-" + endID.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName.TrimEnd(' ') +" - 4]");
			
			
			paramID = bootPCB.ParameterID;
			Wizard.WizardToolTip.SetToolTip(bootPLabel, "[" + "P" + paramID.Number.ToString() +" - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
			paramID = rateCB.ParameterID;
			Wizard.WizardToolTip.SetToolTip(rateLabel, "[" + "P" + paramID.Number.ToString() +" - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
			paramID = webEnableCB.ParameterID;
			Wizard.WizardToolTip.SetToolTip(webEnableLabel, "[" + "P" + paramID.Number.ToString() +" - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
			paramID = webFeaturesCkB.ParameterID;
			Wizard.WizardToolTip.SetToolTip(webFeaturesLabel, "[" + "P" + paramID.Number.ToString() +" - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
			paramID = commFaultActionCB.ParameterID;
			Wizard.WizardToolTip.SetToolTip(commFaultActionLabel, "[" + "P" + paramID.Number.ToString() +" - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
			paramID = idleFauleActionCB.ParameterID;
			Wizard.WizardToolTip.SetToolTip(idleFaultActionLabel, "[" + "P" + paramID.Number.ToString() +" - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
	        
			// Runs after the tooltips, so every load rereads the device's actual values.
			updateActual();
		}
		#endregion
		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		
		
		// update the actual config and values 
		# region Update Actual

		private void updateActual()
		{
			bool isOnline = false;
			DeviceAccessObj.IsDeviceOnline(out isOnline);
			if(isOnline)
			{	
				OnlinePanel.Enabled = true;
				ParameterType LongParameter = ParameterType.RealParameter;
				int p1;
				// Parameters 49-52 hold the four octets of the actual address, 53-56 the subnet
				// and 57-60 the gateway, all on myPort.
				DeviceAccessObj.GetParameterValue(new ParameterID(myPort, 49, LongParameter), out p1);
				int p2;
				DeviceAccessObj.GetParameterValue(new ParameterID(myPort, 50, LongParameter), out p2);
				int p3;
				DeviceAccessObj.GetParameterValue(new ParameterID(myPort, 51, LongParameter), out p3);
				int p4;
				DeviceAccessObj.GetParameterValue(new ParameterID(myPort, 52, LongParameter), out p4);
				// Each octet is padded to a fixed width so the dots line up whatever the digit
				// count: 10 formats as "  10  .  " (9 chars), and PadLeft(10) adds one leading
				// space; 192 already gives 10 chars and is left as is.
				string ipAddress = p1.ToString("  ##0  '.'  ").PadLeft(10, ' ')+ p2.ToString("##0  '.'  ").PadLeft(8, ' ') 
				+  p3.ToString("##0  '.'  ").PadLeft(8, ' ') + p4.ToString("##0  ").PadLeft(5, ' ');
				IPAddressActualTB.Text = ipAddress;
				
				// IP subnet
				DeviceAccessObj.GetParameterValue(new ParameterID(myPort, 53, LongParameter), out p1);
				DeviceAccessObj.GetParameterValue(new ParameterID(myPort, 54, LongParameter), out p2);
				DeviceAccessObj.GetParameterValue(new ParameterID(myPort, 55, LongParameter), out p3);
				DeviceAccessObj.GetParameterValue(new ParameterID(myPort, 56, LongParameter), out p4);
				ipAddress = p1.ToString("  ##0  '.'  ").PadLeft(10, ' ')+ p2.ToString("##0  '.'  ").PadLeft(8, ' ') 
				+  p3.ToString("##0  '.'  ").PadLeft(8, ' ') + p4.ToString("##0  ").PadLeft(5, ' ');
				IPSubnetActualTB.Text = ipAddress;
				
				// IP Gateway 
				DeviceAccessObj.GetParameterValue(new ParameterID(myPort, 57, LongParameter), out p1);
				DeviceAccessObj.GetParameterValue(new ParameterID(myPort, 58, LongParameter), out p2);
				DeviceAccessObj.GetParameterValue(new ParameterID(myPort, 59, LongParameter), out p3);
				DeviceAccessObj.GetParameterValue(new ParameterID(myPort, 60, LongParameter), out p4);
				ipAddress = p1.ToString("  ##0  '.'  ").PadLeft(10, ' ')+ p2.ToString("##0  '.'  ").PadLeft(8, ' ') 
				+  p3.ToString("##0  '.'  ").PadLeft(8, ' ') + p4.ToString("##0  ").PadLeft(5, ' ');
				IPGatewayActualTB.Text = ipAddress;
				
				// Rate
				// add the toolton text 
				ParameterID paramID = rateActualTB.ParameterID;
				// The rate tooltip is set only while online, since it is built here rather than in
				// OnLoad.
				Wizard.WizardToolTip.SetToolTip(rateActualLabel, "[" + "P" + paramID.Number.ToString() +" - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
				
				resetModuleButton.Enabled = true;
			}	
			else // off-line ... disable the OnlinePanel
			{
				OnlinePanel.Enabled = false;
			}	
			
			// Runs whether online or not: if the device is connected through this same port, reset
			// stays disabled even after being enabled above.
			int connectedPortValue;
			DeviceAccessObj.GetConnectedPortValue(out connectedPortValue);
			if (connectedPortValue == myPort)
			{
				resetModuleButton.Enabled = false;
			}
		}
		#endregion Update Actual
		
		#region Reset Module Button
		// reset the module to applied communicated parameters 
		private void resetModuleButton_Click(object sender, EventArgs e)
		{						
			Cursor.Current = Cursors.WaitCursor;
			// ApplyChanges is called before the reset request is sent, and the order is kept.
			ApplyChanges();
			
			// send the module reset CIP message 
			byte[] rspData = new byte[1] {0x03};
			int rspDataSize = 1;
			short ret = (short) DeviceAccessObj.SendGeneric(myPort, true, 1, 0x13, 0, 0x003, ref rspData, ref rspDataSize);  // module reset
			// A non-zero return means the request failed; the message is shown but the wait and
			// refresh below still run.
			if (ret != 0)
			{
				MessageBox.Show(My.Resources.PF755_ResetParameters_Page2.CannotReset);
			}
			// Blocks the UI thread for five seconds, so updateActual rereads only after that
			// delay.
			System.Threading.Thread.Sleep(5000);
			
			updateActual(); // update the config (actual) panel
			// force the whole screen to refresh so the other panels get updated as well
			Wizard.RefreshPages();
									
			// Restores the normal cursor once the refresh is done.
			Cursor.Current = Cursors.Default;
		}
		#endregion Reset Module Button

		#region Windows Form Designer generated code

		/// <summary>
		/// Every bound control gets both a ParameterID and matching PortNumber/ParameterNumber
		/// values, so changing one requires changing the other. The IP controls start at 38, 42 and
		/// 46, each followed by three more parameters.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_EthernetPort));
			this.titleLabel = new Label();
			this.AddressConfigSrcLabel = new Label();
			this.AddressConfigSourceCB = new ParameterComboBox();
			this.ipAddressLabel = new Label();
			this.IPSubnetLabel = new Label();
			this.IPGatewayLabel = new Label();
			this.bootPCB = new ParameterComboBox();
			this.bootPLabel = new Label();
			this.webEnableCB = new ParameterComboBox();
			this.webEnableLabel = new Label();
			this.commFaultActionCB = new ParameterComboBox();
			this.commFaultActionLabel = new Label();
			this.idleFauleActionCB = new ParameterComboBox();
			this.idleFaultActionLabel = new Label();
			this.rateCB = new ParameterComboBox();
			this.rateLabel = new Label();
			this.webFeaturesLabel = new Label();
			this.resetModuleButton = new Button();
			this.OnlinePanel = new Panel();
			this.datalinksFromNetActualTB = new ParameterTextBox();
			this.datalinksToNetActualTB = new ParameterTextBox();
			this.rateActualTB = new ParameterTextBox();
			this.IPGatewayActualTB = new TextBox();
			this.IPSubnetActualTB = new TextBox();
			this.IPAddressActualTB = new TextBox();
			this.datalinksFromNetActualLabel = new Label();
			this.datalinksToNetActualLabel = new Label();
			this.rateActualLabel = new Label();
			this.ResetModuleLable = new Label();
			this.IPGatewayActualLabel = new Label();
			this.IPSubnetActualLabel = new Label();
			this.IPAddressActualLabel = new Label();
			this.actualLabel = new Label();
			this.webFeaturesCkB = new ParameterCheckBox();
			this.parameterIPControl1 = new ParameterIPControl();
			this.parameterIPControl2 = new ParameterIPControl();
			this.parameterIPControl3 = new ParameterIPControl();
			this.OnlinePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// AddressConfigSrcLabel
			// 
			resources.ApplyResources(this.AddressConfigSrcLabel, "AddressConfigSrcLabel");
			this.AddressConfigSrcLabel.Name = "AddressConfigSrcLabel";
			// 
			// AddressConfigSourceCB
			// 
			this.AddressConfigSourceCB.AllowReserved = false;
			this.AddressConfigSourceCB.DropDownStyle = ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.AddressConfigSourceCB, "AddressConfigSourceCB");
			this.AddressConfigSourceCB.FormattingEnabled = true;
			this.AddressConfigSourceCB.HideReserved = true;
			this.AddressConfigSourceCB.KeepFocusWhenInvalid = false;
			this.AddressConfigSourceCB.Name = "AddressConfigSourceCB";
			this.AddressConfigSourceCB.ParameterID = new ParameterID(13, 37, ParameterType.RealParameter);
			this.AddressConfigSourceCB.ParameterNumber = 37;
			this.AddressConfigSourceCB.PortNumber = 13;
			this.AddressConfigSourceCB.SelectedEnum = -1;
			// 
			// ipAddressLabel
			// 
			resources.ApplyResources(this.ipAddressLabel, "ipAddressLabel");
			this.ipAddressLabel.Name = "ipAddressLabel";
			// 
			// IPSubnetLabel
			// 
			resources.ApplyResources(this.IPSubnetLabel, "IPSubnetLabel");
			this.IPSubnetLabel.Name = "IPSubnetLabel";
			// 
			// IPGatewayLabel
			// 
			resources.ApplyResources(this.IPGatewayLabel, "IPGatewayLabel");
			this.IPGatewayLabel.Name = "IPGatewayLabel";
			// 
			// bootPCB
			// 
			this.bootPCB.AllowReserved = false;
			this.bootPCB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.bootPCB.FormattingEnabled = true;
			this.bootPCB.HideReserved = true;
			this.bootPCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.bootPCB, "bootPCB");
			this.bootPCB.Name = "bootPCB";
			this.bootPCB.ParameterID = new ParameterID(13, 36, ParameterType.RealParameter);
			this.bootPCB.ParameterNumber = 36;
			this.bootPCB.PortNumber = 13;
			this.bootPCB.SelectedEnum = -1;
			// 
			// bootPLabel
			// 
			resources.ApplyResources(this.bootPLabel, "bootPLabel");
			this.bootPLabel.Name = "bootPLabel";
			// 
			// webEnableCB
			// 
			this.webEnableCB.AllowReserved = false;
			this.webEnableCB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.webEnableCB.FormattingEnabled = true;
			this.webEnableCB.HideReserved = true;
			this.webEnableCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.webEnableCB, "webEnableCB");
			this.webEnableCB.Name = "webEnableCB";
			this.webEnableCB.ParameterID = new ParameterID(13, 52, ParameterType.RealParameter);
			this.webEnableCB.ParameterNumber = 52;
			this.webEnableCB.PortNumber = 13;
			this.webEnableCB.SelectedEnum = -1;
			// 
			// webEnableLabel
			// 
			resources.ApplyResources(this.webEnableLabel, "webEnableLabel");
			this.webEnableLabel.Name = "webEnableLabel";
			// 
			// commFaultActionCB
			// 
			this.commFaultActionCB.AllowReserved = false;
			this.commFaultActionCB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.commFaultActionCB.FormattingEnabled = true;
			this.commFaultActionCB.HideReserved = true;
			this.commFaultActionCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.commFaultActionCB, "commFaultActionCB");
			this.commFaultActionCB.Name = "commFaultActionCB";
			this.commFaultActionCB.ParameterID = new ParameterID(13, 54, ParameterType.RealParameter);
			this.commFaultActionCB.ParameterNumber = 54;
			this.commFaultActionCB.PortNumber = 13;
			this.commFaultActionCB.SelectedEnum = -1;
			// 
			// commFaultActionLabel
			// 
			resources.ApplyResources(this.commFaultActionLabel, "commFaultActionLabel");
			this.commFaultActionLabel.Name = "commFaultActionLabel";
			// 
			// idleFauleActionCB
			// 
			this.idleFauleActionCB.AllowReserved = false;
			this.idleFauleActionCB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.idleFauleActionCB.FormattingEnabled = true;
			this.idleFauleActionCB.HideReserved = true;
			this.idleFauleActionCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.idleFauleActionCB, "idleFauleActionCB");
			this.idleFauleActionCB.Name = "idleFauleActionCB";
			this.idleFauleActionCB.ParameterID = new ParameterID(13, 55, ParameterType.RealParameter);
			this.idleFauleActionCB.ParameterNumber = 55;
			this.idleFauleActionCB.PortNumber = 13;
			this.idleFauleActionCB.SelectedEnum = -1;
			// 
			// idleFaultActionLabel
			// 
			resources.ApplyResources(this.idleFaultActionLabel, "idleFaultActionLabel");
			this.idleFaultActionLabel.Name = "idleFaultActionLabel";
			// 
			// rateCB
			// 
			this.rateCB.AllowReserved = false;
			this.rateCB.DropDownStyle = ComboBoxStyle.DropDownList;
			this.rateCB.FormattingEnabled = true;
			this.rateCB.HideReserved = true;
			this.rateCB.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.rateCB, "rateCB");
			this.rateCB.Name = "rateCB";
			this.rateCB.ParameterID = new ParameterID(13, 50, ParameterType.RealParameter);
			this.rateCB.ParameterNumber = 50;
			this.rateCB.PortNumber = 13;
			this.rateCB.SelectedEnum = -1;
			// 
			// rateLabel
			// 
			resources.ApplyResources(this.rateLabel, "rateLabel");
			this.rateLabel.Name = "rateLabel";
			// 
			// webFeaturesLabel
			// 
			resources.ApplyResources(this.webFeaturesLabel, "webFeaturesLabel");
			this.webFeaturesLabel.Name = "webFeaturesLabel";
			// 
			// resetModuleButton
			// 
			resources.ApplyResources(this.resetModuleButton, "resetModuleButton");
			this.resetModuleButton.Name = "resetModuleButton";
			this.resetModuleButton.UseVisualStyleBackColor = true;
			this.resetModuleButton.Click += new EventHandler(this.resetModuleButton_Click);
			// 
			// OnlinePanel
			// 
			this.OnlinePanel.BorderStyle = BorderStyle.FixedSingle;
			this.OnlinePanel.Controls.Add(this.datalinksFromNetActualTB);
			this.OnlinePanel.Controls.Add(this.datalinksToNetActualTB);
			this.OnlinePanel.Controls.Add(this.rateActualTB);
			this.OnlinePanel.Controls.Add(this.IPGatewayActualTB);
			this.OnlinePanel.Controls.Add(this.IPSubnetActualTB);
			this.OnlinePanel.Controls.Add(this.IPAddressActualTB);
			this.OnlinePanel.Controls.Add(this.datalinksFromNetActualLabel);
			this.OnlinePanel.Controls.Add(this.datalinksToNetActualLabel);
			this.OnlinePanel.Controls.Add(this.rateActualLabel);
			this.OnlinePanel.Controls.Add(this.ResetModuleLable);
			this.OnlinePanel.Controls.Add(this.IPGatewayActualLabel);
			this.OnlinePanel.Controls.Add(this.IPSubnetActualLabel);
			this.OnlinePanel.Controls.Add(this.IPAddressActualLabel);
			this.OnlinePanel.Controls.Add(this.actualLabel);
			this.OnlinePanel.Controls.Add(this.resetModuleButton);
			this.OnlinePanel.Controls.Add(this.AddressConfigSrcLabel);
			this.OnlinePanel.Controls.Add(this.AddressConfigSourceCB);
			resources.ApplyResources(this.OnlinePanel, "OnlinePanel");
			this.OnlinePanel.Name = "OnlinePanel";
			// 
			// datalinksFromNetActualTB
			// 
			resources.ApplyResources(this.datalinksFromNetActualTB, "datalinksFromNetActualTB");
			this.datalinksFromNetActualTB.KeepFocusWhenInvalid = false;
			this.datalinksFromNetActualTB.Name = "datalinksFromNetActualTB";
			this.datalinksFromNetActualTB.OverrideParameterBounds = false;
			this.datalinksFromNetActualTB.ParameterID = new ParameterID(13, 34, ParameterType.RealParameter);
			this.datalinksFromNetActualTB.ParameterNumber = 34;
			this.datalinksFromNetActualTB.PortNumber = 13;
			this.datalinksFromNetActualTB.UserEngMaxValue = "0";
			this.datalinksFromNetActualTB.UserEngMinValue = "0";
			this.datalinksFromNetActualTB.UserInternalMaxValue = 0;
			this.datalinksFromNetActualTB.UserInternalMinValue = 0;
			// 
			// datalinksToNetActualTB
			// 
			resources.ApplyResources(this.datalinksToNetActualTB, "datalinksToNetActualTB");
			this.datalinksToNetActualTB.KeepFocusWhenInvalid = false;
			this.datalinksToNetActualTB.Name = "datalinksToNetActualTB";
			this.datalinksToNetActualTB.OverrideParameterBounds = false;
			this.datalinksToNetActualTB.ParameterID = new ParameterID(13, 35, ParameterType.RealParameter);
			this.datalinksToNetActualTB.ParameterNumber = 35;
			this.datalinksToNetActualTB.PortNumber = 13;
			this.datalinksToNetActualTB.UserEngMaxValue = "0";
			this.datalinksToNetActualTB.UserEngMinValue = "0";
			this.datalinksToNetActualTB.UserInternalMaxValue = 0;
			this.datalinksToNetActualTB.UserInternalMinValue = 0;
			// 
			// rateActualTB
			// 
			resources.ApplyResources(this.rateActualTB, "rateActualTB");
			this.rateActualTB.KeepFocusWhenInvalid = false;
			this.rateActualTB.Name = "rateActualTB";
			this.rateActualTB.OverrideParameterBounds = false;
			this.rateActualTB.ParameterID = new ParameterID(13, 51, ParameterType.RealParameter);
			this.rateActualTB.ParameterNumber = 51;
			this.rateActualTB.PortNumber = 13;
			this.rateActualTB.UserEngMaxValue = "0";
			this.rateActualTB.UserEngMinValue = "0";
			this.rateActualTB.UserInternalMaxValue = 0;
			this.rateActualTB.UserInternalMinValue = 0;
			// 
			// IPGatewayActualTB
			// 
			resources.ApplyResources(this.IPGatewayActualTB, "IPGatewayActualTB");
			this.IPGatewayActualTB.Name = "IPGatewayActualTB";
			// 
			// IPSubnetActualTB
			// 
			resources.ApplyResources(this.IPSubnetActualTB, "IPSubnetActualTB");
			this.IPSubnetActualTB.Name = "IPSubnetActualTB";
			// 
			// IPAddressActualTB
			// 
			resources.ApplyResources(this.IPAddressActualTB, "IPAddressActualTB");
			this.IPAddressActualTB.Name = "IPAddressActualTB";
			// 
			// datalinksFromNetActualLabel
			// 
			resources.ApplyResources(this.datalinksFromNetActualLabel, "datalinksFromNetActualLabel");
			this.datalinksFromNetActualLabel.Name = "datalinksFromNetActualLabel";
			// 
			// datalinksToNetActualLabel
			// 
			resources.ApplyResources(this.datalinksToNetActualLabel, "datalinksToNetActualLabel");
			this.datalinksToNetActualLabel.Name = "datalinksToNetActualLabel";
			// 
			// rateActualLabel
			// 
			resources.ApplyResources(this.rateActualLabel, "rateActualLabel");
			this.rateActualLabel.Name = "rateActualLabel";
			// 
			// ResetModuleLable
			// 
			resources.ApplyResources(this.ResetModuleLable, "ResetModuleLable");
			this.ResetModuleLable.Name = "ResetModuleLable";
			// 
			// IPGatewayActualLabel
			// 
			resources.ApplyResources(this.IPGatewayActualLabel, "IPGatewayActualLabel");
			this.IPGatewayActualLabel.Name = "IPGatewayActualLabel";
			// 
			// IPSubnetActualLabel
			// 
			resources.ApplyResources(this.IPSubnetActualLabel, "IPSubnetActualLabel");
			this.IPSubnetActualLabel.Name = "IPSubnetActualLabel";
			// 
			// IPAddressActualLabel
			// 
			resources.ApplyResources(this.IPAddressActualLabel, "IPAddressActualLabel");
			this.IPAddressActualLabel.Name = "IPAddressActualLabel";
			// 
			// actualLabel
			// 
			resources.ApplyResources(this.actualLabel, "actualLabel");
			this.actualLabel.Name = "actualLabel";
			// 
			// webFeaturesCkB
			// 
			resources.ApplyResources(this.webFeaturesCkB, "webFeaturesCkB");
			this.webFeaturesCkB.KeepFocusWhenInvalid = false;
			this.webFeaturesCkB.Name = "webFeaturesCkB";
			this.webFeaturesCkB.ParameterID = new ParameterID(13, 53, ParameterType.RealParameter);
			this.webFeaturesCkB.ParameterNumber = 53;
			this.webFeaturesCkB.PortNumber = 13;
			this.webFeaturesCkB.UseParameterBitText = true;
			this.webFeaturesCkB.UseVisualStyleBackColor = true;
			// 
			// parameterIPControl1
			// 
			this.parameterIPControl1.BackColor = System.Drawing.SystemColors.Window;
			this.parameterIPControl1.BorderStyle = BorderStyle.Fixed3D;
			this.parameterIPControl1.FirstParameterID = new ParameterID(13, 38, ParameterType.RealParameter);
			this.parameterIPControl1.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.parameterIPControl1, "parameterIPControl1");
			this.parameterIPControl1.Name = "parameterIPControl1";
			this.parameterIPControl1.ReadOnly = false;
			// 
			// parameterIPControl2
			// 
			this.parameterIPControl2.BackColor = System.Drawing.SystemColors.Window;
			this.parameterIPControl2.BorderStyle = BorderStyle.Fixed3D;
			this.parameterIPControl2.FirstParameterID = new ParameterID(13, 42, ParameterType.RealParameter);
			this.parameterIPControl2.KeepFocusWhenInvalid = true;
			resources.ApplyResources(this.parameterIPControl2, "parameterIPControl2");
			this.parameterIPControl2.Name = "parameterIPControl2";
			this.parameterIPControl2.ReadOnly = false;
			// 
			// parameterIPControl3
			// 
			this.parameterIPControl3.BackColor = System.Drawing.SystemColors.Window;
			this.parameterIPControl3.BorderStyle = BorderStyle.Fixed3D;
			this.parameterIPControl3.FirstParameterID = new ParameterID(13, 46, ParameterType.RealParameter);
			this.parameterIPControl3.KeepFocusWhenInvalid = true;
			resources.ApplyResources(this.parameterIPControl3, "parameterIPControl3");
			this.parameterIPControl3.Name = "parameterIPControl3";
			this.parameterIPControl3.ReadOnly = false;
			// 
			// PF755_EthernetPort
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.parameterIPControl3);
			this.Controls.Add(this.parameterIPControl2);
			this.Controls.Add(this.parameterIPControl1);
			this.Controls.Add(this.webFeaturesCkB);
			this.Controls.Add(this.OnlinePanel);
			this.Controls.Add(this.webFeaturesLabel);
			this.Controls.Add(this.rateCB);
			this.Controls.Add(this.rateLabel);
			this.Controls.Add(this.idleFauleActionCB);
			this.Controls.Add(this.idleFaultActionLabel);
			this.Controls.Add(this.commFaultActionCB);
			this.Controls.Add(this.commFaultActionLabel);
			this.Controls.Add(this.webEnableCB);
			this.Controls.Add(this.webEnableLabel);
			this.Controls.Add(this.bootPCB);
			this.Controls.Add(this.bootPLabel);
			this.Controls.Add(this.IPGatewayLabel);
			this.Controls.Add(this.IPSubnetLabel);
			this.Controls.Add(this.ipAddressLabel);
			this.Controls.Add(this.titleLabel);
			this.Name = "PF755_EthernetPort";
			this.OnlinePanel.ResumeLayout(false);
			this.OnlinePanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}
