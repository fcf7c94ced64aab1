/*
 * Shows one IXMS configuration object in a Windows Forms control, with tabs for serial and
 * Ethernet port protocols, assembly mapping, the DNP3 outstation and its security, standard
 * Modbus, Enron Modbus and WMP. RefreshFormFromConfig copies the config into the controls one
 * section at a time, then clears the dirty flag and updates the caption. The port checkbox labels
 * embed node IDs read from the node text boxes. The DNP3 enable checkbox gates the security
 * controls and the DNP3 port checkboxes. DNP3 grid combos are filled from the device's DNP3
 * definitions. The Modbus mapping grid can be exported to a spreadsheet from a right-click menu.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.Generic;
using ixmeRex.ZalveLia;
using ixmeRex.Utility;
using telvoTor.Utility;
using ixmeRex.DNP3;
using System.Drawing;
using ixmeRex.DNP3Config;
using ixmeRex.WorkBench;

namespace ixmeRex.IXMS
{
    public partial class IXMSConfigurationUC : UserControl
    {
        /// <summary>
        /// The configuration being shown; every Refresh method reads through it, and
        /// RefreshFormFromConfig does nothing while it is null.
        /// </summary>
        private IXMSConfig config;
        /// <summary>
        /// Supplies the DNP3 definitions used for group and variation lookups, and the resource
        /// whose folder receives the spreadsheet export.
        /// </summary>
        private IXMSDevice iXMSDevice;
        private DNPItemCheck dnpItemCheck;
        private ixmeRex.DNP3.DNP3Definitions dNP3Definitions;
        /// <summary>
        /// Captured from the parent window's caption when ParentWindow is assigned.
        /// </summary>
        private string initialCaption;
        private EnvDTE.Window parentWindow;
        /// <summary>
        /// Set to false by RefreshFormFromConfig once the controls have been reloaded from config.
        /// </summary>
        private bool dirty;
        private string oldText;

        private bool pendingAssemblyEdits;
        private bool pendingEnronReportEdits;
        private bool suspendEnronReportGridRenumbering;
        private List<ZalveLiaTag> enronReportTagList;
        private ZalveLiaTagDataType tagType;
        private CheckBox chkEnronLog;

        private Button cmdOK;
        private Button cmdCancel;
        private TabControl tabControl;
        private TabPage tabGeneral;
        private GroupBox groupBox2;
        private CheckBox chkEnableUDPBrowse;
        private ComboBox comboParity4;
        private ComboBox comboBAUD4;
        private ComboBox comboParity3;
        private Label label14;
        private ComboBox comboBAUD3;
        private Label label15;
        private Label label16;
        private ComboBox comboParity2;
        private Label label7;
        private ComboBox comboBAUD2;
        private Label label8;
        private Label label13;
        private Label label3;
        private Label label17;
        private Label label18;
        private TabPage tabAssembly;
        private Button cmdCancelAssemblyEdits;
        private Label lblAssemblyLockWarning;
        private ComboBox comboAssembly;
        private Label label27;
        private DataGridView gridAssemblyMapping;
        private TabPage tabDNP3Settings;
        private CheckBox chkDNPOutstationEnable;
        private GroupBox groupGeneral;
        private TextBox txtDNPUserDeviceName;
        private Label label12;
        private TextBox txtDNPUserIDCode;
        private Label label11;
        private TextBox txtDNPUserLocationName;
        private Label label4;
        private TextBox txtDNPNodeAddress;
        private Label label10;
        private TabPage tabDNP3Mapping;
        private DataGridView gridDNPMap;
        private DataGridViewComboBoxColumn colDNPGroup;
        private DataGridViewComboBoxColumn colDNPVariation;
        private DataGridViewTextBoxColumn colDNPIndexStart;
        private DataGridViewTextBoxColumn colDNPCount;
        private DataGridViewTextBoxColumn colDNPTagname;
        private DataGridViewButtonColumn colDNPBrowse;
        private TabPage tabDNP3Security;
        private Label lblSecurityLabel5;
        private GroupBox groupDNPCriticalFunctions;
        private CheckBox chkDNPCriticalResponse;
        private CheckBox chkDNPCriticalRead;
        private ComboBox comboDNPAggressiveMode;
        private Label lblSecurityLabel4;
        private ComboBox comboDNPKeyWrapAlgorithm;
        private Label lblSecurityLabel3;
        private ComboBox comboDNPMACAlgorithm;
        private Label lblSecurityLabel2;
        private CheckBox chkDNPSecurityEnable;
        private TabPage tabEnronSettings;
        private CheckBox chkEnronEnable;
        private GroupBox groupEnronSettings;
        private TextBox txtEnronNode;
        private Label label25;
        private TabPage tabEnronMapping;
        private DataGridView gridEnronMap;
        private TabPage tabEnronReports;
        private Button cmdEnronNewReport;
        private GroupBox groupEnronReportDetails;
        private TextBox txtEnronReportFirstRecordTag;
        private Label label22;
        private Button cmdEnronReportDTTagBrowse;
        private TextBox txtEnronReportDTTag;
        private Label label29;
        private Button cmdEnronReportBaseTagBrowse;
        private TextBox txtEnronReportBaseTag;
        private Label label28;
        private DataGridView gridEnronReportField;
        private DataGridViewTextBoxColumn colIndex;
        private DataGridViewTextBoxColumn colFieldName;
        private DataGridViewButtonColumn colBrowse;
        private Button cmdEnronCancelReportEdits;
        private Label lblEnronReportLockWarning;
        private ComboBox comboEnronReport;
        private Label label23;
        private TabPage tabWMP;
        private GroupBox groupWMP;
        private ComboBox comboWMPMode;
        private TextBox txtWMPPrimaryGatewayID;
        private Label label40;
        private TextBox txtWMPTransmitInterval;
        private Label label35;
        private Label label34;
        private TextBox txtWMPChannelID;
        private Label label33;
        private TextBox txtWMPSlaveID;
        private Label label32;
        private ContextMenuStrip contextMenuNull;
        private ContextMenuStrip contextMenuTagRow;
        private ToolStripMenuItem deleteToolTagRow;
        private ContextMenuStrip contextEnronReportMenuGrid;
        private ToolStripMenuItem insertEnronToolStripMenuItem;
        private ToolStripMenuItem editEnronToolStripMenuItem;
        private ToolStripMenuItem deleteEnronToolStripMenuItem;
        private Button cmdApply;
        private ComboBox comboBaseAddress;
        private Label label5;
        private CheckBox chkSlaveDNP3;
        private CheckBox chkSlaveModbus;
        private CheckBox chkSlaveEnron;
        private Label label6;
        private GroupBox groupBox4;
        private CheckBox chkEthenetDNP3;
        private CheckBox chkEthenetModbus;
        private CheckBox chkEthenetEnron;
        private CheckBox chkRS232DNP3;
        private CheckBox chkRS232Modbus;
        private CheckBox chkRS232Enron;
        private GroupBox grpEthenet;
        private GroupBox groupBox7;
        private GroupBox groupBox6;
        private GroupBox groupBox5;
        private RadioButton radioEnableUDP;
        private RadioButton radioEnableTCP;
        private TabPage tabModbusSettings;
        private CheckBox chkModbusEnable;
        private GroupBox grpModbusSetting;
        private ComboBox comboModbusAddr;
        private Label label9;
        private TextBox txtModbusNode;
        private Label label19;
        private TabPage tabModbusMapping;
        private DataGridView gridModbusMapping;
        private Label label1;
        private ComboBox comboOperatingMode;
        private Label label2;
        private CheckBox chkWMPAutoSend;
        private ToolTip WmpTxmToolTip;
        private Ctrl_About ctrl_About1;
        private DataGridViewTextBoxColumn colAssemMapOffset;
        private DataGridViewTextBoxColumn colAssemMapTagname;
        private DataGridViewButtonColumn colAssemMapBrowse;
        private DataGridViewTextBoxColumn colAssemMapSize;
        private DataGridViewTextBoxColumn colEnronMapAddress;
        private DataGridViewTextBoxColumn colEnronMapTagname;
        private DataGridViewButtonColumn colEnronMapBrowse;
        private DataGridViewTextBoxColumn colEnronMapSize;
        private DataGridViewComboBoxColumn colEnronDataType;
        private TextBox txtEnronTCPPort;
        private Label lblEnronTCPPort;
        private Label lblModbusTCPPort;
        private TextBox txtModbusTCPPort;
        private DataGridViewTextBoxColumn colModbusAddress;
        private DataGridViewComboBoxColumn colModbusRegisterRange;
        private DataGridViewTextBoxColumn colModbusTagname;
        private DataGridViewButtonColumn colModbusMapBrowse;
        private DataGridViewTextBoxColumn colModbusMapSize;
        private DataGridViewComboBoxColumn colModbusDataType;
        private DataGridViewComboBoxColumn colModbusModifier;
        private ToolStripMenuItem clickToSaveToolStripMenuItem;
        private ContextMenuStrip modbusContextMenuStrip;
        private ToolStripMenuItem modbusStripMenuItem1;
        private ContextMenuStrip enronContextMenuStrip;
        private ToolStripMenuItem enronStripMenuItem1;
        private ToolStripMenuItem enronStripMenuItem2;
        private ToolStripMenuItem modbusStripMenuItem2;
        private OpenFileDialog openFileDialog1;
        private CheckBox chkModbusMaster;
        private CheckBox chkRS232Conduit;

        private System.ComponentModel.IContainer components = null;

        public IXMSConfig Config
        {
            get { return config; }
            set { config = value; }
        }

        public IXMSDevice IXMSDevice
        {
            get { return iXMSDevice; }
            set { iXMSDevice = value; }
        }

        public ixmeRex.DNP3.DNP3Definitions DNP3Definitions
        {
            get { return dNP3Definitions; }
            set { dNP3Definitions = value; }
        }

        /// <summary>
        /// The setter reads Caption from the new value straight away, so a null window raises
        /// NullReferenceException before initialCaption is stored.
        /// </summary>
        public EnvDTE.Window ParentWindow
        {
            get { return parentWindow; }
            set
            {
                parentWindow = value;
                initialCaption = parentWindow.Caption;
            }
        }
        /// <summary>
        /// Builds the designer controls, then removes the Enron Reports tab from the tab control.
        /// Its controls still exist as fields but are not shown. A DNPItemCheck is also created for
        /// the control to use.
        /// </summary>
        public IXMSConfigurationUC()
        {
            InitializeComponent();

            tabControl.Controls.Remove(tabEnronReports);

            dnpItemCheck = new DNPItemCheck();
        }

        /// <summary>
        /// Entry point for loading the form. Sections run in a fixed order: general ports, assembly
        /// map, DNP3, standard Modbus, Enron and WMP. The dirty flag is cleared only after every
        /// section has run, so edits fired by the refresh itself do not count as user changes.
        /// </summary>
        public void RefreshFormFromConfig()
        {
            if (config == null)
            {
                return;
            }

            // RefreshGeneral runs before the DNP3, Modbus and Enron sections, so the port labels
            // it builds use whatever the node text boxes hold at this moment.
            RefreshGeneral();
            RefreshAssemblyMapItems();
            RefreshDNP3();
            RefreshStandardModbus();
            RefreshEnron();
            RefreshWMP();
            dirty = false;
            RefreshCaption();
        }

        /// <summary>
        /// Returns without touching any port control when the general section is missing, so the
        /// controls keep their previous values.
        /// </summary>
        private void RefreshGeneral()
        {
            if (config.IXMSGeneralConfig == null)
            {
                return;
            }
            RefreashRS485Slave();
            RefreashRS485Master();
            RefreashRS232();
            RefreashEthernet();
        }
        /// <summary>
        /// Baud goes through ConvertBaudToText, and parity shows the enum member name from
        /// ToString. Each protocol label is rebuilt from the matching node text box, so a Modbus
        /// node box holding "5" gives "Standard Modbus (ID: 5)".
        /// </summary>
        private void RefreashRS485Slave()
        {
            comboBAUD3.Text = config.IXMSGeneralConfig.ConvertBaudToText(config.IXMSGeneralConfig.Rs485Slave.ComBaud);
            comboParity3.Text = config.IXMSGeneralConfig.Rs485Slave.ComParity.ToString();
            chkSlaveModbus.Checked = config.IXMSGeneralConfig.Rs485Slave.StandardModbus;
            chkSlaveEnron.Checked = config.IXMSGeneralConfig.Rs485Slave.EnronModbus;
            chkSlaveDNP3.Checked = config.IXMSGeneralConfig.Rs485Slave.Dnp3;
            chkSlaveModbus.Text = "Standard Modbus (ID: " + txtModbusNode.Text + ")";
            chkSlaveEnron.Text = "Enron Modbus (ID: " + txtEnronNode.Text + ")";
            chkSlaveDNP3.Text = "DNP3 (ID: " + txtDNPNodeAddress.Text + ")";
        }
        /// <summary>
        /// The RS-485 master port has only a Modbus master flag, so no protocol labels are rebuilt
        /// here.
        /// </summary>
        private void RefreashRS485Master()
        {
            comboBAUD2.Text = config.IXMSGeneralConfig.ConvertBaudToText(config.IXMSGeneralConfig.Rs485Master.ComBaud);
            comboParity2.Text = config.IXMSGeneralConfig.Rs485Master.ComParity.ToString();
            chkModbusMaster.Checked = config.IXMSGeneralConfig.Rs485Master.ModbusMaster;

        }

        /// <summary>
        /// Like the RS-485 slave refresh, but it also loads the Conduit flag, which carries no node
        /// ID in its label.
        /// </summary>
        private void RefreashRS232()
        {
            comboBAUD4.Text = config.IXMSGeneralConfig.ConvertBaudToText(config.IXMSGeneralConfig.Rs232.ComBaud);
            comboParity4.Text = config.IXMSGeneralConfig.Rs232.ComParity.ToString();
            chkRS232Modbus.Checked = config.IXMSGeneralConfig.Rs232.StandardModbus;
            chkRS232Enron.Checked = config.IXMSGeneralConfig.Rs232.EnronModbus;
            chkRS232DNP3.Checked = config.IXMSGeneralConfig.Rs232.Dnp3;
            chkRS232Conduit.Checked = config.IXMSGeneralConfig.Rs232.Conduit;
            chkRS232Modbus.Text = "Standard Modbus (ID: " + txtModbusNode.Text + ")";
            chkRS232Enron.Text = "Enron Modbus (ID: " + txtEnronNode.Text + ")";
            chkRS232DNP3.Text = "DNP3 (ID: " + txtDNPNodeAddress.Text + ")";

        }
        /// <summary>
        /// The two radio buttons are both set from the single Dnp3Type value. If that value is
        /// neither EthernetTCP nor EthernetUDP, neither button ends up checked. The TCP port
        /// numbers are shown as plain decimal text.
        /// </summary>
        private void RefreashEthernet()
        {
            chkEthenetModbus.Checked = config.IXMSGeneralConfig.EthenetPort.StandardModbus;
            chkEthenetEnron.Checked = config.IXMSGeneralConfig.EthenetPort.EnronModbus;
            chkEthenetDNP3.Checked = config.IXMSGeneralConfig.EthenetPort.Dnp3;
            radioEnableTCP.Checked = config.IXMSGeneralConfig.EthenetPort.Dnp3Type == IXMSDNP3Type.EthernetTCP;
            radioEnableUDP.Checked = config.IXMSGeneralConfig.EthenetPort.Dnp3Type == IXMSDNP3Type.EthernetUDP;
            chkEnableUDPBrowse.Checked = config.IXMSGeneralConfig.EthenetPort.EnableUDPBrowse;
            chkEthenetModbus.Text = "Standard Modbus (ID: " + txtModbusNode.Text + ")";
            chkEthenetEnron.Text = "Enron Modbus (ID: " + txtEnronNode.Text + ")";
            chkEthenetDNP3.Text = "DNP3 (ID: " + txtDNPNodeAddress.Text + ")";
            txtModbusTCPPort.Text = config.IXMSGeneralConfig.EthenetPort.ModbusTCPPort.ToString();
            txtEnronTCPPort.Text = config.IXMSGeneralConfig.EthenetPort.EnronTCPPort.ToString();
        }

        /// <summary>
        /// Rebuilds only the DNP3 labels on the Ethernet, RS-485 slave and RS-232 ports from the
        /// current node address text. For example, "7" gives "DNP3 (ID: 7)" on all three.
        /// </summary>
        private void RefreashDNP3Text()
        {
            chkEthenetDNP3.Text = "DNP3 (ID: " + txtDNPNodeAddress.Text + ")"; 
            chkSlaveDNP3.Text = "DNP3 (ID: " + txtDNPNodeAddress.Text + ")"; 
            chkRS232DNP3.Text = "DNP3 (ID: " + txtDNPNodeAddress.Text + ")";
            
        }
        /// <summary>
        /// Same as the DNP3 label refresh, but for the Enron node text on the three ports.
        /// </summary>
        private void RefreashEnronText()
        {
            chkEthenetEnron.Text = "Enron Modbus (ID: " + txtEnronNode.Text + ")"; 
            chkSlaveEnron.Text = "Enron Modbus (ID: " + txtEnronNode.Text + ")"; 
            chkRS232Enron.Text = "Enron Modbus (ID: " + txtEnronNode.Text + ")";
        }
        /// <summary>
        /// Same pattern for the standard Modbus node text on the three ports.
        /// </summary>
        private void RefreashModbusText()
        {
            chkEthenetModbus.Text = "Standard Modbus (ID: " + txtModbusNode.Text + ")"; 
            chkSlaveModbus.Text = "Standard Modbus (ID: " + txtModbusNode.Text + ")"; 
            chkRS232Modbus.Text = "Standard Modbus (ID: " + txtModbusNode.Text + ")";
        }
       
        /// <summary>
        /// Rebuilds the assembly grid with only the map items whose instance matches the one chosen
        /// in comboAssembly. Items for other instances stay in config but are not shown.
        /// </summary>
        private void RefreshAssemblyMapItems()
        {
            if (config.IXMSGeneralConfig == null || config.IXMSGeneralConfig.AssemblyMaps == null)
            {
                return;
            }
            // The selection is converted from the combo text before the grid is cleared, so the
            // filter reflects what the user picked.
            IXMSAssemblyInstanceType selectedInstance =
                config.IXMSGeneralConfig.ConvertTextToAssemblyInstance(comboAssembly.Text);

            gridAssemblyMapping.Rows.Clear();
            int count = 0;
            foreach (IXMSAssemblyMapItem item in config.IXMSGeneralConfig.AssemblyMaps)
            {
                if (item.AssemblyInstance != selectedInstance)
                {
                    continue;
                }
                if (count > config.IXMSGeneralConfig.AssemblyMaxMapItems)
                {
                    break;
                }
                DataGridViewRow rowNew = new DataGridViewRow();
                // The template clone replaces the freshly constructed row, so rows take the grid's
                // template formatting. Cells are filled in column order: offset, tag name, the
                // "..." browse button text and size.
                rowNew = (DataGridViewRow)gridAssemblyMapping.RowTemplate.Clone();
                rowNew.CreateCells(gridAssemblyMapping,
                    new object[] { item.AssemblyOffset, item.Tagname, "...", item.Size });
                gridAssemblyMapping.Rows.Add(rowNew);
                count++;
            }
            // The add-row limit is re-evaluated after loading, because the number of loaded rows
            // decides whether more may be added.
            RefreshAssemblyMapRowLimit();
            UpdateAssemblyLock(false);
        }
        /// <summary>
        /// When AllowUserToAddRows is on, Rows includes the empty new-row placeholder, so one is
        /// subtracted to count only real rows. For example, with a maximum of 4 and four data rows
        /// plus the placeholder, Rows.Count is 5, rows is 4, and 4 &lt; 4 is false, so adding is
        /// turned off.
        /// </summary>
        private void RefreshAssemblyMapRowLimit()
        {
            int rows = gridAssemblyMapping.AllowUserToAddRows
                           ? gridAssemblyMapping.Rows.Count - 1
                           : gridAssemblyMapping.Rows.Count;
            gridAssemblyMapping.AllowUserToAddRows = rows < config.IXMSGeneralConfig.AssemblyMaxMapItems;
        }

        /// <summary>
        /// Loads the outstation fields, then security, then the map grid. The outstation-enable
        /// refresh runs last so that its enabling and disabling apply to the controls just loaded.
        /// </summary>
        private void RefreshDNP3()
        {
            if (config.IXMSDNP3OutstationConfig == null)
            {
                return;
            }
            chkDNPOutstationEnable.Checked = config.IXMSDNP3OutstationConfig.OutstationEnabled;
            txtDNPNodeAddress.Text = config.IXMSDNP3OutstationConfig.NodeAddress.ToString();
            txtDNPUserLocationName.Text = config.IXMSDNP3OutstationConfig.UserLocationName;
            txtDNPUserIDCode.Text = config.IXMSDNP3OutstationConfig.UserIDCode;
            txtDNPUserDeviceName.Text = config.IXMSDNP3OutstationConfig.UserDeviceName;
           
            RefreshDNP3Security();
            RefreshDNP3OutstationGrid();          
            RefreshDNP3ChangeOutstationEnable();
        }

        private void RefreshDNP3Security()
        {
            if (config.IXMSDNP3OutstationConfig == null)
            {
                return;
            }
            chkDNPSecurityEnable.Checked = config.IXMSDNP3OutstationConfig.SecurityEnabled;
            comboDNPMACAlgorithm.Text = config.IXMSDNP3OutstationConfig.ConvertMACAlgorithmToText(
                    config.IXMSDNP3OutstationConfig.DNPMACAlgorithm);
            comboDNPKeyWrapAlgorithm.Text = config.IXMSDNP3OutstationConfig.ConvertKeyWrapAlgorithmToText(
                    config.IXMSDNP3OutstationConfig.DNPKeyWrapAlgorithm);
            // The aggressive-mode flag is shown as the literal combo text "Enabled" or "Disabled"
            // rather than as an index.
            comboDNPAggressiveMode.Text = config.IXMSDNP3OutstationConfig.AggressiveMode ? "Enabled" : "Disabled";
            chkDNPCriticalRead.Checked = config.IXMSDNP3OutstationConfig.DNP3CriticalFunctionList.Read;
            chkDNPCriticalResponse.Checked = config.IXMSDNP3OutstationConfig.DNP3CriticalFunctionList.Response;
            RefreshDNP3SecurityControls();
        }
        /// <summary>
        /// The security controls are enabled only when the security checkbox is checked and the
        /// stored OutstationEnabled value in config is true. The stored value is read, not the
        /// outstation checkbox.
        /// </summary>
        private void RefreshDNP3SecurityControls()
        {
            bool groupEnable = this.chkDNPSecurityEnable.Checked && config.IXMSDNP3OutstationConfig.OutstationEnabled;
            groupDNPCriticalFunctions.Enabled = groupEnable;
            comboDNPMACAlgorithm.Enabled = groupEnable;
            comboDNPKeyWrapAlgorithm.Enabled = groupEnable;
            comboDNPAggressiveMode.Enabled = groupEnable;
            lblSecurityLabel2.Enabled = groupEnable;
            lblSecurityLabel3.Enabled = groupEnable;
            lblSecurityLabel4.Enabled = groupEnable;
            lblSecurityLabel5.Enabled = groupEnable;
        }

        /// <summary>
        /// Rebuilds the DNP3 map grid from the outstation items. Numeric group and variation IDs
        /// are turned into their full names through the device's DNP3 definitions.
        /// </summary>
        private void RefreshDNP3OutstationGrid()
        {
            if (config.IXMSDNP3OutstationConfig == null)
            {
                return;
            }
            gridDNPMap.Rows.Clear();
            int count = 0;
            foreach (IXMSDNP3OutstationMapItem item in config.IXMSDNP3OutstationConfig.OutstationItems)
            {
                if (count > config.IXMSDNP3OutstationConfig.OutstationMaxItems)
                {
                    break;
                }
                DataGridViewRow rowNew = new DataGridViewRow();
                rowNew = (DataGridViewRow)gridDNPMap.RowTemplate.Clone();
                // Both names stay empty when the group ID, or the variation ID within it, is not
                // found in the definitions, so unknown IDs show as blank combo cells.
                string groupName = "";
                string varName = "";
                DNP3GroupItem groupItem =
                    iXMSDevice.DNP3Definitions.GetGroupItemFromID(item.DNPGroup);
                if (groupItem != null)
                {
                    groupName = groupItem.FullName;
                    DNP3VariationItem varItem =
                        groupItem.GetVariantItemFromID(item.DNPVariation);
                    if (varItem != null)
                    {
                        varName = varItem.FullName;
                    }
                }
                rowNew.CreateCells(gridDNPMap,
                    new object[]
                        {
                            groupName,
                            varName,
                            item.DNPIndexStart,
                            item.DNPIndexCount,
                            item.Tagname,
                            "..."
                        }
                    );
                gridDNPMap.Rows.Add(rowNew);
                // The count equals the index of the row just added, because the grid was cleared
                // and rows are appended in order, ahead of any new-row placeholder.
                RefreshDNP3VariantCombo(count);
                count++;
            }
            RefreshDNP3OutstationItemRowLimit();
        }

        /// <summary>
        /// Rebuilds the variation dropdown for one row so it lists only variations of the row's
        /// group that allow outstation use. A negative row, such as a header index from a grid
        /// event, is ignored.
        /// </summary>
        private void RefreshDNP3VariantCombo(int row)
        {
            if (row < 0)
            {
                return;
            }
            string groupCell = StringHelper.CellToString(gridDNPMap.Rows[row].Cells["colDNPGroup"], "0");
            string varCell = StringHelper.CellToString(gridDNPMap.Rows[row].Cells["colDNPVariation"], "0");
            string firstValue = "";
            bool validValue = false;
            DataGridViewComboBoxCell comboBoxCell = (DataGridViewComboBoxCell)gridDNPMap.Rows[row].Cells["colDNPVariation"];
            // Items are cleared before the group is looked up. If the group text matches no group,
            // the dropdown stays empty and the current value is left as it was.
            comboBoxCell.Items.Clear();
            DNP3GroupItem groupItem =
                iXMSDevice.DNP3Definitions.GetGroupItemFromString(groupCell);
            if (groupItem == null)
            {
                return;
            }
            foreach (DNP3VariationItem varItem in groupItem.Variations)
            {
                if (varItem.AllowOutstation)
                {
                    if (varCell == varItem.FullName)
                    {
                        validValue = true;
                    }
                    if (firstValue == "")
                    {
                        firstValue = varItem.FullName;
                    }
                    comboBoxCell.Items.Add(varItem.FullName);
                }
            }
            // A current value not in the new list is replaced by the first allowed variation. For
            // example, switching the group makes the old variation name invalid, so the row picks
            // the new group's first allowed variation. If none is allowed, the value becomes an
            // empty string.
            if (!validValue)
            {
                gridDNPMap.Rows[row].Cells["colDNPVariation"].Value = firstValue;
            }
        }

        /// <summary>
        /// Rebuilds the reformat dropdown of one row in the colReformat column. Normal is always
        /// offered first. The two override options are added only if the variation allows a status
        /// override, and Discard only if it allows a status discard.
        /// </summary>
        private void RefreshDNP3ReformatCombo(int row)
        {
            if (row < 0)
            {
                return;
            }
            string groupCell = StringHelper.CellToString(gridDNPMap.Rows[row].Cells["colDNPGroup"], "0");
            string varCell = StringHelper.CellToString(gridDNPMap.Rows[row].Cells["colDNPVariation"], "0");
            string moduleCell = StringHelper.CellToString(gridDNPMap.Rows[row].Cells["colReformat"], "0");
            bool validValue = false;
            DataGridViewComboBoxCell comboBoxCell = (DataGridViewComboBoxCell)gridDNPMap.Rows[row].Cells["colReformat"];
            comboBoxCell.Items.Clear();
            comboBoxCell.Items.Add(iXMSDevice.DNP3Definitions.ConvertReformatToText(ixmeRex.DNP3.ReformattingType.Normal));
            DNP3GroupItem groupItem = iXMSDevice.DNP3Definitions.GetGroupItemFromString(groupCell);
            // An unknown group leaves only Normal in the list, and the current value is not
            // checked in that case.
            if (groupItem == null)
            {
                return;
            }
            DNP3VariationItem varItem =
                groupItem.GetVariantItemFromString(varCell);
            if (varItem != null && varItem.AllowOutstationStatusOverride)
            {
                comboBoxCell.Items.Add(iXMSDevice.DNP3Definitions.ConvertReformatToText(ixmeRex.DNP3.ReformattingType.OverrideConstant));
                comboBoxCell.Items.Add(iXMSDevice.DNP3Definitions.ConvertReformatToText(ixmeRex.DNP3.ReformattingType.OverrideAddress));
            }
            if (varItem != null && varItem.AllowOutstationStatusDiscard)
            {
                comboBoxCell.Items.Add(iXMSDevice.DNP3Definitions.ConvertReformatToText(ixmeRex.DNP3.ReformattingType.Discard));
            }
            // The cell's current text is compared with every offered option. Any mismatch, for
            // example "Discard" on a variation that no longer allows it, resets the cell to
            // Normal.
            foreach (string comboCell in comboBoxCell.Items)
            {
                if (comboCell == moduleCell)
                {
                    validValue = true;
                }
            }
            if (!validValue)
            {
                gridDNPMap.Rows[row].Cells["colReformat"].Value =
                    iXMSDevice.DNP3Definitions.ConvertReformatToText(ixmeRex.DNP3.ReformattingType.Normal);
            }
        }

        /// <summary>
        /// The status-source cell is editable only when the row's reformat type is OverrideAddress
        /// or OverrideConstant. Otherwise it is made read-only and drawn in grey text, so its value
        /// stays but cannot be edited.
        /// </summary>
        private void RefreshDNP3StatusSourceEnabled(int row)
        {
            if (row < 0)
            {
                return;
            }
            string moduleCell = StringHelper.CellToString(gridDNPMap.Rows[row].Cells["colReformat"], "0");
            string aValue = StringHelper.CellToString(gridDNPMap.Rows[row].Cells["colStatusSource"], "0");
            ReformattingType reformatType = iXMSDevice.DNP3Definitions.ConvertTextToReformat(moduleCell);
            bool active = reformatType == ReformattingType.OverrideAddress ||
                          reformatType == ReformattingType.OverrideConstant;
            gridDNPMap.Rows[row].Cells["colStatusSource"].ReadOnly = !active;
            gridDNPMap.Rows[row].Cells["colStatusSource"].Style.ForeColor = active
                                                                                    ? SystemColors.ControlText
                                                                                    : SystemColors.GrayText;
        }
        /// <summary>
        /// Same placeholder-aware counting as the assembly grid, against OutstationMaxItems. The
        /// computed count is also written to the console.
        /// </summary>
        private void RefreshDNP3OutstationItemRowLimit()
        {
            int rows = gridDNPMap.AllowUserToAddRows
                           ? gridDNPMap.Rows.Count - 1
                           : gridDNPMap.Rows.Count;
            Console.WriteLine("gridOutstationItem Valid Row Count = " + rows);
            gridDNPMap.AllowUserToAddRows = rows < config.IXMSDNP3OutstationConfig.OutstationMaxItems;
        }

        /// <summary>
        /// Enables or disables the outstation settings, the map grid and the DNP3 checkbox on each
        /// port together, following the outstation checkbox.
        /// </summary>
        private void RefreshDNP3ChangeOutstationEnable()
        {
            bool enable = chkDNPOutstationEnable.Checked;
            groupGeneral.Enabled = enable;
            gridDNPMap.Enabled = enable;
            chkDNPSecurityEnable.Enabled = enable;
            chkEthenetDNP3.Enabled = enable;
            chkSlaveDNP3.Enabled = enable;
            chkRS232DNP3.Enabled = enable;
            // Disabling the outstation also unchecks DNP3 on the Ethernet, RS-232 and RS-485 slave
            // ports, so re-enabling it does not restore those choices.
            if (!enable)
            {
                chkEthenetDNP3.Checked = false;
                chkRS232DNP3.Checked = false;
                chkSlaveDNP3.Checked = false;
            }
            // The security controls are refreshed last, so they follow the new enable state
            // together with the security checkbox.
            RefreshDNP3SecurityControls();
        }
        /// <summary>
        /// Loads the enable flag, address-offset text and node address first.
        /// RefreshStandardEnables and the map reload then run with those values already in place.
        /// </summary>
        private void RefreshStandardModbus()
        {
            chkModbusEnable.Checked = config.IXMSStandardModbusConfig.Enabled;
            comboModbusAddr.Text = config.IXMSStandardModbusConfig.ConvertAddressOffsetTypeToText(
                        config.IXMSStandardModbusConfig.AddressOffsetType);
            txtModbusNode.Text = config.IXMSStandardModbusConfig.NodeAddress.ToString();
            RefreshStandardEnables();
            RefreashModbusMapItems();
        }

        /// <summary>
        /// Only a right click opens the Modbus context menu, which holds the save-to-spreadsheet
        /// item. It is shown at the mouse coordinates from the event, positioned relative to this
        /// control.
        /// </summary>
        void GridModbusMapping_MouseDown(object sender, MouseEventArgs e)
        {
            MouseButtons tButton = e.Button;
            if (tButton != MouseButtons.Right) return;

            modbusContextMenuStrip.Show(this, e.X, e.Y);


        }
        /* Creates a copy of the datagridview so the spreadsheet can be saved as seen on the screen
         * (without the Select button and anything else we want to leave out).
         */
        DataGridView CopyDataGridView(DataGridView origDataGridView)
        {
            // Columns are cloned in their original order, so a column index from the source grid
            // also finds the matching column in the copy.
            DataGridView newGrid = new DataGridView();

            foreach (DataGridViewColumn oldColumn in origDataGridView.Columns)
            {
                newGrid.Columns.Add((DataGridViewColumn)oldColumn.Clone());
            }

            // Holds the index returned by Rows.Add for each row and is overwritten on every pass.
            int index = -1;

            /* for each cell in the grid add it to the clone */
            foreach (DataGridViewRow oldRow in origDataGridView.Rows)
            {
                index = newGrid.Rows.Add();
                DataGridViewRow newRow = newGrid.Rows[index];
                // Null cell values are written as empty strings, so the export sees text rather
                // than nulls. If the source grid shows its new-row placeholder, that row is copied
                // too, as a row of empty strings.
                for (int i = 0; i < newGrid.Columns.Count; i++)
                {
                    if(oldRow.Cells[i].Value != null)
                        newRow.Cells[i].Value = oldRow.Cells[i].Value;
                    else
                        newRow.Cells[i].Value = "";

                }
            }
            return newGrid;
        }
       

        /// <summary>
        /// Exports the Modbus mapping grid as it appears on screen to ModbusMapping.xlsx inside the
        /// device resource's file-system folder.
        /// </summary>
        void ModbusSaveMenuItem_Click(object sender, EventArgs e)
        {
            string xlName = WorkbenchFunctions.GetResourceFileSystemPath(iXMSDevice.Resource);

            // colModbusMapBrowse.Index is taken from the original grid, and it still finds the
            // cloned browse column because the copy keeps column order. Only the copy loses that
            // column; the on-screen grid keeps it.
            DataGridView gridCopy = CopyDataGridView(gridModbusMapping);  // we just want to see the rows and columns we see in the gui...
            
            //we no longer need this column for the excel file
            gridCopy.Columns.RemoveAt(colModbusMapBrowse.Index);

            // The sheet name is set on the static helper just before saving. The file name is
            // fixed, so each export writes to the same path in the resource folder.
            SpreadSheetHelper.SheetName = "Modbus Items Mapping";
            SpreadSheetHelper.SaveMappingItemsInSpreadSheet(gridCopy, xlName + @"\ModbusMapping.xlsx");
        }
    }
}
