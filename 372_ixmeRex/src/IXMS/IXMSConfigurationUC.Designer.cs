using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace ixmeRex.IXMS
{
    public partial class IXMSConfigurationUC : UserControl
    {
        /// <summary>
        /// Designer layout; handlers and grid columns wired here are referenced by name elsewhere.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.chkRS232Conduit = new System.Windows.Forms.CheckBox();
            this.chkRS232DNP3 = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.chkRS232Enron = new System.Windows.Forms.CheckBox();
            this.chkRS232Modbus = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBAUD4 = new System.Windows.Forms.ComboBox();
            this.comboParity4 = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.chkSlaveDNP3 = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.chkSlaveEnron = new System.Windows.Forms.CheckBox();
            this.chkSlaveModbus = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBAUD3 = new System.Windows.Forms.ComboBox();
            this.comboParity3 = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.chkModbusMaster = new System.Windows.Forms.CheckBox();
            this.comboBAUD2 = new System.Windows.Forms.ComboBox();
            this.comboParity2 = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtEnronTCPPort = new System.Windows.Forms.TextBox();
            this.lblEnronTCPPort = new System.Windows.Forms.Label();
            this.lblModbusTCPPort = new System.Windows.Forms.Label();
            this.txtModbusTCPPort = new System.Windows.Forms.TextBox();
            this.chkEnableUDPBrowse = new System.Windows.Forms.CheckBox();
            this.chkEthenetDNP3 = new System.Windows.Forms.CheckBox();
            this.chkEthenetModbus = new System.Windows.Forms.CheckBox();
            this.grpEthenet = new System.Windows.Forms.GroupBox();
            this.radioEnableTCP = new System.Windows.Forms.RadioButton();
            this.radioEnableUDP = new System.Windows.Forms.RadioButton();
            this.chkEthenetEnron = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tabAssembly = new System.Windows.Forms.TabPage();
            this.cmdCancelAssemblyEdits = new System.Windows.Forms.Button();
            this.lblAssemblyLockWarning = new System.Windows.Forms.Label();
            this.comboAssembly = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.gridAssemblyMapping = new System.Windows.Forms.DataGridView();
            this.colAssemMapOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAssemMapTagname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAssemMapBrowse = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colAssemMapSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabDNP3Settings = new System.Windows.Forms.TabPage();
            this.chkDNPOutstationEnable = new System.Windows.Forms.CheckBox();
            this.groupGeneral = new System.Windows.Forms.GroupBox();
            this.txtDNPUserDeviceName = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtDNPUserIDCode = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtDNPUserLocationName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtDNPNodeAddress = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tabDNP3Mapping = new System.Windows.Forms.TabPage();
            this.gridDNPMap = new System.Windows.Forms.DataGridView();
            this.colDNPGroup = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDNPVariation = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDNPIndexStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDNPCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDNPTagname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDNPBrowse = new System.Windows.Forms.DataGridViewButtonColumn();
            this.tabDNP3Security = new System.Windows.Forms.TabPage();
            this.lblSecurityLabel5 = new System.Windows.Forms.Label();
            this.groupDNPCriticalFunctions = new System.Windows.Forms.GroupBox();
            this.chkDNPCriticalResponse = new System.Windows.Forms.CheckBox();
            this.chkDNPCriticalRead = new System.Windows.Forms.CheckBox();
            this.comboDNPAggressiveMode = new System.Windows.Forms.ComboBox();
            this.lblSecurityLabel4 = new System.Windows.Forms.Label();
            this.comboDNPKeyWrapAlgorithm = new System.Windows.Forms.ComboBox();
            this.lblSecurityLabel3 = new System.Windows.Forms.Label();
            this.comboDNPMACAlgorithm = new System.Windows.Forms.ComboBox();
            this.lblSecurityLabel2 = new System.Windows.Forms.Label();
            this.chkDNPSecurityEnable = new System.Windows.Forms.CheckBox();
            this.tabEnronSettings = new System.Windows.Forms.TabPage();
            this.chkEnronEnable = new System.Windows.Forms.CheckBox();
            this.groupEnronSettings = new System.Windows.Forms.GroupBox();
            this.chkEnronLog = new System.Windows.Forms.CheckBox();
            this.comboBaseAddress = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtEnronNode = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.tabEnronMapping = new System.Windows.Forms.TabPage();
            this.gridEnronMap = new System.Windows.Forms.DataGridView();
            this.colEnronMapAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEnronMapTagname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEnronMapBrowse = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colEnronMapSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colEnronDataType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tabEnronReports = new System.Windows.Forms.TabPage();
            this.cmdEnronNewReport = new System.Windows.Forms.Button();
            this.groupEnronReportDetails = new System.Windows.Forms.GroupBox();
            this.txtEnronReportFirstRecordTag = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cmdEnronReportDTTagBrowse = new System.Windows.Forms.Button();
            this.txtEnronReportDTTag = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.cmdEnronReportBaseTagBrowse = new System.Windows.Forms.Button();
            this.txtEnronReportBaseTag = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.gridEnronReportField = new System.Windows.Forms.DataGridView();
            this.colIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBrowse = new System.Windows.Forms.DataGridViewButtonColumn();
            this.contextEnronReportMenuGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.insertEnronToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editEnronToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteEnronToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdEnronCancelReportEdits = new System.Windows.Forms.Button();
            this.lblEnronReportLockWarning = new System.Windows.Forms.Label();
            this.comboEnronReport = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.tabModbusSettings = new System.Windows.Forms.TabPage();
            this.chkModbusEnable = new System.Windows.Forms.CheckBox();
            this.grpModbusSetting = new System.Windows.Forms.GroupBox();
            this.comboModbusAddr = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtModbusNode = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.tabModbusMapping = new System.Windows.Forms.TabPage();
            this.gridModbusMapping = new System.Windows.Forms.DataGridView();
            this.colModbusAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colModbusRegisterRange = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colModbusTagname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colModbusMapBrowse = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colModbusMapSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colModbusDataType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colModbusModifier = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tabWMP = new System.Windows.Forms.TabPage();
            this.comboWMPMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupWMP = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkWMPAutoSend = new System.Windows.Forms.CheckBox();
            this.comboOperatingMode = new System.Windows.Forms.ComboBox();
            this.txtWMPPrimaryGatewayID = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.txtWMPTransmitInterval = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.txtWMPChannelID = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.txtWMPSlaveID = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.contextMenuNull = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.clickToSaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuTagRow = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolTagRow = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdApply = new System.Windows.Forms.Button();
            this.WmpTxmToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.modbusContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.modbusStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.modbusStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.enronContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.enronStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.enronStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.ctrl_About1 = new Ctrl_About();
            this.tabControl.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.grpEthenet.SuspendLayout();
            this.tabAssembly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAssemblyMapping)).BeginInit();
            this.tabDNP3Settings.SuspendLayout();
            this.groupGeneral.SuspendLayout();
            this.tabDNP3Mapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDNPMap)).BeginInit();
            this.tabDNP3Security.SuspendLayout();
            this.groupDNPCriticalFunctions.SuspendLayout();
            this.tabEnronSettings.SuspendLayout();
            this.groupEnronSettings.SuspendLayout();
            this.tabEnronMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEnronMap)).BeginInit();
            this.tabEnronReports.SuspendLayout();
            this.groupEnronReportDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEnronReportField)).BeginInit();
            this.contextEnronReportMenuGrid.SuspendLayout();
            this.tabModbusSettings.SuspendLayout();
            this.grpModbusSetting.SuspendLayout();
            this.tabModbusMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridModbusMapping)).BeginInit();
            this.tabWMP.SuspendLayout();
            this.groupWMP.SuspendLayout();
            this.contextMenuNull.SuspendLayout();
            this.contextMenuTagRow.SuspendLayout();
            this.modbusContextMenuStrip.SuspendLayout();
            this.enronContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(180, 411);
            this.cmdOK.Margin = new System.Windows.Forms.Padding(2);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(97, 26);
            this.cmdOK.TabIndex = 6;
            this.cmdOK.Text = "Ok";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(396, 411);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(2);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(97, 26);
            this.cmdCancel.TabIndex = 7;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tabControl.Controls.Add(this.tabGeneral);
            this.tabControl.Controls.Add(this.tabAssembly);
            this.tabControl.Controls.Add(this.tabDNP3Settings);
            this.tabControl.Controls.Add(this.tabDNP3Mapping);
            this.tabControl.Controls.Add(this.tabDNP3Security);
            this.tabControl.Controls.Add(this.tabEnronSettings);
            this.tabControl.Controls.Add(this.tabEnronMapping);
            this.tabControl.Controls.Add(this.tabEnronReports);
            this.tabControl.Controls.Add(this.tabModbusSettings);
            this.tabControl.Controls.Add(this.tabModbusMapping);
            this.tabControl.Controls.Add(this.tabWMP);
            this.tabControl.Location = new System.Drawing.Point(13, 11);
            this.tabControl.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(769, 386);
            this.tabControl.TabIndex = 12;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.groupBox2);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Margin = new System.Windows.Forms.Padding(2);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(2);
            this.tabGeneral.Size = new System.Drawing.Size(761, 360);
            this.tabGeneral.TabIndex = 6;
            this.tabGeneral.Text = "General";
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox7);
            this.groupBox2.Controls.Add(this.groupBox6);
            this.groupBox2.Controls.Add(this.groupBox5);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Location = new System.Drawing.Point(4, 4);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox2.Size = new System.Drawing.Size(702, 352);
            this.groupBox2.TabIndex = 48;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Communication Settings";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.chkRS232Conduit);
            this.groupBox7.Controls.Add(this.chkRS232DNP3);
            this.groupBox7.Controls.Add(this.label17);
            this.groupBox7.Controls.Add(this.chkRS232Enron);
            this.groupBox7.Controls.Add(this.chkRS232Modbus);
            this.groupBox7.Controls.Add(this.label3);
            this.groupBox7.Controls.Add(this.comboBAUD4);
            this.groupBox7.Controls.Add(this.comboParity4);
            this.groupBox7.Controls.Add(this.label18);
            this.groupBox7.Location = new System.Drawing.Point(13, 142);
            this.groupBox7.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox7.Size = new System.Drawing.Size(565, 80);
            this.groupBox7.TabIndex = 75;
            this.groupBox7.TabStop = false;
            // 
            // chkRS232Conduit
            // 
            this.chkRS232Conduit.AutoSize = true;
            this.chkRS232Conduit.Location = new System.Drawing.Point(292, 59);
            this.chkRS232Conduit.Margin = new System.Windows.Forms.Padding(2);
            this.chkRS232Conduit.Name = "chkRS232Conduit";
            this.chkRS232Conduit.Size = new System.Drawing.Size(92, 17);
            this.chkRS232Conduit.TabIndex = 70;
            this.chkRS232Conduit.Text = "Pass Through";
            this.chkRS232Conduit.UseVisualStyleBackColor = true;
            this.chkRS232Conduit.CheckedChanged += new System.EventHandler(this.chkRS232Conduit_CheckedChanged);
            // 
            // chkRS232DNP3
            // 
            this.chkRS232DNP3.AutoSize = true;
            this.chkRS232DNP3.Location = new System.Drawing.Point(292, 42);
            this.chkRS232DNP3.Margin = new System.Windows.Forms.Padding(2);
            this.chkRS232DNP3.Name = "chkRS232DNP3";
            this.chkRS232DNP3.Size = new System.Drawing.Size(55, 17);
            this.chkRS232DNP3.TabIndex = 69;
            this.chkRS232DNP3.Text = "DNP3";
            this.chkRS232DNP3.UseVisualStyleBackColor = true;
            this.chkRS232DNP3.CheckedChanged += new System.EventHandler(this.chkRS232DNP3_CheckedChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(117, 13);
            this.label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(37, 13);
            this.label17.TabIndex = 35;
            this.label17.Text = "BAUD";
            // 
            // chkRS232Enron
            // 
            this.chkRS232Enron.AutoSize = true;
            this.chkRS232Enron.Location = new System.Drawing.Point(292, 26);
            this.chkRS232Enron.Margin = new System.Windows.Forms.Padding(2);
            this.chkRS232Enron.Name = "chkRS232Enron";
            this.chkRS232Enron.Size = new System.Drawing.Size(95, 17);
            this.chkRS232Enron.TabIndex = 67;
            this.chkRS232Enron.Text = "Enron Modbus";
            this.chkRS232Enron.UseVisualStyleBackColor = true;
            this.chkRS232Enron.CheckedChanged += new System.EventHandler(this.chkRS232Enron_CheckedChanged);
            // 
            // chkRS232Modbus
            // 
            this.chkRS232Modbus.AutoSize = true;
            this.chkRS232Modbus.Location = new System.Drawing.Point(292, 10);
            this.chkRS232Modbus.Margin = new System.Windows.Forms.Padding(2);
            this.chkRS232Modbus.Name = "chkRS232Modbus";
            this.chkRS232Modbus.Size = new System.Drawing.Size(110, 17);
            this.chkRS232Modbus.TabIndex = 68;
            this.chkRS232Modbus.Text = "Standard Modbus";
            this.chkRS232Modbus.UseVisualStyleBackColor = true;
            this.chkRS232Modbus.CheckedChanged += new System.EventHandler(this.chkRS232Modbus_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(117, 36);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 48;
            this.label3.Text = "Parity";
            // 
            // comboBAUD4
            // 
            this.comboBAUD4.FormattingEnabled = true;
            this.comboBAUD4.Location = new System.Drawing.Point(167, 10);
            this.comboBAUD4.Margin = new System.Windows.Forms.Padding(2);
            this.comboBAUD4.Name = "comboBAUD4";
            this.comboBAUD4.Size = new System.Drawing.Size(104, 21);
            this.comboBAUD4.TabIndex = 62;
            this.comboBAUD4.SelectedIndexChanged += new System.EventHandler(this.comboBAUD4_SelectedIndexChanged);
            // 
            // comboParity4
            // 
            this.comboParity4.FormattingEnabled = true;
            this.comboParity4.Location = new System.Drawing.Point(167, 33);
            this.comboParity4.Margin = new System.Windows.Forms.Padding(2);
            this.comboParity4.Name = "comboParity4";
            this.comboParity4.Size = new System.Drawing.Size(104, 21);
            this.comboParity4.TabIndex = 64;
            this.comboParity4.SelectedIndexChanged += new System.EventHandler(this.comboParity4_SelectedIndexChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 12);
            this.label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(62, 13);
            this.label18.TabIndex = 25;
            this.label18.Text = "RS232 Port";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.chkSlaveDNP3);
            this.groupBox6.Controls.Add(this.label8);
            this.groupBox6.Controls.Add(this.chkSlaveEnron);
            this.groupBox6.Controls.Add(this.chkSlaveModbus);
            this.groupBox6.Controls.Add(this.label7);
            this.groupBox6.Controls.Add(this.comboBAUD3);
            this.groupBox6.Controls.Add(this.comboParity3);
            this.groupBox6.Controls.Add(this.label13);
            this.groupBox6.Location = new System.Drawing.Point(13, 79);
            this.groupBox6.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox6.Size = new System.Drawing.Size(565, 62);
            this.groupBox6.TabIndex = 74;
            this.groupBox6.TabStop = false;
            // 
            // chkSlaveDNP3
            // 
            this.chkSlaveDNP3.AutoSize = true;
            this.chkSlaveDNP3.Location = new System.Drawing.Point(292, 41);
            this.chkSlaveDNP3.Margin = new System.Windows.Forms.Padding(2);
            this.chkSlaveDNP3.Name = "chkSlaveDNP3";
            this.chkSlaveDNP3.Size = new System.Drawing.Size(55, 17);
            this.chkSlaveDNP3.TabIndex = 69;
            this.chkSlaveDNP3.Text = "DNP3";
            this.chkSlaveDNP3.UseVisualStyleBackColor = true;
            this.chkSlaveDNP3.CheckedChanged += new System.EventHandler(this.chkSlaveDNP3_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(117, 13);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 13);
            this.label8.TabIndex = 51;
            this.label8.Text = "BAUD";
            // 
            // chkSlaveEnron
            // 
            this.chkSlaveEnron.AutoSize = true;
            this.chkSlaveEnron.Location = new System.Drawing.Point(292, 25);
            this.chkSlaveEnron.Margin = new System.Windows.Forms.Padding(2);
            this.chkSlaveEnron.Name = "chkSlaveEnron";
            this.chkSlaveEnron.Size = new System.Drawing.Size(95, 17);
            this.chkSlaveEnron.TabIndex = 67;
            this.chkSlaveEnron.Text = "Enron Modbus";
            this.chkSlaveEnron.UseVisualStyleBackColor = true;
            this.chkSlaveEnron.CheckedChanged += new System.EventHandler(this.chkSlaveEnron_CheckedChanged);
            // 
            // chkSlaveModbus
            // 
            this.chkSlaveModbus.AutoSize = true;
            this.chkSlaveModbus.Location = new System.Drawing.Point(292, 9);
            this.chkSlaveModbus.Margin = new System.Windows.Forms.Padding(2);
            this.chkSlaveModbus.Name = "chkSlaveModbus";
            this.chkSlaveModbus.Size = new System.Drawing.Size(110, 17);
            this.chkSlaveModbus.TabIndex = 68;
            this.chkSlaveModbus.Text = "Standard Modbus";
            this.chkSlaveModbus.UseVisualStyleBackColor = true;
            this.chkSlaveModbus.CheckedChanged += new System.EventHandler(this.chkSlaveModbus_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(117, 35);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(33, 13);
            this.label7.TabIndex = 53;
            this.label7.Text = "Parity";
            // 
            // comboBAUD3
            // 
            this.comboBAUD3.FormattingEnabled = true;
            this.comboBAUD3.Location = new System.Drawing.Point(166, 10);
            this.comboBAUD3.Margin = new System.Windows.Forms.Padding(2);
            this.comboBAUD3.Name = "comboBAUD3";
            this.comboBAUD3.Size = new System.Drawing.Size(104, 21);
            this.comboBAUD3.TabIndex = 57;
            this.comboBAUD3.SelectedIndexChanged += new System.EventHandler(this.comboBAUD3_SelectedIndexChanged);
            // 
            // comboParity3
            // 
            this.comboParity3.FormattingEnabled = true;
            this.comboParity3.Location = new System.Drawing.Point(166, 32);
            this.comboParity3.Margin = new System.Windows.Forms.Padding(2);
            this.comboParity3.Name = "comboParity3";
            this.comboParity3.Size = new System.Drawing.Size(104, 21);
            this.comboParity3.TabIndex = 59;
            this.comboParity3.SelectedIndexChanged += new System.EventHandler(this.comboParity3_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(8, 14);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(92, 13);
            this.label13.TabIndex = 50;
            this.label13.Text = "RS485 Slave Port";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.chkModbusMaster);
            this.groupBox5.Controls.Add(this.comboBAUD2);
            this.groupBox5.Controls.Add(this.comboParity2);
            this.groupBox5.Controls.Add(this.label15);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.label16);
            this.groupBox5.Location = new System.Drawing.Point(13, 16);
            this.groupBox5.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox5.Size = new System.Drawing.Size(565, 62);
            this.groupBox5.TabIndex = 73;
            this.groupBox5.TabStop = false;
            // 
            // chkModbusMaster
            // 
            this.chkModbusMaster.AutoSize = true;
            this.chkModbusMaster.Location = new System.Drawing.Point(292, 9);
            this.chkModbusMaster.Margin = new System.Windows.Forms.Padding(2);
            this.chkModbusMaster.Name = "chkModbusMaster";
            this.chkModbusMaster.Size = new System.Drawing.Size(99, 17);
            this.chkModbusMaster.TabIndex = 59;
            this.chkModbusMaster.Text = "Modbus Master";
            this.chkModbusMaster.UseVisualStyleBackColor = true;
            this.chkModbusMaster.CheckedChanged += new System.EventHandler(this.chkModbusMaster_CheckedChanged);
            // 
            // comboBAUD2
            // 
            this.comboBAUD2.FormattingEnabled = true;
            this.comboBAUD2.Location = new System.Drawing.Point(167, 10);
            this.comboBAUD2.Margin = new System.Windows.Forms.Padding(2);
            this.comboBAUD2.Name = "comboBAUD2";
            this.comboBAUD2.Size = new System.Drawing.Size(105, 21);
            this.comboBAUD2.TabIndex = 52;
            this.comboBAUD2.SelectedIndexChanged += new System.EventHandler(this.comboBAUD2_SelectedIndexChanged);
            // 
            // comboParity2
            // 
            this.comboParity2.FormattingEnabled = true;
            this.comboParity2.Location = new System.Drawing.Point(167, 32);
            this.comboParity2.Margin = new System.Windows.Forms.Padding(2);
            this.comboParity2.Name = "comboParity2";
            this.comboParity2.Size = new System.Drawing.Size(105, 21);
            this.comboParity2.TabIndex = 54;
            this.comboParity2.SelectedIndexChanged += new System.EventHandler(this.comboParity2_SelectedIndexChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(117, 12);
            this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(37, 13);
            this.label15.TabIndex = 56;
            this.label15.Text = "BAUD";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(117, 35);
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(33, 13);
            this.label14.TabIndex = 58;
            this.label14.Text = "Parity";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 14);
            this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(97, 13);
            this.label16.TabIndex = 55;
            this.label16.Text = "RS485 Master Port";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.txtEnronTCPPort);
            this.groupBox4.Controls.Add(this.lblEnronTCPPort);
            this.groupBox4.Controls.Add(this.lblModbusTCPPort);
            this.groupBox4.Controls.Add(this.txtModbusTCPPort);
            this.groupBox4.Controls.Add(this.chkEnableUDPBrowse);
            this.groupBox4.Controls.Add(this.chkEthenetDNP3);
            this.groupBox4.Controls.Add(this.chkEthenetModbus);
            this.groupBox4.Controls.Add(this.grpEthenet);
            this.groupBox4.Controls.Add(this.chkEthenetEnron);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Location = new System.Drawing.Point(13, 225);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox4.Size = new System.Drawing.Size(565, 76);
            this.groupBox4.TabIndex = 69;
            this.groupBox4.TabStop = false;
            // 
            // txtEnronTCPPort
            // 
            this.txtEnronTCPPort.Location = new System.Drawing.Point(216, 32);
            this.txtEnronTCPPort.Margin = new System.Windows.Forms.Padding(2);
            this.txtEnronTCPPort.Name = "txtEnronTCPPort";
            this.txtEnronTCPPort.Size = new System.Drawing.Size(55, 20);
            this.txtEnronTCPPort.TabIndex = 76;
            this.txtEnronTCPPort.Text = "504";
            this.txtEnronTCPPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtEnronTCPPort.Visible = false;
            this.txtEnronTCPPort.TextChanged += new System.EventHandler(this.txtEnronTCPPort_TextChanged);
            this.txtEnronTCPPort.GotFocus += new System.EventHandler(this.txtBox_GotFocus);
            this.txtEnronTCPPort.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // lblEnronTCPPort
            // 
            this.lblEnronTCPPort.AutoSize = true;
            this.lblEnronTCPPort.Location = new System.Drawing.Point(117, 35);
            this.lblEnronTCPPort.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblEnronTCPPort.Name = "lblEnronTCPPort";
            this.lblEnronTCPPort.Size = new System.Drawing.Size(81, 13);
            this.lblEnronTCPPort.TabIndex = 75;
            this.lblEnronTCPPort.Text = "Enron TCP Port";
            this.lblEnronTCPPort.Visible = false;
            // 
            // lblModbusTCPPort
            // 
            this.lblModbusTCPPort.AutoSize = true;
            this.lblModbusTCPPort.Location = new System.Drawing.Point(117, 13);
            this.lblModbusTCPPort.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblModbusTCPPort.Name = "lblModbusTCPPort";
            this.lblModbusTCPPort.Size = new System.Drawing.Size(91, 13);
            this.lblModbusTCPPort.TabIndex = 74;
            this.lblModbusTCPPort.Text = "Modbus TCP Port";
            this.lblModbusTCPPort.Visible = false;
            // 
            // txtModbusTCPPort
            // 
            this.txtModbusTCPPort.Location = new System.Drawing.Point(216, 10);
            this.txtModbusTCPPort.Margin = new System.Windows.Forms.Padding(2);
            this.txtModbusTCPPort.Name = "txtModbusTCPPort";
            this.txtModbusTCPPort.Size = new System.Drawing.Size(55, 20);
            this.txtModbusTCPPort.TabIndex = 73;
            this.txtModbusTCPPort.Text = "502";
            this.txtModbusTCPPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtModbusTCPPort.Visible = false;
            this.txtModbusTCPPort.TextChanged += new System.EventHandler(this.txtModbusTCPPort_TextChanged);
            this.txtModbusTCPPort.GotFocus += new System.EventHandler(this.txtBox_GotFocus);
            this.txtModbusTCPPort.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // chkEnableUDPBrowse
            // 
            this.chkEnableUDPBrowse.AutoSize = true;
            this.chkEnableUDPBrowse.Location = new System.Drawing.Point(292, 56);
            this.chkEnableUDPBrowse.Margin = new System.Windows.Forms.Padding(2);
            this.chkEnableUDPBrowse.Name = "chkEnableUDPBrowse";
            this.chkEnableUDPBrowse.Size = new System.Drawing.Size(131, 17);
            this.chkEnableUDPBrowse.TabIndex = 66;
            this.chkEnableUDPBrowse.Text = "Enable UDP Browsing";
            this.chkEnableUDPBrowse.UseVisualStyleBackColor = true;
            this.chkEnableUDPBrowse.CheckedChanged += new System.EventHandler(this.chkEnableUDPBrowse_CheckedChanged);
            // 
            // chkEthenetDNP3
            // 
            this.chkEthenetDNP3.AutoSize = true;
            this.chkEthenetDNP3.Location = new System.Drawing.Point(292, 40);
            this.chkEthenetDNP3.Margin = new System.Windows.Forms.Padding(2);
            this.chkEthenetDNP3.Name = "chkEthenetDNP3";
            this.chkEthenetDNP3.Size = new System.Drawing.Size(55, 17);
            this.chkEthenetDNP3.TabIndex = 69;
            this.chkEthenetDNP3.Text = "DNP3";
            this.chkEthenetDNP3.UseVisualStyleBackColor = true;
            this.chkEthenetDNP3.CheckedChanged += new System.EventHandler(this.chkEthenetDNP3_CheckedChanged);
            // 
            // chkEthenetModbus
            // 
            this.chkEthenetModbus.AutoSize = true;
            this.chkEthenetModbus.Location = new System.Drawing.Point(292, 9);
            this.chkEthenetModbus.Margin = new System.Windows.Forms.Padding(2);
            this.chkEthenetModbus.Name = "chkEthenetModbus";
            this.chkEthenetModbus.Size = new System.Drawing.Size(110, 17);
            this.chkEthenetModbus.TabIndex = 68;
            this.chkEthenetModbus.Text = "Standard Modbus";
            this.chkEthenetModbus.UseVisualStyleBackColor = true;
            this.chkEthenetModbus.CheckedChanged += new System.EventHandler(this.chkEthenetModbus_CheckedChanged);
            // 
            // grpEthenet
            // 
            this.grpEthenet.Controls.Add(this.radioEnableTCP);
            this.grpEthenet.Controls.Add(this.radioEnableUDP);
            this.grpEthenet.Location = new System.Drawing.Point(447, 14);
            this.grpEthenet.Margin = new System.Windows.Forms.Padding(2);
            this.grpEthenet.Name = "grpEthenet";
            this.grpEthenet.Padding = new System.Windows.Forms.Padding(2);
            this.grpEthenet.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grpEthenet.Size = new System.Drawing.Size(114, 57);
            this.grpEthenet.TabIndex = 72;
            this.grpEthenet.TabStop = false;
            this.grpEthenet.Text = "DNP3 Type";
            this.grpEthenet.Visible = false;
            // 
            // radioEnableTCP
            // 
            this.radioEnableTCP.AutoSize = true;
            this.radioEnableTCP.Checked = true;
            this.radioEnableTCP.Location = new System.Drawing.Point(4, 16);
            this.radioEnableTCP.Margin = new System.Windows.Forms.Padding(2);
            this.radioEnableTCP.Name = "radioEnableTCP";
            this.radioEnableTCP.Size = new System.Drawing.Size(89, 17);
            this.radioEnableTCP.TabIndex = 77;
            this.radioEnableTCP.TabStop = true;
            this.radioEnableTCP.Text = "Ethernet-TCP";
            this.radioEnableTCP.UseVisualStyleBackColor = true;
            this.radioEnableTCP.CheckedChanged += new System.EventHandler(this.radioEnableTCP_CheckedChanged);
            // 
            // radioEnableUDP
            // 
            this.radioEnableUDP.AutoSize = true;
            this.radioEnableUDP.Location = new System.Drawing.Point(4, 35);
            this.radioEnableUDP.Margin = new System.Windows.Forms.Padding(2);
            this.radioEnableUDP.Name = "radioEnableUDP";
            this.radioEnableUDP.Size = new System.Drawing.Size(91, 17);
            this.radioEnableUDP.TabIndex = 78;
            this.radioEnableUDP.Text = "Ethernet-UDP";
            this.radioEnableUDP.UseVisualStyleBackColor = true;
            this.radioEnableUDP.CheckedChanged += new System.EventHandler(this.radioEnableUDP_CheckedChanged);
            // 
            // chkEthenetEnron
            // 
            this.chkEthenetEnron.AutoSize = true;
            this.chkEthenetEnron.Location = new System.Drawing.Point(292, 25);
            this.chkEthenetEnron.Margin = new System.Windows.Forms.Padding(2);
            this.chkEthenetEnron.Name = "chkEthenetEnron";
            this.chkEthenetEnron.Size = new System.Drawing.Size(95, 17);
            this.chkEthenetEnron.TabIndex = 67;
            this.chkEthenetEnron.Text = "Enron Modbus";
            this.chkEthenetEnron.UseVisualStyleBackColor = true;
            this.chkEthenetEnron.CheckedChanged += new System.EventHandler(this.chkEthenetEnron_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 15);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 13);
            this.label6.TabIndex = 70;
            this.label6.Text = "Ethernet";
            // 
            // tabAssembly
            // 
            this.tabAssembly.Controls.Add(this.cmdCancelAssemblyEdits);
            this.tabAssembly.Controls.Add(this.lblAssemblyLockWarning);
            this.tabAssembly.Controls.Add(this.comboAssembly);
            this.tabAssembly.Controls.Add(this.label27);
            this.tabAssembly.Controls.Add(this.gridAssemblyMapping);
            this.tabAssembly.Location = new System.Drawing.Point(4, 22);
            this.tabAssembly.Margin = new System.Windows.Forms.Padding(2);
            this.tabAssembly.Name = "tabAssembly";
            this.tabAssembly.Size = new System.Drawing.Size(761, 360);
            this.tabAssembly.TabIndex = 7;
            this.tabAssembly.Text = "IO Assemblies";
            this.tabAssembly.UseVisualStyleBackColor = true;
            // 
            // cmdCancelAssemblyEdits
            // 
            this.cmdCancelAssemblyEdits.Location = new System.Drawing.Point(292, 12);
            this.cmdCancelAssemblyEdits.Margin = new System.Windows.Forms.Padding(2);
            this.cmdCancelAssemblyEdits.Name = "cmdCancelAssemblyEdits";
            this.cmdCancelAssemblyEdits.Size = new System.Drawing.Size(84, 20);
            this.cmdCancelAssemblyEdits.TabIndex = 40;
            this.cmdCancelAssemblyEdits.Text = "Cancel Edits";
            this.cmdCancelAssemblyEdits.UseVisualStyleBackColor = true;
            this.cmdCancelAssemblyEdits.Visible = false;
            this.cmdCancelAssemblyEdits.Click += new System.EventHandler(this.cmdCancelAssemblyEdits_Click);
            // 
            // lblAssemblyLockWarning
            // 
            this.lblAssemblyLockWarning.AutoSize = true;
            this.lblAssemblyLockWarning.ForeColor = System.Drawing.Color.Navy;
            this.lblAssemblyLockWarning.Location = new System.Drawing.Point(395, 14);
            this.lblAssemblyLockWarning.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAssemblyLockWarning.Name = "lblAssemblyLockWarning";
            this.lblAssemblyLockWarning.Size = new System.Drawing.Size(286, 13);
            this.lblAssemblyLockWarning.TabIndex = 39;
            this.lblAssemblyLockWarning.Text = "(Use Apply or Cancel Edits  to enable assembly navigation.)";
            this.lblAssemblyLockWarning.Visible = false;
            // 
            // comboAssembly
            // 
            this.comboAssembly.FormattingEnabled = true;
            this.comboAssembly.Location = new System.Drawing.Point(78, 12);
            this.comboAssembly.Margin = new System.Windows.Forms.Padding(2);
            this.comboAssembly.Name = "comboAssembly";
            this.comboAssembly.Size = new System.Drawing.Size(173, 21);
            this.comboAssembly.TabIndex = 38;
            this.comboAssembly.SelectedIndexChanged += new System.EventHandler(this.comboAssembly_SelectedIndexChanged);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(11, 14);
            this.label27.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(51, 13);
            this.label27.TabIndex = 37;
            this.label27.Text = "Assembly";
            // 
            // gridAssemblyMapping
            // 
            this.gridAssemblyMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridAssemblyMapping.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridAssemblyMapping.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridAssemblyMapping.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.gridAssemblyMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridAssemblyMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAssemMapOffset,
            this.colAssemMapTagname,
            this.colAssemMapBrowse,
            this.colAssemMapSize});
            this.gridAssemblyMapping.Location = new System.Drawing.Point(14, 48);
            this.gridAssemblyMapping.Margin = new System.Windows.Forms.Padding(2);
            this.gridAssemblyMapping.MultiSelect = false;
            this.gridAssemblyMapping.Name = "gridAssemblyMapping";
            this.gridAssemblyMapping.RowHeadersWidth = 24;
            this.gridAssemblyMapping.RowTemplate.Height = 24;
            this.gridAssemblyMapping.Size = new System.Drawing.Size(734, 301);
            this.gridAssemblyMapping.TabIndex = 7;
            this.gridAssemblyMapping.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridAssemblyMapping_CellContentClick);
            this.gridAssemblyMapping.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridAssemblyMapping_CellEndEdit);
            this.gridAssemblyMapping.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridAssemblyMapping_CellMouseDown);
            this.gridAssemblyMapping.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridAssemblyMapping_DataError);
            this.gridAssemblyMapping.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridAssemblyMapping_RowLeave);
            this.gridAssemblyMapping.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.gridAssemblyMapping_RowPrePaint);
            // 
            // colAssemMapOffset
            // 
            this.colAssemMapOffset.HeaderText = "Assembly Offset";
            this.colAssemMapOffset.MinimumWidth = 150;
            this.colAssemMapOffset.Name = "colAssemMapOffset";
            this.colAssemMapOffset.Width = 150;
            // 
            // colAssemMapTagname
            // 
            this.colAssemMapTagname.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colAssemMapTagname.HeaderText = "Tagname";
            this.colAssemMapTagname.MinimumWidth = 250;
            this.colAssemMapTagname.Name = "colAssemMapTagname";
            // 
            // colAssemMapBrowse
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.NullValue = "...";
            this.colAssemMapBrowse.DefaultCellStyle = dataGridViewCellStyle8;
            this.colAssemMapBrowse.HeaderText = "Browse";
            this.colAssemMapBrowse.MinimumWidth = 50;
            this.colAssemMapBrowse.Name = "colAssemMapBrowse";
            this.colAssemMapBrowse.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colAssemMapBrowse.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colAssemMapBrowse.Text = "...";
            this.colAssemMapBrowse.Width = 50;
            // 
            // colAssemMapSize
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colAssemMapSize.DefaultCellStyle = dataGridViewCellStyle9;
            this.colAssemMapSize.HeaderText = "Size (bytes)";
            this.colAssemMapSize.MinimumWidth = 120;
            this.colAssemMapSize.Name = "colAssemMapSize";
            this.colAssemMapSize.Width = 120;
            // 
            // tabDNP3Settings
            // 
            this.tabDNP3Settings.Controls.Add(this.chkDNPOutstationEnable);
            this.tabDNP3Settings.Controls.Add(this.groupGeneral);
            this.tabDNP3Settings.Location = new System.Drawing.Point(4, 22);
            this.tabDNP3Settings.Margin = new System.Windows.Forms.Padding(2);
            this.tabDNP3Settings.Name = "tabDNP3Settings";
            this.tabDNP3Settings.Padding = new System.Windows.Forms.Padding(2);
            this.tabDNP3Settings.Size = new System.Drawing.Size(761, 360);
            this.tabDNP3Settings.TabIndex = 11;
            this.tabDNP3Settings.Text = "DNP3 Settings";
            this.tabDNP3Settings.UseVisualStyleBackColor = true;
            // 
            // chkDNPOutstationEnable
            // 
            this.chkDNPOutstationEnable.AutoSize = true;
            this.chkDNPOutstationEnable.Location = new System.Drawing.Point(17, 12);
            this.chkDNPOutstationEnable.Margin = new System.Windows.Forms.Padding(2);
            this.chkDNPOutstationEnable.Name = "chkDNPOutstationEnable";
            this.chkDNPOutstationEnable.Size = new System.Drawing.Size(142, 17);
            this.chkDNPOutstationEnable.TabIndex = 35;
            this.chkDNPOutstationEnable.Text = "Enable DNP3 Outstation";
            this.chkDNPOutstationEnable.UseVisualStyleBackColor = true;
            this.chkDNPOutstationEnable.CheckedChanged += new System.EventHandler(this.chkDNPOutstationEnable_CheckedChanged);
            // 
            // groupGeneral
            // 
            this.groupGeneral.Controls.Add(this.txtDNPUserDeviceName);
            this.groupGeneral.Controls.Add(this.label12);
            this.groupGeneral.Controls.Add(this.txtDNPUserIDCode);
            this.groupGeneral.Controls.Add(this.label11);
            this.groupGeneral.Controls.Add(this.txtDNPUserLocationName);
            this.groupGeneral.Controls.Add(this.label4);
            this.groupGeneral.Controls.Add(this.txtDNPNodeAddress);
            this.groupGeneral.Controls.Add(this.label10);
            this.groupGeneral.Location = new System.Drawing.Point(14, 33);
            this.groupGeneral.Margin = new System.Windows.Forms.Padding(2);
            this.groupGeneral.Name = "groupGeneral";
            this.groupGeneral.Padding = new System.Windows.Forms.Padding(2);
            this.groupGeneral.Size = new System.Drawing.Size(671, 132);
            this.groupGeneral.TabIndex = 34;
            this.groupGeneral.TabStop = false;
            this.groupGeneral.Text = "DNP3 General Settings";
            // 
            // txtDNPUserDeviceName
            // 
            this.txtDNPUserDeviceName.Location = new System.Drawing.Point(443, 66);
            this.txtDNPUserDeviceName.Margin = new System.Windows.Forms.Padding(2);
            this.txtDNPUserDeviceName.Name = "txtDNPUserDeviceName";
            this.txtDNPUserDeviceName.Size = new System.Drawing.Size(210, 20);
            this.txtDNPUserDeviceName.TabIndex = 46;
            this.txtDNPUserDeviceName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDNPUserDeviceName.TextChanged += new System.EventHandler(this.txtDNPUserDeviceName_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(326, 69);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(97, 13);
            this.label12.TabIndex = 47;
            this.label12.Text = "User Device Name";
            // 
            // txtDNPUserIDCode
            // 
            this.txtDNPUserIDCode.Location = new System.Drawing.Point(103, 65);
            this.txtDNPUserIDCode.Margin = new System.Windows.Forms.Padding(2);
            this.txtDNPUserIDCode.Name = "txtDNPUserIDCode";
            this.txtDNPUserIDCode.Size = new System.Drawing.Size(186, 20);
            this.txtDNPUserIDCode.TabIndex = 44;
            this.txtDNPUserIDCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDNPUserIDCode.TextChanged += new System.EventHandler(this.txtDNPUserIDCode_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(15, 67);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(71, 13);
            this.label11.TabIndex = 45;
            this.label11.Text = "User ID Code";
            // 
            // txtDNPUserLocationName
            // 
            this.txtDNPUserLocationName.Location = new System.Drawing.Point(443, 22);
            this.txtDNPUserLocationName.Margin = new System.Windows.Forms.Padding(2);
            this.txtDNPUserLocationName.Name = "txtDNPUserLocationName";
            this.txtDNPUserLocationName.Size = new System.Drawing.Size(210, 20);
            this.txtDNPUserLocationName.TabIndex = 42;
            this.txtDNPUserLocationName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDNPUserLocationName.TextChanged += new System.EventHandler(this.txtDNPUserLocationName_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(326, 24);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 13);
            this.label4.TabIndex = 43;
            this.label4.Text = "User Location Name";
            // 
            // txtDNPNodeAddress
            // 
            this.txtDNPNodeAddress.Location = new System.Drawing.Point(103, 24);
            this.txtDNPNodeAddress.Margin = new System.Windows.Forms.Padding(2);
            this.txtDNPNodeAddress.Name = "txtDNPNodeAddress";
            this.txtDNPNodeAddress.Size = new System.Drawing.Size(123, 20);
            this.txtDNPNodeAddress.TabIndex = 32;
            this.txtDNPNodeAddress.Text = "1";
            this.txtDNPNodeAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDNPNodeAddress.TextChanged += new System.EventHandler(this.txtDNPNodeAddress_TextChanged);
            this.txtDNPNodeAddress.GotFocus += new System.EventHandler(this.txtBox_GotFocus);
            this.txtDNPNodeAddress.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(15, 27);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(74, 13);
            this.label10.TabIndex = 25;
            this.label10.Text = "Node Address";
            // 
            // tabDNP3Mapping
            // 
            this.tabDNP3Mapping.Controls.Add(this.gridDNPMap);
            this.tabDNP3Mapping.Location = new System.Drawing.Point(4, 22);
            this.tabDNP3Mapping.Margin = new System.Windows.Forms.Padding(2);
            this.tabDNP3Mapping.Name = "tabDNP3Mapping";
            this.tabDNP3Mapping.Padding = new System.Windows.Forms.Padding(2);
            this.tabDNP3Mapping.Size = new System.Drawing.Size(761, 360);
            this.tabDNP3Mapping.TabIndex = 2;
            this.tabDNP3Mapping.Text = "DNP3 Mapping";
            this.tabDNP3Mapping.UseVisualStyleBackColor = true;
            // 
            // gridDNPMap
            // 
            this.gridDNPMap.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridDNPMap.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridDNPMap.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridDNPMap.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.gridDNPMap.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridDNPMap.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDNPGroup,
            this.colDNPVariation,
            this.colDNPIndexStart,
            this.colDNPCount,
            this.colDNPTagname,
            this.colDNPBrowse});
            this.gridDNPMap.Location = new System.Drawing.Point(13, 18);
            this.gridDNPMap.Margin = new System.Windows.Forms.Padding(2);
            this.gridDNPMap.Name = "gridDNPMap";
            this.gridDNPMap.RowHeadersWidth = 24;
            this.gridDNPMap.RowTemplate.Height = 24;
            this.gridDNPMap.Size = new System.Drawing.Size(730, 341);
            this.gridDNPMap.TabIndex = 5;
            this.gridDNPMap.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridDNPMap_CellContentClick);
            this.gridDNPMap.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridDNPMap_CellEndEdit);
            this.gridDNPMap.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridDNPMap_CellMouseDown);
            this.gridDNPMap.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridDNPMap_CellValueChanged);
            this.gridDNPMap.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridDNPMap_DataError);
            this.gridDNPMap.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridDNPMap_RowLeave);
            this.gridDNPMap.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.gridDNPMap_RowPrePaint);
            // 
            // colDNPGroup
            // 
            this.colDNPGroup.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDNPGroup.HeaderText = "Group";
            this.colDNPGroup.Name = "colDNPGroup";
            this.colDNPGroup.Sorted = true;
            this.colDNPGroup.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // colDNPVariation
            // 
            this.colDNPVariation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colDNPVariation.DefaultCellStyle = dataGridViewCellStyle11;
            this.colDNPVariation.HeaderText = "Variation";
            this.colDNPVariation.Name = "colDNPVariation";
            this.colDNPVariation.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colDNPVariation.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // colDNPIndexStart
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colDNPIndexStart.DefaultCellStyle = dataGridViewCellStyle14;
            this.colDNPIndexStart.HeaderText = "Index Start";
            this.colDNPIndexStart.Name = "colDNPIndexStart";
            this.colDNPIndexStart.Width = 80;
            // 
            // colDNPCount
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colDNPCount.DefaultCellStyle = dataGridViewCellStyle15;
            this.colDNPCount.HeaderText = "Index Count";
            this.colDNPCount.Name = "colDNPCount";
            this.colDNPCount.Width = 80;
            // 
            // colDNPTagname
            // 
            this.colDNPTagname.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colDNPTagname.HeaderText = "Tagname";
            this.colDNPTagname.Name = "colDNPTagname";
            // 
            // colDNPBrowse
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle16.NullValue = "...";
            this.colDNPBrowse.DefaultCellStyle = dataGridViewCellStyle16;
            this.colDNPBrowse.HeaderText = "Browse";
            this.colDNPBrowse.Name = "colDNPBrowse";
            this.colDNPBrowse.Text = "...";
            this.colDNPBrowse.Width = 65;
            // 
            // tabDNP3Security
            // 
            this.tabDNP3Security.Controls.Add(this.lblSecurityLabel5);
            this.tabDNP3Security.Controls.Add(this.groupDNPCriticalFunctions);
            this.tabDNP3Security.Controls.Add(this.comboDNPAggressiveMode);
            this.tabDNP3Security.Controls.Add(this.lblSecurityLabel4);
            this.tabDNP3Security.Controls.Add(this.comboDNPKeyWrapAlgorithm);
            this.tabDNP3Security.Controls.Add(this.lblSecurityLabel3);
            this.tabDNP3Security.Controls.Add(this.comboDNPMACAlgorithm);
            this.tabDNP3Security.Controls.Add(this.lblSecurityLabel2);
            this.tabDNP3Security.Controls.Add(this.chkDNPSecurityEnable);
            this.tabDNP3Security.Location = new System.Drawing.Point(4, 22);
            this.tabDNP3Security.Margin = new System.Windows.Forms.Padding(2);
            this.tabDNP3Security.Name = "tabDNP3Security";
            this.tabDNP3Security.Padding = new System.Windows.Forms.Padding(2);
            this.tabDNP3Security.Size = new System.Drawing.Size(761, 360);
            this.tabDNP3Security.TabIndex = 5;
            this.tabDNP3Security.Text = "DNP3 Security";
            this.tabDNP3Security.UseVisualStyleBackColor = true;
            // 
            // lblSecurityLabel5
            // 
            this.lblSecurityLabel5.AutoSize = true;
            this.lblSecurityLabel5.Location = new System.Drawing.Point(415, 17);
            this.lblSecurityLabel5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSecurityLabel5.Name = "lblSecurityLabel5";
            this.lblSecurityLabel5.Size = new System.Drawing.Size(205, 13);
            this.lblSecurityLabel5.TabIndex = 36;
            this.lblSecurityLabel5.Text = "(Use the online Status form to set the Key)";
            // 
            // groupDNPCriticalFunctions
            // 
            this.groupDNPCriticalFunctions.Controls.Add(this.chkDNPCriticalResponse);
            this.groupDNPCriticalFunctions.Controls.Add(this.chkDNPCriticalRead);
            this.groupDNPCriticalFunctions.Location = new System.Drawing.Point(17, 79);
            this.groupDNPCriticalFunctions.Margin = new System.Windows.Forms.Padding(2);
            this.groupDNPCriticalFunctions.Name = "groupDNPCriticalFunctions";
            this.groupDNPCriticalFunctions.Padding = new System.Windows.Forms.Padding(2);
            this.groupDNPCriticalFunctions.Size = new System.Drawing.Size(336, 128);
            this.groupDNPCriticalFunctions.TabIndex = 35;
            this.groupDNPCriticalFunctions.TabStop = false;
            this.groupDNPCriticalFunctions.Text = "Secure Optional Critical Functions";
            // 
            // chkDNPCriticalResponse
            // 
            this.chkDNPCriticalResponse.AutoSize = true;
            this.chkDNPCriticalResponse.Location = new System.Drawing.Point(20, 58);
            this.chkDNPCriticalResponse.Margin = new System.Windows.Forms.Padding(2);
            this.chkDNPCriticalResponse.Name = "chkDNPCriticalResponse";
            this.chkDNPCriticalResponse.Size = new System.Drawing.Size(74, 17);
            this.chkDNPCriticalResponse.TabIndex = 12;
            this.chkDNPCriticalResponse.Text = "Response";
            this.chkDNPCriticalResponse.UseVisualStyleBackColor = true;
            this.chkDNPCriticalResponse.CheckedChanged += new System.EventHandler(this.chkDNPCriticalResponse_CheckedChanged);
            // 
            // chkDNPCriticalRead
            // 
            this.chkDNPCriticalRead.AutoSize = true;
            this.chkDNPCriticalRead.Location = new System.Drawing.Point(20, 27);
            this.chkDNPCriticalRead.Margin = new System.Windows.Forms.Padding(2);
            this.chkDNPCriticalRead.Name = "chkDNPCriticalRead";
            this.chkDNPCriticalRead.Size = new System.Drawing.Size(52, 17);
            this.chkDNPCriticalRead.TabIndex = 2;
            this.chkDNPCriticalRead.Text = "Read";
            this.chkDNPCriticalRead.UseVisualStyleBackColor = true;
            this.chkDNPCriticalRead.CheckedChanged += new System.EventHandler(this.chkDNPCriticalRead_CheckedChanged);
            // 
            // comboDNPAggressiveMode
            // 
            this.comboDNPAggressiveMode.FormattingEnabled = true;
            this.comboDNPAggressiveMode.Location = new System.Drawing.Point(508, 98);
            this.comboDNPAggressiveMode.Margin = new System.Windows.Forms.Padding(2);
            this.comboDNPAggressiveMode.Name = "comboDNPAggressiveMode";
            this.comboDNPAggressiveMode.Size = new System.Drawing.Size(116, 21);
            this.comboDNPAggressiveMode.TabIndex = 34;
            this.comboDNPAggressiveMode.SelectedIndexChanged += new System.EventHandler(this.comboDNPAggressiveMode_SelectedIndexChanged);
            // 
            // lblSecurityLabel4
            // 
            this.lblSecurityLabel4.AutoSize = true;
            this.lblSecurityLabel4.Location = new System.Drawing.Point(389, 100);
            this.lblSecurityLabel4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSecurityLabel4.Name = "lblSecurityLabel4";
            this.lblSecurityLabel4.Size = new System.Drawing.Size(83, 13);
            this.lblSecurityLabel4.TabIndex = 33;
            this.lblSecurityLabel4.Text = "Agressive Mode";
            // 
            // comboDNPKeyWrapAlgorithm
            // 
            this.comboDNPKeyWrapAlgorithm.FormattingEnabled = true;
            this.comboDNPKeyWrapAlgorithm.Location = new System.Drawing.Point(508, 56);
            this.comboDNPKeyWrapAlgorithm.Margin = new System.Windows.Forms.Padding(2);
            this.comboDNPKeyWrapAlgorithm.Name = "comboDNPKeyWrapAlgorithm";
            this.comboDNPKeyWrapAlgorithm.Size = new System.Drawing.Size(116, 21);
            this.comboDNPKeyWrapAlgorithm.TabIndex = 32;
            this.comboDNPKeyWrapAlgorithm.SelectedIndexChanged += new System.EventHandler(this.comboDNPKeyWrapAlgorithm_SelectedIndexChanged);
            // 
            // lblSecurityLabel3
            // 
            this.lblSecurityLabel3.AutoSize = true;
            this.lblSecurityLabel3.Location = new System.Drawing.Point(389, 59);
            this.lblSecurityLabel3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSecurityLabel3.Name = "lblSecurityLabel3";
            this.lblSecurityLabel3.Size = new System.Drawing.Size(100, 13);
            this.lblSecurityLabel3.TabIndex = 31;
            this.lblSecurityLabel3.Text = "Key Wrap Algorithm";
            // 
            // comboDNPMACAlgorithm
            // 
            this.comboDNPMACAlgorithm.FormattingEnabled = true;
            this.comboDNPMACAlgorithm.Location = new System.Drawing.Point(132, 41);
            this.comboDNPMACAlgorithm.Margin = new System.Windows.Forms.Padding(2);
            this.comboDNPMACAlgorithm.Name = "comboDNPMACAlgorithm";
            this.comboDNPMACAlgorithm.Size = new System.Drawing.Size(218, 21);
            this.comboDNPMACAlgorithm.TabIndex = 30;
            this.comboDNPMACAlgorithm.SelectedIndexChanged += new System.EventHandler(this.comboDNPMACAlgorithm_SelectedIndexChanged);
            // 
            // lblSecurityLabel2
            // 
            this.lblSecurityLabel2.AutoSize = true;
            this.lblSecurityLabel2.Location = new System.Drawing.Point(14, 43);
            this.lblSecurityLabel2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSecurityLabel2.Name = "lblSecurityLabel2";
            this.lblSecurityLabel2.Size = new System.Drawing.Size(76, 13);
            this.lblSecurityLabel2.TabIndex = 29;
            this.lblSecurityLabel2.Text = "MAC Algorithm";
            // 
            // chkDNPSecurityEnable
            // 
            this.chkDNPSecurityEnable.AutoSize = true;
            this.chkDNPSecurityEnable.Location = new System.Drawing.Point(17, 12);
            this.chkDNPSecurityEnable.Margin = new System.Windows.Forms.Padding(2);
            this.chkDNPSecurityEnable.Name = "chkDNPSecurityEnable";
            this.chkDNPSecurityEnable.Size = new System.Drawing.Size(100, 17);
            this.chkDNPSecurityEnable.TabIndex = 0;
            this.chkDNPSecurityEnable.Text = "Enable Security";
            this.chkDNPSecurityEnable.UseVisualStyleBackColor = true;
            this.chkDNPSecurityEnable.CheckedChanged += new System.EventHandler(this.chkDNPSecurityEnable_CheckedChanged);
            // 
            // tabEnronSettings
            // 
            this.tabEnronSettings.Controls.Add(this.chkEnronEnable);
            this.tabEnronSettings.Controls.Add(this.groupEnronSettings);
            this.tabEnronSettings.Location = new System.Drawing.Point(4, 22);
            this.tabEnronSettings.Margin = new System.Windows.Forms.Padding(2);
            this.tabEnronSettings.Name = "tabEnronSettings";
            this.tabEnronSettings.Size = new System.Drawing.Size(761, 360);
            this.tabEnronSettings.TabIndex = 8;
            this.tabEnronSettings.Text = "Enron Settings";
            this.tabEnronSettings.UseVisualStyleBackColor = true;
            // 
            // chkEnronEnable
            // 
            this.chkEnronEnable.AutoSize = true;
            this.chkEnronEnable.Location = new System.Drawing.Point(17, 12);
            this.chkEnronEnable.Margin = new System.Windows.Forms.Padding(2);
            this.chkEnronEnable.Name = "chkEnronEnable";
            this.chkEnronEnable.Size = new System.Drawing.Size(131, 17);
            this.chkEnronEnable.TabIndex = 35;
            this.chkEnronEnable.Text = "Enable Enron Modbus";
            this.chkEnronEnable.UseVisualStyleBackColor = true;
            this.chkEnronEnable.CheckedChanged += new System.EventHandler(this.chkEnronEnable_CheckedChanged);
            // 
            // groupEnronSettings
            // 
            this.groupEnronSettings.Controls.Add(this.chkEnronLog);
            this.groupEnronSettings.Controls.Add(this.comboBaseAddress);
            this.groupEnronSettings.Controls.Add(this.label5);
            this.groupEnronSettings.Controls.Add(this.txtEnronNode);
            this.groupEnronSettings.Controls.Add(this.label25);
            this.groupEnronSettings.Location = new System.Drawing.Point(14, 33);
            this.groupEnronSettings.Margin = new System.Windows.Forms.Padding(2);
            this.groupEnronSettings.Name = "groupEnronSettings";
            this.groupEnronSettings.Padding = new System.Windows.Forms.Padding(2);
            this.groupEnronSettings.Size = new System.Drawing.Size(573, 124);
            this.groupEnronSettings.TabIndex = 34;
            this.groupEnronSettings.TabStop = false;
            this.groupEnronSettings.Text = "Enron Modbus General Settings";
            // 
            // chkEnronLog
            // 
            this.chkEnronLog.AutoSize = true;
            this.chkEnronLog.Location = new System.Drawing.Point(16, 76);
            this.chkEnronLog.Margin = new System.Windows.Forms.Padding(2);
            this.chkEnronLog.Name = "chkEnronLog";
            this.chkEnronLog.Size = new System.Drawing.Size(225, 17);
            this.chkEnronLog.TabIndex = 41;
            this.chkEnronLog.Text = "Automatically Acknowledge Log Requests";
            this.chkEnronLog.UseVisualStyleBackColor = true;
            this.chkEnronLog.CheckedChanged += new System.EventHandler(this.chkEnronLog_CheckedChanged);
            // 
            // comboBaseAddress
            // 
            this.comboBaseAddress.FormattingEnabled = true;
            this.comboBaseAddress.Location = new System.Drawing.Point(301, 35);
            this.comboBaseAddress.Margin = new System.Windows.Forms.Padding(2);
            this.comboBaseAddress.Name = "comboBaseAddress";
            this.comboBaseAddress.Size = new System.Drawing.Size(128, 21);
            this.comboBaseAddress.TabIndex = 40;
            this.comboBaseAddress.SelectedIndexChanged += new System.EventHandler(this.comboBaseAddress_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(225, 38);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 13);
            this.label5.TabIndex = 39;
            this.label5.Text = "Base Address";
            // 
            // txtEnronNode
            // 
            this.txtEnronNode.Location = new System.Drawing.Point(92, 35);
            this.txtEnronNode.Margin = new System.Windows.Forms.Padding(2);
            this.txtEnronNode.Name = "txtEnronNode";
            this.txtEnronNode.Size = new System.Drawing.Size(95, 20);
            this.txtEnronNode.TabIndex = 32;
            this.txtEnronNode.Text = "2";
            this.txtEnronNode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtEnronNode.TextChanged += new System.EventHandler(this.txtEnronNode_TextChanged);
            this.txtEnronNode.GotFocus += new System.EventHandler(this.txtBox_GotFocus);
            this.txtEnronNode.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(14, 38);
            this.label25.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(74, 13);
            this.label25.TabIndex = 25;
            this.label25.Text = "Node Address";
            // 
            // tabEnronMapping
            // 
            this.tabEnronMapping.Controls.Add(this.gridEnronMap);
            this.tabEnronMapping.Location = new System.Drawing.Point(4, 22);
            this.tabEnronMapping.Margin = new System.Windows.Forms.Padding(2);
            this.tabEnronMapping.Name = "tabEnronMapping";
            this.tabEnronMapping.Size = new System.Drawing.Size(761, 360);
            this.tabEnronMapping.TabIndex = 9;
            this.tabEnronMapping.Text = "Enron Mapping";
            this.tabEnronMapping.UseVisualStyleBackColor = true;
            // 
            // gridEnronMap
            // 
            this.gridEnronMap.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridEnronMap.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridEnronMap.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle17.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle17.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle17.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle17.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle17.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle17.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEnronMap.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle17;
            this.gridEnronMap.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEnronMap.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colEnronMapAddress,
            this.colEnronMapTagname,
            this.colEnronMapBrowse,
            this.colEnronMapSize,
            this.colEnronDataType});
            this.gridEnronMap.Location = new System.Drawing.Point(15, 15);
            this.gridEnronMap.Margin = new System.Windows.Forms.Padding(2);
            this.gridEnronMap.Name = "gridEnronMap";
            this.gridEnronMap.RowHeadersWidth = 24;
            this.gridEnronMap.RowTemplate.Height = 24;
            this.gridEnronMap.Size = new System.Drawing.Size(730, 341);
            this.gridEnronMap.TabIndex = 8;
            this.gridEnronMap.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridEnronMap_CellContentClick);
            this.gridEnronMap.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridEnronMap_CellEndEdit);
            this.gridEnronMap.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridEnronMap_CellMouseDown);
            this.gridEnronMap.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridEnronMap_CellValueChanged);
            this.gridEnronMap.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridEnronMap_RowLeave);
            this.gridEnronMap.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.gridEnronMap_RowPrePaint);
            this.gridEnronMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GridEnronMap_MouseDown);
            // 
            // colEnronMapAddress
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colEnronMapAddress.DefaultCellStyle = dataGridViewCellStyle18;
            this.colEnronMapAddress.HeaderText = "Modbus Address";
            this.colEnronMapAddress.MinimumWidth = 100;
            this.colEnronMapAddress.Name = "colEnronMapAddress";
            // 
            // colEnronMapTagname
            // 
            this.colEnronMapTagname.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colEnronMapTagname.DefaultCellStyle = dataGridViewCellStyle26;
            this.colEnronMapTagname.HeaderText = "Tagname";
            this.colEnronMapTagname.MinimumWidth = 200;
            this.colEnronMapTagname.Name = "colEnronMapTagname";
            // 
            // colEnronMapBrowse
            // 
            this.colEnronMapBrowse.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle29.NullValue = "...";
            this.colEnronMapBrowse.DefaultCellStyle = dataGridViewCellStyle29;
            this.colEnronMapBrowse.HeaderText = "Browse";
            this.colEnronMapBrowse.MinimumWidth = 50;
            this.colEnronMapBrowse.Name = "colEnronMapBrowse";
            this.colEnronMapBrowse.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colEnronMapBrowse.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colEnronMapBrowse.Text = "...";
            this.colEnronMapBrowse.Width = 50;
            // 
            // colEnronMapSize
            // 
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colEnronMapSize.DefaultCellStyle = dataGridViewCellStyle30;
            this.colEnronMapSize.HeaderText = "Map Size (bytes)";
            this.colEnronMapSize.MinimumWidth = 100;
            this.colEnronMapSize.Name = "colEnronMapSize";
            // 
            // colEnronDataType
            // 
            this.colEnronDataType.HeaderText = "Data Type";
            this.colEnronDataType.MinimumWidth = 100;
            this.colEnronDataType.Name = "colEnronDataType";
            this.colEnronDataType.Width = 130;
            // 
            // tabEnronReports
            // 
            this.tabEnronReports.Controls.Add(this.cmdEnronNewReport);
            this.tabEnronReports.Controls.Add(this.groupEnronReportDetails);
            this.tabEnronReports.Controls.Add(this.cmdEnronCancelReportEdits);
            this.tabEnronReports.Controls.Add(this.lblEnronReportLockWarning);
            this.tabEnronReports.Controls.Add(this.comboEnronReport);
            this.tabEnronReports.Controls.Add(this.label23);
            this.tabEnronReports.Location = new System.Drawing.Point(4, 22);
            this.tabEnronReports.Margin = new System.Windows.Forms.Padding(2);
            this.tabEnronReports.Name = "tabEnronReports";
            this.tabEnronReports.Size = new System.Drawing.Size(761, 360);
            this.tabEnronReports.TabIndex = 10;
            this.tabEnronReports.Text = "Enron Reports";
            this.tabEnronReports.UseVisualStyleBackColor = true;
            // 
            // cmdEnronNewReport
            // 
            this.cmdEnronNewReport.Location = new System.Drawing.Point(244, 11);
            this.cmdEnronNewReport.Margin = new System.Windows.Forms.Padding(2);
            this.cmdEnronNewReport.Name = "cmdEnronNewReport";
            this.cmdEnronNewReport.Size = new System.Drawing.Size(52, 19);
            this.cmdEnronNewReport.TabIndex = 58;
            this.cmdEnronNewReport.Text = "New";
            this.cmdEnronNewReport.UseVisualStyleBackColor = true;
            this.cmdEnronNewReport.Click += new System.EventHandler(this.cmdEnronNewReport_Click);
            // 
            // groupEnronReportDetails
            // 
            this.groupEnronReportDetails.Controls.Add(this.txtEnronReportFirstRecordTag);
            this.groupEnronReportDetails.Controls.Add(this.label22);
            this.groupEnronReportDetails.Controls.Add(this.cmdEnronReportDTTagBrowse);
            this.groupEnronReportDetails.Controls.Add(this.txtEnronReportDTTag);
            this.groupEnronReportDetails.Controls.Add(this.label29);
            this.groupEnronReportDetails.Controls.Add(this.cmdEnronReportBaseTagBrowse);
            this.groupEnronReportDetails.Controls.Add(this.txtEnronReportBaseTag);
            this.groupEnronReportDetails.Controls.Add(this.label28);
            this.groupEnronReportDetails.Controls.Add(this.gridEnronReportField);
            this.groupEnronReportDetails.Location = new System.Drawing.Point(14, 33);
            this.groupEnronReportDetails.Margin = new System.Windows.Forms.Padding(2);
            this.groupEnronReportDetails.Name = "groupEnronReportDetails";
            this.groupEnronReportDetails.Padding = new System.Windows.Forms.Padding(2);
            this.groupEnronReportDetails.Size = new System.Drawing.Size(670, 285);
            this.groupEnronReportDetails.TabIndex = 46;
            this.groupEnronReportDetails.TabStop = false;
            this.groupEnronReportDetails.Text = "Report Configuration";
            // 
            // txtEnronReportFirstRecordTag
            // 
            this.txtEnronReportFirstRecordTag.BackColor = System.Drawing.SystemColors.Window;
            this.txtEnronReportFirstRecordTag.Location = new System.Drawing.Point(83, 119);
            this.txtEnronReportFirstRecordTag.Margin = new System.Windows.Forms.Padding(2);
            this.txtEnronReportFirstRecordTag.Name = "txtEnronReportFirstRecordTag";
            this.txtEnronReportFirstRecordTag.ReadOnly = true;
            this.txtEnronReportFirstRecordTag.Size = new System.Drawing.Size(186, 20);
            this.txtEnronReportFirstRecordTag.TabIndex = 59;
            this.txtEnronReportFirstRecordTag.TextChanged += new System.EventHandler(this.txtEnronReportFirstRecordTag_TextChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(14, 123);
            this.label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(61, 13);
            this.label22.TabIndex = 58;
            this.label22.Text = "FirstRecord";
            // 
            // cmdEnronReportDTTagBrowse
            // 
            this.cmdEnronReportDTTagBrowse.Location = new System.Drawing.Point(284, 80);
            this.cmdEnronReportDTTagBrowse.Margin = new System.Windows.Forms.Padding(2);
            this.cmdEnronReportDTTagBrowse.Name = "cmdEnronReportDTTagBrowse";
            this.cmdEnronReportDTTagBrowse.Size = new System.Drawing.Size(25, 19);
            this.cmdEnronReportDTTagBrowse.TabIndex = 57;
            this.cmdEnronReportDTTagBrowse.Text = "...";
            this.cmdEnronReportDTTagBrowse.UseVisualStyleBackColor = true;
            this.cmdEnronReportDTTagBrowse.Click += new System.EventHandler(this.cmdEnronReportDTTagBrowse_Click);
            // 
            // txtEnronReportDTTag
            // 
            this.txtEnronReportDTTag.BackColor = System.Drawing.SystemColors.Window;
            this.txtEnronReportDTTag.Location = new System.Drawing.Point(83, 80);
            this.txtEnronReportDTTag.Margin = new System.Windows.Forms.Padding(2);
            this.txtEnronReportDTTag.Name = "txtEnronReportDTTag";
            this.txtEnronReportDTTag.ReadOnly = true;
            this.txtEnronReportDTTag.Size = new System.Drawing.Size(186, 20);
            this.txtEnronReportDTTag.TabIndex = 56;
            this.txtEnronReportDTTag.TextChanged += new System.EventHandler(this.txtEnronReportDTTag_TextChanged);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(14, 84);
            this.label29.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(53, 13);
            this.label29.TabIndex = 55;
            this.label29.Text = "DateTime";
            // 
            // cmdEnronReportBaseTagBrowse
            // 
            this.cmdEnronReportBaseTagBrowse.Location = new System.Drawing.Point(606, 42);
            this.cmdEnronReportBaseTagBrowse.Margin = new System.Windows.Forms.Padding(2);
            this.cmdEnronReportBaseTagBrowse.Name = "cmdEnronReportBaseTagBrowse";
            this.cmdEnronReportBaseTagBrowse.Size = new System.Drawing.Size(25, 19);
            this.cmdEnronReportBaseTagBrowse.TabIndex = 54;
            this.cmdEnronReportBaseTagBrowse.Text = "...";
            this.cmdEnronReportBaseTagBrowse.UseVisualStyleBackColor = true;
            this.cmdEnronReportBaseTagBrowse.Click += new System.EventHandler(this.cmdEnronReportBaseTagBrowse_Click);
            // 
            // txtEnronReportBaseTag
            // 
            this.txtEnronReportBaseTag.BackColor = System.Drawing.SystemColors.Window;
            this.txtEnronReportBaseTag.Location = new System.Drawing.Point(83, 43);
            this.txtEnronReportBaseTag.Margin = new System.Windows.Forms.Padding(2);
            this.txtEnronReportBaseTag.Name = "txtEnronReportBaseTag";
            this.txtEnronReportBaseTag.ReadOnly = true;
            this.txtEnronReportBaseTag.Size = new System.Drawing.Size(506, 20);
            this.txtEnronReportBaseTag.TabIndex = 53;
            this.txtEnronReportBaseTag.TextChanged += new System.EventHandler(this.txtEnronReportBaseTag_TextChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(14, 47);
            this.label28.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(53, 13);
            this.label28.TabIndex = 52;
            this.label28.Text = "Base Tag";
            // 
            // gridEnronReportField
            // 
            this.gridEnronReportField.AllowUserToResizeRows = false;
            this.gridEnronReportField.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridEnronReportField.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridEnronReportField.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle31.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle31.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle31.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle31.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle31.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle31.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridEnronReportField.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle31;
            this.gridEnronReportField.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridEnronReportField.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colIndex,
            this.colFieldName,
            this.colBrowse});
            this.gridEnronReportField.ContextMenuStrip = this.contextEnronReportMenuGrid;
            this.gridEnronReportField.Location = new System.Drawing.Point(346, 80);
            this.gridEnronReportField.Margin = new System.Windows.Forms.Padding(2);
            this.gridEnronReportField.MultiSelect = false;
            this.gridEnronReportField.Name = "gridEnronReportField";
            this.gridEnronReportField.RowHeadersWidth = 32;
            this.gridEnronReportField.RowTemplate.Height = 24;
            this.gridEnronReportField.Size = new System.Drawing.Size(298, 187);
            this.gridEnronReportField.TabIndex = 45;
            this.gridEnronReportField.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridEnronReportField_CellContentClick);
            this.gridEnronReportField.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridEnronReportField_CellEndEdit);
            this.gridEnronReportField.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridEnronReportField_CellMouseDown);
            this.gridEnronReportField.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridEnronReportField_RowValidated);
            // 
            // colIndex
            // 
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle32.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle32.SelectionBackColor = System.Drawing.SystemColors.Control;
            this.colIndex.DefaultCellStyle = dataGridViewCellStyle32;
            this.colIndex.HeaderText = "Index";
            this.colIndex.Name = "colIndex";
            this.colIndex.Width = 65;
            // 
            // colFieldName
            // 
            this.colFieldName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colFieldName.HeaderText = "Field Name";
            this.colFieldName.Name = "colFieldName";
            // 
            // colBrowse
            // 
            this.colBrowse.HeaderText = "Browse";
            this.colBrowse.Name = "colBrowse";
            this.colBrowse.Text = "...";
            this.colBrowse.Width = 120;
            // 
            // contextEnronReportMenuGrid
            // 
            this.contextEnronReportMenuGrid.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextEnronReportMenuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertEnronToolStripMenuItem,
            this.editEnronToolStripMenuItem,
            this.deleteEnronToolStripMenuItem});
            this.contextEnronReportMenuGrid.Name = "contextMenuGrid";
            this.contextEnronReportMenuGrid.Size = new System.Drawing.Size(113, 70);
            // 
            // insertEnronToolStripMenuItem
            // 
            this.insertEnronToolStripMenuItem.Name = "insertEnronToolStripMenuItem";
            this.insertEnronToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.insertEnronToolStripMenuItem.Text = "Insert";
            this.insertEnronToolStripMenuItem.Click += new System.EventHandler(this.insertEnronToolStripMenuItem_Click);
            // 
            // editEnronToolStripMenuItem
            // 
            this.editEnronToolStripMenuItem.Name = "editEnronToolStripMenuItem";
            this.editEnronToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.editEnronToolStripMenuItem.Text = "Browse";
            this.editEnronToolStripMenuItem.Click += new System.EventHandler(this.editEnronToolStripMenuItem_Click);
            // 
            // deleteEnronToolStripMenuItem
            // 
            this.deleteEnronToolStripMenuItem.Name = "deleteEnronToolStripMenuItem";
            this.deleteEnronToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.deleteEnronToolStripMenuItem.Text = "Delete";
            this.deleteEnronToolStripMenuItem.Click += new System.EventHandler(this.deleteEnronToolStripMenuItem_Click);
            // 
            // cmdEnronCancelReportEdits
            // 
            this.cmdEnronCancelReportEdits.Location = new System.Drawing.Point(598, 9);
            this.cmdEnronCancelReportEdits.Margin = new System.Windows.Forms.Padding(2);
            this.cmdEnronCancelReportEdits.Name = "cmdEnronCancelReportEdits";
            this.cmdEnronCancelReportEdits.Size = new System.Drawing.Size(84, 20);
            this.cmdEnronCancelReportEdits.TabIndex = 45;
            this.cmdEnronCancelReportEdits.Text = "Cancel Edits";
            this.cmdEnronCancelReportEdits.UseVisualStyleBackColor = true;
            this.cmdEnronCancelReportEdits.Visible = false;
            this.cmdEnronCancelReportEdits.Click += new System.EventHandler(this.cmdEnronCancelReportEdits_Click);
            // 
            // lblEnronReportLockWarning
            // 
            this.lblEnronReportLockWarning.AutoSize = true;
            this.lblEnronReportLockWarning.ForeColor = System.Drawing.Color.Navy;
            this.lblEnronReportLockWarning.Location = new System.Drawing.Point(301, 13);
            this.lblEnronReportLockWarning.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblEnronReportLockWarning.Name = "lblEnronReportLockWarning";
            this.lblEnronReportLockWarning.Size = new System.Drawing.Size(286, 13);
            this.lblEnronReportLockWarning.TabIndex = 44;
            this.lblEnronReportLockWarning.Text = "(Use Apply or Cancel Edits  to enable assembly navigation.)";
            this.lblEnronReportLockWarning.Visible = false;
            // 
            // comboEnronReport
            // 
            this.comboEnronReport.FormattingEnabled = true;
            this.comboEnronReport.Location = new System.Drawing.Point(102, 10);
            this.comboEnronReport.Margin = new System.Windows.Forms.Padding(2);
            this.comboEnronReport.Name = "comboEnronReport";
            this.comboEnronReport.Size = new System.Drawing.Size(131, 21);
            this.comboEnronReport.Sorted = true;
            this.comboEnronReport.TabIndex = 43;
            this.comboEnronReport.SelectedIndexChanged += new System.EventHandler(this.comboEnronReport_SelectedIndexChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(17, 13);
            this.label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(81, 13);
            this.label23.TabIndex = 42;
            this.label23.Text = "Report Register";
            // 
            // tabModbusSettings
            // 
            this.tabModbusSettings.Controls.Add(this.chkModbusEnable);
            this.tabModbusSettings.Controls.Add(this.grpModbusSetting);
            this.tabModbusSettings.Location = new System.Drawing.Point(4, 22);
            this.tabModbusSettings.Margin = new System.Windows.Forms.Padding(2);
            this.tabModbusSettings.Name = "tabModbusSettings";
            this.tabModbusSettings.Size = new System.Drawing.Size(761, 360);
            this.tabModbusSettings.TabIndex = 13;
            this.tabModbusSettings.Text = "Modbus Settings";
            this.tabModbusSettings.UseVisualStyleBackColor = true;
            // 
            // chkModbusEnable
            // 
            this.chkModbusEnable.AutoSize = true;
            this.chkModbusEnable.Location = new System.Drawing.Point(17, 12);
            this.chkModbusEnable.Margin = new System.Windows.Forms.Padding(2);
            this.chkModbusEnable.Name = "chkModbusEnable";
            this.chkModbusEnable.Size = new System.Drawing.Size(100, 17);
            this.chkModbusEnable.TabIndex = 37;
            this.chkModbusEnable.Text = "Enable Modbus";
            this.chkModbusEnable.UseVisualStyleBackColor = true;
            this.chkModbusEnable.CheckedChanged += new System.EventHandler(this.chkModbusEnable_CheckedChanged);
            // 
            // grpModbusSetting
            // 
            this.grpModbusSetting.Controls.Add(this.comboModbusAddr);
            this.grpModbusSetting.Controls.Add(this.label9);
            this.grpModbusSetting.Controls.Add(this.txtModbusNode);
            this.grpModbusSetting.Controls.Add(this.label19);
            this.grpModbusSetting.Location = new System.Drawing.Point(14, 33);
            this.grpModbusSetting.Margin = new System.Windows.Forms.Padding(2);
            this.grpModbusSetting.Name = "grpModbusSetting";
            this.grpModbusSetting.Padding = new System.Windows.Forms.Padding(2);
            this.grpModbusSetting.Size = new System.Drawing.Size(573, 124);
            this.grpModbusSetting.TabIndex = 36;
            this.grpModbusSetting.TabStop = false;
            this.grpModbusSetting.Text = "Modbus General Settings";
            // 
            // comboModbusAddr
            // 
            this.comboModbusAddr.FormattingEnabled = true;
            this.comboModbusAddr.Location = new System.Drawing.Point(301, 45);
            this.comboModbusAddr.Margin = new System.Windows.Forms.Padding(2);
            this.comboModbusAddr.Name = "comboModbusAddr";
            this.comboModbusAddr.Size = new System.Drawing.Size(128, 21);
            this.comboModbusAddr.TabIndex = 40;
            this.comboModbusAddr.SelectedIndexChanged += new System.EventHandler(this.comboModbusAddr_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(225, 48);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(72, 13);
            this.label9.TabIndex = 39;
            this.label9.Text = "Base Address";
            // 
            // txtModbusNode
            // 
            this.txtModbusNode.Location = new System.Drawing.Point(92, 45);
            this.txtModbusNode.Margin = new System.Windows.Forms.Padding(2);
            this.txtModbusNode.Name = "txtModbusNode";
            this.txtModbusNode.Size = new System.Drawing.Size(95, 20);
            this.txtModbusNode.TabIndex = 32;
            this.txtModbusNode.Text = "1";
            this.txtModbusNode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtModbusNode.TextChanged += new System.EventHandler(this.txtModbusNode_TextChanged);
            this.txtModbusNode.GotFocus += new System.EventHandler(this.txtBox_GotFocus);
            this.txtModbusNode.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(14, 48);
            this.label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(74, 13);
            this.label19.TabIndex = 25;
            this.label19.Text = "Node Address";
            // 
            // tabModbusMapping
            // 
            this.tabModbusMapping.Controls.Add(this.gridModbusMapping);
            this.tabModbusMapping.Location = new System.Drawing.Point(4, 22);
            this.tabModbusMapping.Margin = new System.Windows.Forms.Padding(2);
            this.tabModbusMapping.Name = "tabModbusMapping";
            this.tabModbusMapping.Size = new System.Drawing.Size(761, 360);
            this.tabModbusMapping.TabIndex = 14;
            this.tabModbusMapping.Text = "Modbus Mapping";
            this.tabModbusMapping.UseVisualStyleBackColor = true;
            // 
            // gridModbusMapping
            // 
            this.gridModbusMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridModbusMapping.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridModbusMapping.BorderStyle = System.Windows.Forms.BorderStyle.None;
            dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle33.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle33.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle33.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle33.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle33.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle33.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridModbusMapping.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle33;
            this.gridModbusMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridModbusMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colModbusAddress,
            this.colModbusRegisterRange,
            this.colModbusTagname,
            this.colModbusMapBrowse,
            this.colModbusMapSize,
            this.colModbusDataType,
            this.colModbusModifier});
            this.gridModbusMapping.Location = new System.Drawing.Point(15, 15);
            this.gridModbusMapping.Margin = new System.Windows.Forms.Padding(2);
            this.gridModbusMapping.Name = "gridModbusMapping";
            this.gridModbusMapping.RowHeadersWidth = 24;
            this.gridModbusMapping.RowTemplate.Height = 24;
            this.gridModbusMapping.Size = new System.Drawing.Size(730, 341);
            this.gridModbusMapping.TabIndex = 9;
            this.gridModbusMapping.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridModbusMapping_CellContentClick);
            this.gridModbusMapping.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridModbusMapping_CellEndEdit);
            this.gridModbusMapping.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridModbusMapping_CellValueChanged);
            this.gridModbusMapping.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridModbusMapping_RowLeave);
            this.gridModbusMapping.RowPrePaint += new System.Windows.Forms.DataGridViewRowPrePaintEventHandler(this.gridModbusMapping_RowPrePaint);
            this.gridModbusMapping.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GridModbusMapping_MouseDown);
            // 
            // colModbusAddress
            // 
            dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colModbusAddress.DefaultCellStyle = dataGridViewCellStyle34;
            this.colModbusAddress.HeaderText = "Modbus Address";
            this.colModbusAddress.MinimumWidth = 100;
            this.colModbusAddress.Name = "colModbusAddress";
            // 
            // colModbusRegisterRange
            // 
            this.colModbusRegisterRange.HeaderText = "Modbus Type";
            this.colModbusRegisterRange.MinimumWidth = 70;
            this.colModbusRegisterRange.Name = "colModbusRegisterRange";
            this.colModbusRegisterRange.Width = 70;
            // 
            // colModbusTagname
            // 
            this.colModbusTagname.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colModbusTagname.HeaderText = "Tagname";
            this.colModbusTagname.MinimumWidth = 200;
            this.colModbusTagname.Name = "colModbusTagname";
            // 
            // colModbusMapBrowse
            // 
            this.colModbusMapBrowse.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle35.NullValue = "...";
            this.colModbusMapBrowse.DefaultCellStyle = dataGridViewCellStyle35;
            this.colModbusMapBrowse.HeaderText = "Browse";
            this.colModbusMapBrowse.MinimumWidth = 50;
            this.colModbusMapBrowse.Name = "colModbusMapBrowse";
            this.colModbusMapBrowse.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colModbusMapBrowse.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colModbusMapBrowse.Text = "...";
            this.colModbusMapBrowse.Width = 50;
            // 
            // colModbusMapSize
            // 
            dataGridViewCellStyle36.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colModbusMapSize.DefaultCellStyle = dataGridViewCellStyle36;
            this.colModbusMapSize.HeaderText = "Map Size (bytes)";
            this.colModbusMapSize.MinimumWidth = 100;
            this.colModbusMapSize.Name = "colModbusMapSize";
            // 
            // colModbusDataType
            // 
            this.colModbusDataType.HeaderText = "Data Type";
            this.colModbusDataType.MinimumWidth = 100;
            this.colModbusDataType.Name = "colModbusDataType";
            this.colModbusDataType.Width = 130;
            // 
            // colModbusModifier
            // 
            this.colModbusModifier.HeaderText = "Modifier";
            this.colModbusModifier.MinimumWidth = 100;
            this.colModbusModifier.Name = "colModbusModifier";
            this.colModbusModifier.Width = 130;
            // 
            // tabWMP
            // 
            this.tabWMP.Controls.Add(this.comboWMPMode);
            this.tabWMP.Controls.Add(this.label1);
            this.tabWMP.Controls.Add(this.groupWMP);
            this.tabWMP.Location = new System.Drawing.Point(4, 22);
            this.tabWMP.Margin = new System.Windows.Forms.Padding(2);
            this.tabWMP.Name = "tabWMP";
            this.tabWMP.Padding = new System.Windows.Forms.Padding(2);
            this.tabWMP.Size = new System.Drawing.Size(761, 360);
            this.tabWMP.TabIndex = 12;
            this.tabWMP.Text = "WMP ";
            this.tabWMP.UseVisualStyleBackColor = true;
            this.tabWMP.Click += new System.EventHandler(this.tabWMP_Click);
            // 
            // comboWMPMode
            // 
            this.comboWMPMode.FormattingEnabled = true;
            this.comboWMPMode.Location = new System.Drawing.Point(104, 11);
            this.comboWMPMode.Margin = new System.Windows.Forms.Padding(2);
            this.comboWMPMode.Name = "comboWMPMode";
            this.comboWMPMode.Size = new System.Drawing.Size(176, 21);
            this.comboWMPMode.TabIndex = 59;
            this.comboWMPMode.SelectedIndexChanged += new System.EventHandler(this.comboWMPOperatingMode_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 14);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 13);
            this.label1.TabIndex = 60;
            this.label1.Text = "WMP MODE";
            // 
            // groupWMP
            // 
            this.groupWMP.Controls.Add(this.label2);
            this.groupWMP.Controls.Add(this.chkWMPAutoSend);
            this.groupWMP.Controls.Add(this.comboOperatingMode);
            this.groupWMP.Controls.Add(this.txtWMPPrimaryGatewayID);
            this.groupWMP.Controls.Add(this.label40);
            this.groupWMP.Controls.Add(this.txtWMPTransmitInterval);
            this.groupWMP.Controls.Add(this.label35);
            this.groupWMP.Controls.Add(this.label34);
            this.groupWMP.Controls.Add(this.txtWMPChannelID);
            this.groupWMP.Controls.Add(this.label33);
            this.groupWMP.Controls.Add(this.txtWMPSlaveID);
            this.groupWMP.Controls.Add(this.label32);
            this.groupWMP.Location = new System.Drawing.Point(14, 33);
            this.groupWMP.Margin = new System.Windows.Forms.Padding(2);
            this.groupWMP.Name = "groupWMP";
            this.groupWMP.Padding = new System.Windows.Forms.Padding(2);
            this.groupWMP.Size = new System.Drawing.Size(678, 139);
            this.groupWMP.TabIndex = 59;
            this.groupWMP.TabStop = false;
            this.groupWMP.Text = "WMP";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(338, 63);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 62;
            this.label2.Text = "Auto Send";
            this.WmpTxmToolTip.SetToolTip(this.label2, "If set, the device will automatically report the ZalveLia data at the Transmit Inte" +
        "rval - provided that the application is not suspended.");
            // 
            // chkWMPAutoSend
            // 
            this.chkWMPAutoSend.AutoSize = true;
            this.chkWMPAutoSend.Location = new System.Drawing.Point(455, 63);
            this.chkWMPAutoSend.Margin = new System.Windows.Forms.Padding(2);
            this.chkWMPAutoSend.Name = "chkWMPAutoSend";
            this.chkWMPAutoSend.Size = new System.Drawing.Size(15, 14);
            this.chkWMPAutoSend.TabIndex = 61;
            this.WmpTxmToolTip.SetToolTip(this.chkWMPAutoSend, "If set, the device will automatically report the ZalveLia data at the Transmit Inte" +
        "rval - provided that the application is not suspended.");
            this.chkWMPAutoSend.UseVisualStyleBackColor = true;
            this.chkWMPAutoSend.CheckedChanged += new System.EventHandler(this.chkWMPAutoSend_CheckedChanged);
            // 
            // comboOperatingMode
            // 
            this.comboOperatingMode.FormattingEnabled = true;
            this.comboOperatingMode.Items.AddRange(new object[] {
            "Battery",
            "Electrical Power"});
            this.comboOperatingMode.Location = new System.Drawing.Point(455, 94);
            this.comboOperatingMode.Margin = new System.Windows.Forms.Padding(2);
            this.comboOperatingMode.Name = "comboOperatingMode";
            this.comboOperatingMode.Size = new System.Drawing.Size(113, 21);
            this.comboOperatingMode.TabIndex = 60;
            this.WmpTxmToolTip.SetToolTip(this.comboOperatingMode, "Reserved for future use since the iXMS only supports the \"Battery\" mode when oper" +
        "ating as a WMP Transmitter.");
            this.comboOperatingMode.SelectedIndexChanged += new System.EventHandler(this.comboOperatingMode_SelectedIndexChanged);
            // 
            // txtWMPPrimaryGatewayID
            // 
            this.txtWMPPrimaryGatewayID.Location = new System.Drawing.Point(455, 28);
            this.txtWMPPrimaryGatewayID.Margin = new System.Windows.Forms.Padding(2);
            this.txtWMPPrimaryGatewayID.Name = "txtWMPPrimaryGatewayID";
            this.txtWMPPrimaryGatewayID.Size = new System.Drawing.Size(113, 20);
            this.txtWMPPrimaryGatewayID.TabIndex = 50;
            this.txtWMPPrimaryGatewayID.Text = "1";
            this.txtWMPPrimaryGatewayID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.WmpTxmToolTip.SetToolTip(this.txtWMPPrimaryGatewayID, "This defines the destination Gateway WMP ID of a remote gateway device when in WM" +
        "P \"Transmitter\" mode");
            this.txtWMPPrimaryGatewayID.TextChanged += new System.EventHandler(this.txtWMPPrimaryGatewayID_TextChanged);
            this.txtWMPPrimaryGatewayID.GotFocus += new System.EventHandler(this.txtBox_GotFocus);
            this.txtWMPPrimaryGatewayID.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(338, 31);
            this.label40.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(63, 13);
            this.label40.TabIndex = 49;
            this.label40.Text = "Gateway ID";
            this.WmpTxmToolTip.SetToolTip(this.label40, "This defines the destination Gateway WMP ID of a remote gateway device when in WM" +
        "P \"Transmitter\" mode");
            // 
            // txtWMPTransmitInterval
            // 
            this.txtWMPTransmitInterval.Location = new System.Drawing.Point(141, 60);
            this.txtWMPTransmitInterval.Margin = new System.Windows.Forms.Padding(2);
            this.txtWMPTransmitInterval.Name = "txtWMPTransmitInterval";
            this.txtWMPTransmitInterval.Size = new System.Drawing.Size(115, 20);
            this.txtWMPTransmitInterval.TabIndex = 44;
            this.txtWMPTransmitInterval.Text = "1";
            this.txtWMPTransmitInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.WmpTxmToolTip.SetToolTip(this.txtWMPTransmitInterval, "This is the minimum hold-off time (in seconds) which the module will respect befo" +
        "re reporting new data.");
            this.txtWMPTransmitInterval.TextChanged += new System.EventHandler(this.txtWMPTransmitInterval_TextChanged);
            this.txtWMPTransmitInterval.GotFocus += new System.EventHandler(this.txtBox_GotFocus);
            this.txtWMPTransmitInterval.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(8, 64);
            this.label35.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(104, 13);
            this.label35.TabIndex = 43;
            this.label35.Text = "Min Hold-off Time (s)";
            this.WmpTxmToolTip.SetToolTip(this.label35, "This is the minimum hold-off time (in seconds) which the module will respect befo" +
        "re reporting new data.");
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(338, 97);
            this.label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(83, 13);
            this.label34.TabIndex = 41;
            this.label34.Text = "Operating Mode";
            this.WmpTxmToolTip.SetToolTip(this.label34, "Reserved for future use since the iXMS only supports the \"Battery\" mode when oper" +
        "ating as a WMP Transmitter.");
            // 
            // txtWMPChannelID
            // 
            this.txtWMPChannelID.Location = new System.Drawing.Point(141, 94);
            this.txtWMPChannelID.Margin = new System.Windows.Forms.Padding(2);
            this.txtWMPChannelID.Name = "txtWMPChannelID";
            this.txtWMPChannelID.Size = new System.Drawing.Size(115, 20);
            this.txtWMPChannelID.TabIndex = 40;
            this.txtWMPChannelID.Text = "1";
            this.txtWMPChannelID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.WmpTxmToolTip.SetToolTip(this.txtWMPChannelID, "Unsupported - This is the Frequency channel to use (applicable exclusively to cer" +
        "tain Radios).");
            this.txtWMPChannelID.TextChanged += new System.EventHandler(this.txtWMPChannelID_TextChanged);
            this.txtWMPChannelID.GotFocus += new System.EventHandler(this.txtBox_GotFocus);
            this.txtWMPChannelID.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(52, 97);
            this.label33.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(60, 13);
            this.label33.TabIndex = 39;
            this.label33.Text = "Channel ID";
            this.WmpTxmToolTip.SetToolTip(this.label33, "Unsupported - This is the Frequency channel to use (applicable exclusively to cer" +
        "tain Radios).");
            // 
            // txtWMPSlaveID
            // 
            this.txtWMPSlaveID.Location = new System.Drawing.Point(141, 28);
            this.txtWMPSlaveID.Margin = new System.Windows.Forms.Padding(2);
            this.txtWMPSlaveID.Name = "txtWMPSlaveID";
            this.txtWMPSlaveID.Size = new System.Drawing.Size(115, 20);
            this.txtWMPSlaveID.TabIndex = 38;
            this.txtWMPSlaveID.Text = "1";
            this.txtWMPSlaveID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.WmpTxmToolTip.SetToolTip(this.txtWMPSlaveID, "This defines the local WMP Modbus Slave ID of the iXMS when in WMP \"Transmitter\" " +
        "mode");
            this.txtWMPSlaveID.TextChanged += new System.EventHandler(this.txtWMPSlaveID_TextChanged);
            this.txtWMPSlaveID.GotFocus += new System.EventHandler(this.txtBox_GotFocus);
            this.txtWMPSlaveID.LostFocus += new System.EventHandler(this.txtBox_LostFocus);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(65, 31);
            this.label32.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(47, 13);
            this.label32.TabIndex = 37;
            this.label32.Text = "Local ID";
            this.WmpTxmToolTip.SetToolTip(this.label32, "This defines the local WMP Modbus Slave ID of the iXMS when in WMP \"Transmitter\" " +
        "mode");
            // 
            // contextMenuNull
            // 
            this.contextMenuNull.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuNull.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clickToSaveToolStripMenuItem});
            this.contextMenuNull.Name = "contextMenuNull";
            this.contextMenuNull.Size = new System.Drawing.Size(142, 26);
            // 
            // clickToSaveToolStripMenuItem
            // 
            this.clickToSaveToolStripMenuItem.Name = "clickToSaveToolStripMenuItem";
            this.clickToSaveToolStripMenuItem.Size = new System.Drawing.Size(141, 22);
            this.clickToSaveToolStripMenuItem.Text = "Click to Save";
            // 
            // contextMenuTagRow
            // 
            this.contextMenuTagRow.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuTagRow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolTagRow});
            this.contextMenuTagRow.Name = "contextMenuTagRow";
            this.contextMenuTagRow.Size = new System.Drawing.Size(108, 26);
            // 
            // deleteToolTagRow
            // 
            this.deleteToolTagRow.Name = "deleteToolTagRow";
            this.deleteToolTagRow.Size = new System.Drawing.Size(107, 22);
            this.deleteToolTagRow.Text = "Delete";
            this.deleteToolTagRow.Click += new System.EventHandler(this.deleteToolTagRow_Click);
            // 
            // cmdApply
            // 
            this.cmdApply.Location = new System.Drawing.Point(288, 411);
            this.cmdApply.Margin = new System.Windows.Forms.Padding(2);
            this.cmdApply.Name = "cmdApply";
            this.cmdApply.Size = new System.Drawing.Size(97, 26);
            this.cmdApply.TabIndex = 15;
            this.cmdApply.Text = "Apply";
            this.cmdApply.UseVisualStyleBackColor = true;
            this.cmdApply.Click += new System.EventHandler(this.cmdApply_Click);
            // 
            // WmpTxmToolTip
            // 
            this.WmpTxmToolTip.AutomaticDelay = 200;
            this.WmpTxmToolTip.AutoPopDelay = 10000;
            this.WmpTxmToolTip.InitialDelay = 200;
            this.WmpTxmToolTip.ReshowDelay = 40;
            this.WmpTxmToolTip.ToolTipTitle = "WMP Transmitter Mode";
            // 
            // modbusContextMenuStrip
            // 
            this.modbusContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.modbusContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modbusStripMenuItem1,
            this.modbusStripMenuItem2});
            this.modbusContextMenuStrip.Name = "contextMenuStrip1";
            this.modbusContextMenuStrip.Size = new System.Drawing.Size(289, 48);
            // 
            // modbusStripMenuItem1
            // 
            this.modbusStripMenuItem1.Name = "modbusStripMenuItem1";
            this.modbusStripMenuItem1.Size = new System.Drawing.Size(288, 22);
            this.modbusStripMenuItem1.Text = "Save mapping items into a Spreadsheet";
            this.modbusStripMenuItem1.Click += new System.EventHandler(this.ModbusSaveMenuItem_Click);
            // 
            // modbusStripMenuItem2
            // 
            this.modbusStripMenuItem2.Name = "modbusStripMenuItem2";
            this.modbusStripMenuItem2.Size = new System.Drawing.Size(288, 22);
            this.modbusStripMenuItem2.Text = "Load mapping Items from a Spreadsheet";
            this.modbusStripMenuItem2.Click += new System.EventHandler(this.ModbusLoadMenuItem_Click);
            // 
            // enronContextMenuStrip
            // 
            this.enronContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.enronContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enronStripMenuItem1,
            this.enronStripMenuItem2});
            this.enronContextMenuStrip.Name = "contextMenuStrip2";
            this.enronContextMenuStrip.Size = new System.Drawing.Size(289, 48);
            // 
            // enronStripMenuItem1
            // 
            this.enronStripMenuItem1.Name = "enronStripMenuItem1";
            this.enronStripMenuItem1.Size = new System.Drawing.Size(288, 22);
            this.enronStripMenuItem1.Text = "Save mapping items into a Spreadsheet";
            this.enronStripMenuItem1.Click += new System.EventHandler(this.EnronSaveMenuItem_Click);
            // 
            // enronStripMenuItem2
            // 
            this.enronStripMenuItem2.Name = "enronStripMenuItem2";
            this.enronStripMenuItem2.Size = new System.Drawing.Size(288, 22);
            this.enronStripMenuItem2.Text = "Load mapping items from a Spreadsheet";
            this.enronStripMenuItem2.Click += new System.EventHandler(this.EnronLoadMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // ctrl_About1
            // 
            this.ctrl_About1.Location = new System.Drawing.Point(530, 398);
            this.ctrl_About1.Margin = new System.Windows.Forms.Padding(4);
            this.ctrl_About1.Name = "ctrl_About1";
            this.ctrl_About1.Size = new System.Drawing.Size(201, 48);
            this.ctrl_About1.TabIndex = 16;
            // 
            // IXMSConfigurationUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.ctrl_About1);
            this.Controls.Add(this.cmdApply);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.tabControl);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "IXMSConfigurationUC";
            this.Size = new System.Drawing.Size(784, 455);
            this.tabControl.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.grpEthenet.ResumeLayout(false);
            this.grpEthenet.PerformLayout();
            this.tabAssembly.ResumeLayout(false);
            this.tabAssembly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridAssemblyMapping)).EndInit();
            this.tabDNP3Settings.ResumeLayout(false);
            this.tabDNP3Settings.PerformLayout();
            this.groupGeneral.ResumeLayout(false);
            this.groupGeneral.PerformLayout();
            this.tabDNP3Mapping.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridDNPMap)).EndInit();
            this.tabDNP3Security.ResumeLayout(false);
            this.tabDNP3Security.PerformLayout();
            this.groupDNPCriticalFunctions.ResumeLayout(false);
            this.groupDNPCriticalFunctions.PerformLayout();
            this.tabEnronSettings.ResumeLayout(false);
            this.tabEnronSettings.PerformLayout();
            this.groupEnronSettings.ResumeLayout(false);
            this.groupEnronSettings.PerformLayout();
            this.tabEnronMapping.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEnronMap)).EndInit();
            this.tabEnronReports.ResumeLayout(false);
            this.tabEnronReports.PerformLayout();
            this.groupEnronReportDetails.ResumeLayout(false);
            this.groupEnronReportDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEnronReportField)).EndInit();
            this.contextEnronReportMenuGrid.ResumeLayout(false);
            this.tabModbusSettings.ResumeLayout(false);
            this.tabModbusSettings.PerformLayout();
            this.grpModbusSetting.ResumeLayout(false);
            this.grpModbusSetting.PerformLayout();
            this.tabModbusMapping.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridModbusMapping)).EndInit();
            this.tabWMP.ResumeLayout(false);
            this.tabWMP.PerformLayout();
            this.groupWMP.ResumeLayout(false);
            this.groupWMP.PerformLayout();
            this.contextMenuNull.ResumeLayout(false);
            this.contextMenuTagRow.ResumeLayout(false);
            this.modbusContextMenuStrip.ResumeLayout(false);
            this.enronContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
