/*
 * Moves configuration data between the controls of the IXMS configuration user control and the
 * config object it edits. Refresh methods read sections of config (the standard Modbus map, Enron
 * settings, map and reports, and WMP) into grids, text boxes and check boxes, and enable or
 * disable controls to match the enable check boxes. AcceptEdits runs the other way: it writes
 * general port settings, the assembly map, DNP3, standard Modbus, Enron and WMP values from the
 * controls into config, marks the owning project dirty and clears the form's own dirty flag. Menu
 * handlers load map grids from Excel spreadsheets or save the Enron grid to one, and changes that
 * alter a grid call DirtyForm so the window caption gains an asterisk. The dirty flag, the
 * pending-edit lock flags and the parent window caption are the state these methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using EnvDTE;
using EnvDTE80;


namespace ixmeRex.IXMS
{
    public partial class IXMSConfigurationUC : UserControl
    {


        // Call when user requests standard Modbus load from file
        private void ModbusLoadMenuItem_Click(object sender, EventArgs e)
        {
            // Starts the file dialog in the device resource's folder on disk and limits it to
            // Excel workbooks; the second filter entry also admits the older .xls format.
            openFileDialog1.InitialDirectory = ixmeRex.WorkBench.WorkbenchFunctions.GetResourceFileSystemPath(iXMSDevice.Resource);
            openFileDialog1.Filter = "Microsoft Excel Files (*.xlsx)|*.xlsx|All Excel Files (*.xlsx & *.xls)|*.xlsx; *.xls";

            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Opening a reader and closing it at once is only a probe: if another program
                // holds the file, the IOException is raised here, before the spreadsheet loader
                // runs, and the handler reports it and returns without touching the grid.
                try
                {
                    // Check the file is accessible, ie not already open
                    System.IO.StreamReader sr = new System.IO.StreamReader(openFileDialog1.FileName);
                    sr.Close();
                }
                catch (System.IO.IOException ex)
                {
                    System.Windows.Forms.MessageBox.Show("Can't access the file. The file may be open: " + "\r\n" + ex.Message, "Error accessing file");
                    return;
                }
                // Read data from excel file to datagrid
                ixmeRex.Utility.SpreadSheetHelper.MapMaxItems = config.IXMSStandardModbusConfig.MapMaxItems;
                // MapMaxItems is static on the helper and is set just before the load so the
                // loader uses the Modbus map limit; the form is marked dirty only when the loader
                // returns true, so a failed load leaves the dirty state as it was.
                if (ixmeRex.Utility.SpreadSheetHelper.LoadMappingItemsFromSpreadSheet(gridModbusMapping, openFileDialog1.FileName, ixmeRex.Utility.DataViewType.ModbusDataView))
                    DirtyForm();
            }
        }

        // Call to reload data tag map items from current Modbus configuration file
        private void RefreashModbusMapItems()
        {
            // A null MapItems list leaves the grid untouched, including any rows already shown; an
            // empty list clears the grid and adds nothing.
            if (config.IXMSStandardModbusConfig.MapItems == null)
                return;
            // Reload data tags to mapping data grid
            gridModbusMapping.Rows.Clear();
            // j counts the rows added so far and doubles as the grid row index handed to
            // RefreshStandardModbusModifierCombo.
            int j = 0;

            foreach (ixmeRex.StandardModbus.IXMSStandardModbusTagItem mapitem in config.IXMSStandardModbusConfig.MapItems)
            {
                if (j > config.IXMSStandardModbusConfig.MapMaxItems)
                {
                    break;
                }

                // Each row is cloned from the grid's RowTemplate so it carries the template's
                // settings before its cells are created.
                DataGridViewRow newRow = new DataGridViewRow();
                // Load template
                newRow = (DataGridViewRow)gridModbusMapping.RowTemplate.Clone();
                // CreateCells fills values in column order, so this argument order (address,
                // register type, tag name, the "..." text for the browse column, byte length, data
                // type, modifier) must follow the grid's column order; adding or moving a column
                // means changing this call too.
                newRow.CreateCells(gridModbusMapping,
                        mapitem.ModbusAddress,
                        mapitem.RegisterType.ToString(),
                        mapitem.Tagname,
                        "...",
                        mapitem.ByteLength,
                        mapitem.TagDataType.ToString(),
                        mapitem.Modifier.ToString());
                
                gridModbusMapping.Rows.Add(newRow);
                // Called after the row is added, with the index that row just received, so the
                // modifier cell of that particular row can be adjusted.
                RefreshStandardModbusModifierCombo(j);
                j++;
            }
            // Runs once after all rows are in place, so the add-row setting reflects the final row
            // count.
            RefreshModbusMapRowLimit();
        }

        // Call when user right clicks on the enron map
        private void GridEnronMap_MouseDown(object sender, MouseEventArgs e)
        {
            MouseButtons b = e.Button;

            // Only a right button press opens the Enron map context menu; any other button returns
            // at once.
            if (b != MouseButtons.Right)
                return;

            // The menu is placed at the mouse coordinates carried by the event, shown relative to
            // this control.
            enronContextMenuStrip.Show(this, new Point(e.X, e.Y));
        }

        // Call when user requests save of the Enron map data grid to spreadsheet
        private void EnronSaveMenuItem_Click(object sender, EventArgs e)
        {
            // This is the resource folder path, not a file name; the fixed name EnronMapping.xlsx
            // is appended when saving.
            string filename = ixmeRex.WorkBench.WorkbenchFunctions.GetResourceFileSystemPath(iXMSDevice.Resource);

            DataGridView gridToSave;
            // The grid is copied first so the browse column can be dropped from the copy only; the
            // visible grid keeps its column.
            gridToSave = CopyDataGridView(gridEnronMap);
            gridToSave.Columns.RemoveAt(colEnronMapBrowse.Index);

            // SheetName is static on the helper and is set before the save call that reads it.
            ixmeRex.Utility.SpreadSheetHelper.SheetName = "Enron Items Mapping";
            ixmeRex.Utility.SpreadSheetHelper.SaveMappingItemsInSpreadSheet(gridToSave, filename + "\\EnronMapping.xlsx");
        }

        // Call when user requests Enron load from file
        private void EnronLoadMenuItem_Click(object sender, EventArgs e)
        {
            // Reuses openFileDialog1 starting in the resource folder; Filter is not set here, so
            // whatever filter the dialog already holds applies.
            openFileDialog1.InitialDirectory = ixmeRex.WorkBench.WorkbenchFunctions.GetResourceFileSystemPath(iXMSDevice.Resource);

            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Same open-and-close probe as the Modbus load: a locked file raises IOException
                // here and the load is abandoned with a message.
                try
                {
                    // Check the file is accessible, ie not already open
                    System.IO.StreamReader sr = new System.IO.StreamReader(openFileDialog1.FileName);
                    sr.Close();
                }
                catch (System.IO.IOException ex)
                {
                    System.Windows.Forms.MessageBox.Show("Can't access the file. The file may be open: " + "\r\n" + ex.Message, "Error during file opening process");
                    return;
                }

                // Read data from excel file to datagrid
                ixmeRex.Utility.SpreadSheetHelper.MapMaxItems = config.IXMSStandardModbusConfig.MapMaxItems;
                // Loads into the Enron grid using the Enron view type; DirtyForm runs only when
                // the loader returns true.
                if (ixmeRex.Utility.SpreadSheetHelper.LoadMappingItemsFromSpreadSheet(gridEnronMap, openFileDialog1.FileName, ixmeRex.Utility.DataViewType.EnronDataView))
                {
                    DirtyForm();
                }
            }
        }




       

        /////////////////////// These are methods for controls the are part of the main tab

        #region Methods for controls in the main tab

        private void RefreshEnron()
        {
            // With no Enron section in config nothing is refreshed and every Enron control keeps
            // its current value.
            if (config.IXMSEnronModbusConfig == null)
                return;

            chkEnronEnable.Checked = config.IXMSEnronModbusConfig.Enabled;
            chkEnronLog.Checked = config.IXMSEnronModbusConfig.AcknowledgeLogReq;
            // The stored offset type is turned into the text the combo shows;
            // AcceptEnronGeneralSettings converts that text back into the type.
            comboBaseAddress.Text = config.IXMSEnronModbusConfig.ConvertAddressOffsetTypeToText(config.IXMSEnronModbusConfig.AddressOffsetType);
            txtEnronNode.Text = config.IXMSEnronModbusConfig.NodeAddress.ToString();
            // Order matters: the enable check box is set just above before the enables are
            // refreshed, and RefreshEnronReportCombo selects the first report before
            // RefreshEnronReport reads the combo text.
            RefreshEnronEnables();
            RefreshEnronMode();
            RefreshEnronMapItems();
            RefreshEnronReportCombo();
            RefreshEnronReport();

        }
        private void RefreshEnronEnables()
        {
            bool enabled = chkEnronEnable.Checked;
            groupEnronSettings.Enabled = enabled;
            gridEnronMap.Enabled = enabled;
            groupEnronReportDetails.Enabled = enabled;
            comboEnronReport.Enabled = enabled;
            chkRS232Enron.Enabled = enabled;
            chkSlaveEnron.Enabled = enabled;
            chkEthenetEnron.Enabled = enabled;
            // Clearing the port check boxes when Enron is disabled means AcceptRS485Slave,
            // AcceptRS232 and AcceptEthernet will store EnronModbus as false on every port.
            if (!enabled)
            {
                chkRS232Enron.Checked = false;
                chkSlaveEnron.Checked = false;
                chkEthenetEnron.Checked = false;
            }

        }
        private void RefreshStandardEnables()
        {
            bool enabled = chkModbusEnable.Checked;
            grpModbusSetting.Enabled = enabled;
            gridModbusMapping.Enabled = enabled;
            chkRS232Modbus.Enabled = enabled;
            chkSlaveModbus.Enabled = enabled;
            chkEthenetModbus.Enabled = enabled;
            // Same rule for standard Modbus: when disabled, the three port check boxes are cleared
            // so the accept methods store StandardModbus as false for the RS485 slave, RS232 and
            // Ethernet ports.
            if (!enabled)
            {
                chkRS232Modbus.Checked = false;
                chkSlaveModbus.Checked = false;
                chkEthenetModbus.Checked = false;
            }
        }
        
        private void RefreshEnronMode()
        {
            // Sets the same two report controls that RefreshEnronEnables sets, from the same check
            // box.
            groupEnronReportDetails.Enabled = chkEnronEnable.Checked;
            comboEnronReport.Enabled = chkEnronEnable.Checked;
        }
        private void RefreshEnronMapItems()
        {
            // A null MapItems list leaves the Enron grid as it is; otherwise the grid is cleared
            // and rebuilt from the list.
            if (config.IXMSEnronModbusConfig.MapItems == null)
                return;

            // Reload data tags to mapping data grid
            gridEnronMap.Rows.Clear();

            int j = 0;
            foreach (ixmeRex.EnronModbusIXMS.IXMSEnronModbusTagItem mapitem in config.IXMSEnronModbusConfig.MapItems)
            {
                if (j > config.IXMSEnronModbusConfig.MapMaxItems)
                {
                    break;
                }

                DataGridViewRow newRow = new DataGridViewRow();
                // Load template
                newRow = (DataGridViewRow)gridEnronMap.RowTemplate.Clone();
                // Argument order must match the Enron grid's column order: address, tag name, the
                // "..." browse text, byte length, data type.
                newRow.CreateCells(gridEnronMap,
                        mapitem.EnronAddress,
                        mapitem.Tagname,
                        "...",
                        mapitem.ByteLength,
                        mapitem.TagDataType.ToString());

                gridEnronMap.Rows.Add(newRow);
                j++;
            }

            RefreshEnronMapRowLimit();
        }
        private void RefreshEnronMapRowLimit()
        {
            // When AllowUserToAddRows is on, the grid shows one extra blank new-row line that is
            // not an item, so it is left out of the count. For example, with a limit of 100 and
            // 101 rows shown including the new-row line, rowCount is 100 and adding is switched
            // off; with 99 items it stays on.
            int rowCount = gridEnronMap.AllowUserToAddRows ? gridEnronMap.Rows.Count - 1 : gridEnronMap.Rows.Count;
            gridEnronMap.AllowUserToAddRows = (rowCount < config.IXMSEnronModbusConfig.MapMaxItems);
        }

        private void RefreshEnronReportCombo()
        {
            // The combo is emptied before the null check, so with no report list it ends up empty.
            comboEnronReport.Items.Clear();
            if (config.IXMSEnronModbusConfig.Reports == null)
                return;

            foreach (ixmeRex.EnronModbusIXMS.IXMSEnronReport report in config.IXMSEnronModbusConfig.Reports)
            {
                // Each report is listed by its register reference as text; RefreshEnronReport and
                // AcceptEnronReport parse that text back into the register number.
                comboEnronReport.Items.Add(report.RegisterReference.ToString());
            }
            if (comboEnronReport.Items.Count > 0)
            {
                // Selecting the first entry gives RefreshEnronReport a register to show; with no
                // entries the combo stays unselected.
                comboEnronReport.SelectedIndex = 0;
            }
        }
        private void RefreshEnronReport()
        {
            if (config.IXMSEnronModbusConfig.Reports == null)
                return;

            // A result of 0, which is also the fallback handed to the helper, stops the refresh,
            // so register 0 is never shown as a report.
            UInt16 register = telvoTor.Utility.StringHelper.ToUInt16(comboEnronReport.Text, 0);
            if (register == 0)
                return;

            // A register with no matching report returns without touching the report controls.
            ixmeRex.EnronModbusIXMS.IXMSEnronReport report = config.IXMSEnronModbusConfig.GetReportFromRegister(register);
            if (report == null)
                return;

            txtEnronReportBaseTag.Text = report.BaseTag;
            // Only the suffix of the stored date/time tag name is shown; AcceptEnronReport
            // rebuilds the full name by putting the first-record tag text and a dot in front.
            txtEnronReportDTTag.Text = GetTagnameSuffix(report.DateTimeTag);

            BuildEnronReportTagList();

            // Field rows are numbered from 1 in list order, and each shows only the suffix of its
            // field tag name plus the "..." browse text.
            int fieldRow = 1;
            gridEnronReportField.Rows.Clear();
            foreach (ixmeRex.EnronModbusIXMS.IXMSEnronReportFieldItem fieldItem in report.Fields)
            {
                DataGridViewRow newRow = new DataGridViewRow();
                // Load template
                newRow = (DataGridViewRow)gridEnronReportField.RowTemplate.Clone();
                newRow.CreateCells(gridEnronReportField, fieldRow, GetTagnameSuffix(fieldItem.FieldTagName), "...");

                gridEnronReportField.Rows.Add(newRow);
                fieldRow++;
            }
            // Loading a report clears the pending-edit state, which re-enables report selection
            // when Enron is on.
            UpdateEnronReportLock(false);
        }

        private void RefreshWMP()
        {
            // A missing WMP section is created here so the controls below have values to read, and
            // so AcceptWMPGeneralSettings, which reads config.WMPConfig without a null check,
            // finds one after a refresh.
            if (config.WMPConfig == null)
            {
                config.WMPConfig = new ixmeRex.WMP.WMPConfig();
            }

            chkWMPAutoSend.Checked = config.WMPConfig.AutoSend;
            txtWMPSlaveID.Text = config.WMPConfig.WMPSlaveID.ToString();
            txtWMPChannelID.Text = config.WMPConfig.ChannelID.ToString();
            comboWMPMode.Text = ixmeRex.WMP.WMPConfig.ConvertWmpModeToText(config.WMPConfig.WMPGeneralMode);
            // OperatingMode is shown through its enum name, while WMPGeneralMode goes through a
            // conversion helper.
            comboOperatingMode.Text = config.WMPConfig.OperatingMode.ToString();
            txtWMPTransmitInterval.Text = config.WMPConfig.TransmitInterval.ToString();
            txtWMPPrimaryGatewayID.Text = config.WMPConfig.PrimaryGWId.ToString();
            RefreshWMPEnables();
        }
        private void RefreshWMPEnables()
        {
            // The WMP group is enabled only when the mode combo's second entry (index 1) is
            // selected; any other index, including -1 for no selection, disables it.
            groupWMP.Enabled = (comboWMPMode.SelectedIndex == 1 ? true : false);
        }


        #endregion



        /////////////////////// These are methods for updating the configuration file.
        /////////////////////// Only accept updated data after validation



        #region Methods for updating the configuration file

        public void AcceptEdits()
        {
            // Create a new configuration file when import previously failed. 
            if (config == null)
            {
                // A fresh IXMSConfig gives the accept methods below an object to write into when
                // there was none.
                config = new ixmeRex.IXMS.IXMSConfig(); 
            }

            // Each section copies control values into config in turn; once all are written the
            // owning project is marked dirty, then the form's own dirty flag is cleared and the
            // caption loses its asterisk.
            AcceptGeneralSettings();
            AcceptAssemblyMapItems();
            AcceptDNP3Edits();
            AcceptStandardModbusEdits();
            AcceptEnronEdits();
            AcceptWMPEdits();
            iXMSDevice.DirtyProject();
            dirty = false;
            RefreshCaption();
        }
        #region Accept general settings
        private void AcceptGeneralSettings()
        {
            // COM1 is always written as 19200 baud with no parity; no control on the form feeds
            // these two values.
            config.IXMSGeneralConfig.Com1.ComBaud = ixmeRex.IXMS.IXMSSerialBaud.Baud19200;
            config.IXMSGeneralConfig.Com1.ComParity = ixmeRex.IXMS.IXMSSerialParity.None;

            AcceptRS485Master();
            AcceptRS485Slave();
            AcceptRS232();
            AcceptEthernet();
        }

        private void AcceptRS485Master()
        {
            config.IXMSGeneralConfig.Rs485Master.ComBaud = config.IXMSGeneralConfig.ConvertTextToBaud(comboBAUD2.Text);
            // Enum.Parse takes the combo text as an IXMSSerialParity member name and throws
            // ArgumentException if the text matches none, for example an empty combo; the same
            // holds for the slave and RS232 parity combos.
            config.IXMSGeneralConfig.Rs485Master.ComParity = (ixmeRex.IXMS.IXMSSerialParity)Enum.Parse(typeof(ixmeRex.IXMS.IXMSSerialParity), comboParity2.Text);
            config.IXMSGeneralConfig.Rs485Master.ModbusMaster = chkModbusMaster.Checked;
        }
        private void AcceptRS485Slave()
        {
            config.IXMSGeneralConfig.Rs485Slave.ComBaud = config.IXMSGeneralConfig.ConvertTextToBaud(comboBAUD3.Text);
            config.IXMSGeneralConfig.Rs485Slave.ComParity = (ixmeRex.IXMS.IXMSSerialParity)Enum.Parse(typeof(ixmeRex.IXMS.IXMSSerialParity), comboParity3.Text);
            // Protocol flags for the slave port come straight from check boxes;
            // RefreshEnronEnables and RefreshStandardEnables clear the Enron and Modbus boxes when
            // those protocols are turned off.
            config.IXMSGeneralConfig.Rs485Slave.Dnp3 = chkSlaveDNP3.Checked;
            config.IXMSGeneralConfig.Rs485Slave.EnronModbus = chkSlaveEnron.Checked;
            config.IXMSGeneralConfig.Rs485Slave.StandardModbus = chkSlaveModbus.Checked;
        }
        private void AcceptRS232()
        {

            config.IXMSGeneralConfig.Rs232.ComBaud = config.IXMSGeneralConfig.ConvertTextToBaud(comboBAUD4.Text);
            config.IXMSGeneralConfig.Rs232.ComParity = (ixmeRex.IXMS.IXMSSerialParity)Enum.Parse(typeof(ixmeRex.IXMS.IXMSSerialParity), comboParity4.Text);
            config.IXMSGeneralConfig.Rs232.Dnp3 = chkRS232DNP3.Checked;
            config.IXMSGeneralConfig.Rs232.EnronModbus = chkRS232Enron.Checked;
            config.IXMSGeneralConfig.Rs232.StandardModbus = chkRS232Modbus.Checked;
            config.IXMSGeneralConfig.Rs232.Conduit = chkRS232Conduit.Checked;
        }

        private void AcceptEthernet()
        {
            config.IXMSGeneralConfig.EthenetPort.Dnp3 = chkEthenetDNP3.Checked;
            config.IXMSGeneralConfig.EthenetPort.EnronModbus = chkEthenetEnron.Checked;
            config.IXMSGeneralConfig.EthenetPort.StandardModbus = chkEthenetModbus.Checked;
            // The DNP3 transport on Ethernet is chosen from the radio buttons by AcceptDNP3Type.
            config.IXMSGeneralConfig.EthenetPort.Dnp3Type = AcceptDNP3Type();
            config.IXMSGeneralConfig.EthenetPort.EnableUDPBrowse = chkEnableUDPBrowse.Checked;
            // Port text is parsed with 504 and, for Modbus, 502 passed as fallback values; 502 is
            // the standard Modbus TCP port.
            config.IXMSGeneralConfig.EthenetPort.EnronTCPPort = telvoTor.Utility.StringHelper.ToUInt16(txtEnronTCPPort.Text, 504);
            config.IXMSGeneralConfig.EthenetPort.ModbusTCPPort = telvoTor.Utility.StringHelper.ToUInt16(txtModbusTCPPort.Text, 502);
        }

        private ixmeRex.IXMS.IXMSDNP3Type AcceptDNP3Type()
        {
            // TCP is tested first, so if both radios were checked TCP would win; with neither
            // checked the type is None.
            if (radioEnableTCP.Checked)
                return ixmeRex.IXMS.IXMSDNP3Type.EthernetTCP;
            else if (radioEnableUDP.Checked)
                return ixmeRex.IXMS.IXMSDNP3Type.EthernetUDP;
            else
                return ixmeRex.IXMS.IXMSDNP3Type.None;
        }

        #endregion


        #region Accept common assembly map settings

        private void AcceptAssemblyMapItems()
        {
            // A null list is replaced with an empty one so RemoveAll and Add below have a list to
            // work on.
            if (config.IXMSGeneralConfig.AssemblyMaps == null)
            {
                config.IXMSGeneralConfig.AssemblyMaps = new List<IXMSAssemblyMapItem>();
            }

            // First delete existing maps from the configuration file.
            IXMSAssemblyInstanceType curAssemblyInstance = config.IXMSGeneralConfig.ConvertTextToAssemblyInstance(comboAssembly.Text);
            // Only maps of the assembly instance now selected in the combo are removed and
            // rebuilt; maps stored for other instances are kept. Deleting first means accepting
            // twice does not duplicate entries.
            DeleteAssmeblyInstance(curAssemblyInstance);

            // Now rebuild them from the grids.

            string assemblyOffset;
            string tagname;
            string sizeBytes;
            
            IXMSAssemblyMapItem assemblyMap;

            foreach (DataGridViewRow row in gridAssemblyMapping.Rows)
            {
                // A row is stored only when both the offset and tag name cells have values, which
                // also skips the grid's blank new-row line; the size cell may be empty.
                if ((row.Cells["colAssemMapOffset"].Value != null) &&
                    (row.Cells["colAssemMapTagname"].Value != null))
                {
                    assemblyOffset = telvoTor.Utility.StringHelper.CellToString(row.Cells["colAssemMapOffset"], "0");

                    tagname = telvoTor.Utility.StringHelper.CellToString(row.Cells["colAssemMapTagname"], "0");

                    sizeBytes = telvoTor.Utility.StringHelper.CellToString(row.Cells["colAssemMapSize"], "0");
                    
                    assemblyMap = new ixmeRex.IXMS.IXMSAssemblyMapItem();
                    assemblyMap.AssemblyInstance = curAssemblyInstance;
                    // Offset and size text go through ToUInt16 with 0 passed as the fallback
                    // value.
                    assemblyMap.AssemblyOffset = telvoTor.Utility.StringHelper.ToUInt16(assemblyOffset, 0);
                    assemblyMap.Tagname = tagname;
                    assemblyMap.Size = telvoTor.Utility.StringHelper.ToUInt16(sizeBytes, 0);
                    config.IXMSGeneralConfig.AssemblyMaps.Add(assemblyMap);
                }
            }
            // Accepting ends any pending assembly edit, which re-enables the assembly combo and
            // hides the warning and cancel button.
            UpdateAssemblyLock(false);
        }

        private void DeleteAssmeblyInstance(ixmeRex.IXMS.IXMSAssemblyInstanceType assemblyInstance)
        {
            // Removes every map item whose instance equals the one given, across the whole list.
            config.IXMSGeneralConfig.AssemblyMaps.RemoveAll(delegate(IXMSAssemblyMapItem mapItem) { return (mapItem.AssemblyInstance == assemblyInstance); });
        }
        #endregion

        #region Accept DNP3 edits

        private void AcceptDNP3Edits()
        {
            // BuildDeviceAttributeConfiguration is called last, after the general, security and
            // item values have been written into the DNP3 section.
            AcceptDNP3GeneralSettings();
            AcceptDNP3Security();
            AcceptDNP3OutstationItems();
            config.IXMSDNP3OutstationConfig.BuildDeviceAttributeConfiguration();

        }
        private void AcceptDNP3GeneralSettings()
        {
            config.IXMSDNP3OutstationConfig.OutstationEnabled = chkDNPOutstationEnable.Checked;
            // Node address text becomes a UInt16 with 0 passed as fallback.
            config.IXMSDNP3OutstationConfig.NodeAddress = telvoTor.Utility.StringHelper.ToUInt16(txtDNPNodeAddress.Text, 0);
            // User inputted device attributes.
            config.IXMSDNP3OutstationConfig.UserLocationName = txtDNPUserLocationName.Text;
            config.IXMSDNP3OutstationConfig.UserIDCode = txtDNPUserIDCode.Text;
            config.IXMSDNP3OutstationConfig.UserDeviceName = txtDNPUserDeviceName.Text;
        }
        private void AcceptDNP3Security()
        {
            config.IXMSDNP3OutstationConfig.SecurityEnabled = chkDNPSecurityEnable.Checked;
            config.IXMSDNP3OutstationConfig.DNPMACAlgorithm = config.IXMSDNP3OutstationConfig.ConvertTextToMACAlgoritm(comboDNPMACAlgorithm.Text);
            config.IXMSDNP3OutstationConfig.DNPKeyWrapAlgorithm = config.IXMSDNP3OutstationConfig.ConvertTextToKeyWrapAlgorithm(comboDNPKeyWrapAlgorithm.Text);
            // Aggressive mode is on only when the combo text is exactly "Enabled"; the comparison
            // is case-sensitive, so any other text stores false.
            config.IXMSDNP3OutstationConfig.AggressiveMode = (comboDNPAggressiveMode.Text == "Enabled");

            config.IXMSDNP3OutstationConfig.DNP3CriticalFunctionList.Read = chkDNPCriticalRead.Checked;
            config.IXMSDNP3OutstationConfig.DNP3CriticalFunctionList.Response = chkDNPCriticalResponse.Checked;
        }

        private void AcceptDNP3OutstationItems()
        {
            // The whole item list is replaced, so rows removed from the grid disappear from
            // config.
            config.IXMSDNP3OutstationConfig.OutstationItems = new List<ixmeRex.DNP3Config.IXMSDNP3OutstationMapItem>();

            string dnpGroupText;
            string dnpVariationText;
            string dnpIndexStartText;
            string dnpCountText;
            string dnpTagname;
            byte dnpGroup;
            byte dnpVariation;
            
            ixmeRex.DNP3.DNP3GroupItem groupItem;
            ixmeRex.DNP3.DNP3VariationItem variationItem;
            ixmeRex.DNP3Config.IXMSDNP3OutstationMapItem outstationMapItem;

            foreach (DataGridViewRow row in gridDNPMap.Rows)
            {
                // All five cells must hold values; a row missing any of them, including the blank
                // new-row line, is skipped without notice.
                if ((row.Cells["colDNPGroup"].Value != null) &&
                   (row.Cells["colDNPVariation"].Value != null) &&
                   (row.Cells["colDNPIndexStart"].Value != null) &&
                   (row.Cells["colDNPCount"].Value != null) &&
                   (row.Cells["colDNPTagname"].Value != null))
                {
                    dnpGroupText = telvoTor.Utility.StringHelper.CellToString(row.Cells["colDNPGroup"], "0");
                    dnpVariationText = telvoTor.Utility.StringHelper.CellToString(row.Cells["colDNPVariation"], "0");
                    dnpIndexStartText = telvoTor.Utility.StringHelper.CellToString(row.Cells["colDNPIndexStart"], "0");
                    dnpCountText = telvoTor.Utility.StringHelper.CellToString(row.Cells["colDNPCount"], "1");

                    dnpTagname = telvoTor.Utility.StringHelper.CellToString(row.Cells["colDNPTagname"], "0");

                    // Defaults kept when the group or variation text is not recognised: group 0
                    // and variation 1.
                    dnpGroup = 0;
                    dnpVariation = 1;

                    // Group and variation are held as text in the grid and turned back into codes
                    // through the device's DNP3 definitions.
                    groupItem = iXMSDevice.DNP3Definitions.GetGroupItemFromString(dnpGroupText);
                    if (groupItem != null)
                    {
                        dnpGroup = groupItem.Group;
                    }

                    // The variation is looked up only within a recognised group; with an unknown
                    // group the variation also stays at its default of 1.
                    variationItem = (groupItem != null) ? groupItem.GetVariantItemFromString(dnpVariationText) : null;
                    if (variationItem != null)
                    {
                        dnpVariation = variationItem.VariationCode;
                    }

                    outstationMapItem = new ixmeRex.DNP3Config.IXMSDNP3OutstationMapItem();

                    outstationMapItem.DNPGroup = dnpGroup;
                    outstationMapItem.DNPVariation = dnpVariation;
                    outstationMapItem.DNPIndexStart = telvoTor.Utility.StringHelper.ToUInt16(dnpIndexStartText, 0);
                    // The "1" fallback applies when the count cell is read as text; the numeric
                    // parse itself passes 0 as its fallback.
                    outstationMapItem.DNPIndexCount = telvoTor.Utility.StringHelper.ToUInt16(dnpCountText, 0);
                    outstationMapItem.Tagname = dnpTagname;
                            
                    config.IXMSDNP3OutstationConfig.OutstationItems.Add(outstationMapItem);
                                
                }
            }
        }


        #endregion


        #region Accept standard Modbus edits

        private void AcceptStandardModbusEdits()
        {
            AcceptModbusGeneralSettings();
            AcceptModbusMapItems();
        }
        private void AcceptModbusGeneralSettings()
        { 
            config.IXMSStandardModbusConfig.Enabled = chkModbusEnable.Checked;
            // The Modbus node address is parsed as a byte with 0 as fallback, unlike the DNP3
            // address, which is a UInt16.
            config.IXMSStandardModbusConfig.NodeAddress = telvoTor.Utility.StringHelper.ToByte(txtModbusNode.Text, 0);
            config.IXMSStandardModbusConfig.AddressOffsetType = config.IXMSStandardModbusConfig.ConvertTextToAddressOffsetType(comboModbusAddr.Text);
        }
        private void AcceptModbusMapItems()
        {
            // As with DNP3, the map list is rebuilt from scratch from the grid on each accept.
            config.IXMSStandardModbusConfig.MapItems = new List<ixmeRex.StandardModbus.IXMSStandardModbusTagItem>();

            string modbusAddressText;
            string modbusMapSizeText;
            string modbusTagname;
            string dataTypeText;
            string modifierText;
            string registerRangeText;
            
            ixmeRex.StandardModbus.IXMSStandardModbusTagItem mapItem;

            foreach (DataGridViewRow row in gridModbusMapping.Rows)
            {
                // Only rows with an address and a tag name become map items; the other columns
                // fall back to "0", "INT", "Normal" or "HR" when their cells are empty.
                if ((row.Cells["colModbusAddress"].Value != null) &&
                   (row.Cells["colModbusTagname"].Value != null))
                {
                    modbusAddressText = telvoTor.Utility.StringHelper.CellToString(row.Cells["colModbusAddress"], "0");

                    modbusMapSizeText = telvoTor.Utility.StringHelper.CellToString(row.Cells["colModbusMapSize"], "0");

                    modbusTagname = telvoTor.Utility.StringHelper.CellToString(row.Cells["colModbusTagname"], "0");

                    dataTypeText = telvoTor.Utility.StringHelper.CellToString(row.Cells["colModbusDataType"], "INT");

                    modifierText = telvoTor.Utility.StringHelper.CellToString(row.Cells["colModbusModifier"], "Normal");

                    registerRangeText = telvoTor.Utility.StringHelper.CellToString(row.Cells["colModbusRegisterRange"], "HR");

                    mapItem = new ixmeRex.StandardModbus.IXMSStandardModbusTagItem();
                    mapItem.ModbusAddress = telvoTor.Utility.StringHelper.ToUInt16(modbusAddressText, 0);
                    mapItem.Tagname = modbusTagname;
                    mapItem.ByteLength = telvoTor.Utility.StringHelper.ToUInt16(modbusMapSizeText, 0);
                    // Data type, modifier and register range are held as text in the grid and
                    // converted by the item's setter methods.
                    mapItem.SetDataType(dataTypeText);
                    mapItem.SetModifier(modifierText);
                    mapItem.SetRegisterType(registerRangeText);
                    config.IXMSStandardModbusConfig.MapItems.Add(mapItem);
                }
                
            }
        }
        #endregion


        #region Accept Enron Modbus edits

        private void AcceptEnronEdits()
        {
            AcceptEnronGeneralSettings();
            AcceptEnronMapItems();
            AcceptEnronReport();
        }

        private void AcceptEnronGeneralSettings()
        {
            config.IXMSEnronModbusConfig.Enabled = chkEnronEnable.Checked;
            config.IXMSEnronModbusConfig.AcknowledgeLogReq = chkEnronLog.Checked;
            // The combo text is converted back into the offset type that RefreshEnron turned into
            // text.
            config.IXMSEnronModbusConfig.AddressOffsetType = config.IXMSEnronModbusConfig.ConvertTextToAddressOffsetType(comboBaseAddress.Text);
            // The Enron node address is parsed as a byte with 0 as fallback.
            config.IXMSEnronModbusConfig.NodeAddress = telvoTor.Utility.StringHelper.ToByte(txtEnronNode.Text, 0);
        }

        private void AcceptEnronMapItems()
        {
            // The Enron map list is replaced on each accept, so grid rows are the only source of
            // map items.
            config.IXMSEnronModbusConfig.MapItems = new List<ixmeRex.EnronModbusIXMS.IXMSEnronModbusTagItem>();

            string enronAddressText;
            string enronMapSizeText;
            string enronTagname;
            string dataTypeText;

            ixmeRex.EnronModbusIXMS.IXMSEnronModbusTagItem mapItem;

            foreach (DataGridViewRow row in gridEnronMap.Rows)
            {
                // Rows need an address and a tag name; a blank size falls back to "0" and a blank
                // data type to "INT".
                if ((row.Cells["colEnronMapAddress"].Value != null) &&
                   (row.Cells["colEnronMapTagname"].Value != null))
                {
                    enronAddressText = telvoTor.Utility.StringHelper.CellToString(row.Cells["colEnronMapAddress"], "0");

                    enronMapSizeText = telvoTor.Utility.StringHelper.CellToString(row.Cells["colEnronMapSize"], "0");

                    enronTagname = telvoTor.Utility.StringHelper.CellToString(row.Cells["colEnronMapTagname"], "0");

                    dataTypeText = telvoTor.Utility.StringHelper.CellToString(row.Cells["colEnronDataType"], "INT");

                    mapItem = new ixmeRex.EnronModbusIXMS.IXMSEnronModbusTagItem();
                    mapItem.EnronAddress = telvoTor.Utility.StringHelper.ToUInt16(enronAddressText, 0);
                    mapItem.Tagname = enronTagname;
                    mapItem.ByteLength = telvoTor.Utility.StringHelper.ToUInt16(enronMapSizeText, 0);
                    mapItem.SetDataType(dataTypeText);

                    config.IXMSEnronModbusConfig.MapItems.Add(mapItem);
                }

            }
        }
        
        private void AcceptEnronReport()
        {
            // A null report list is replaced with an empty one before any report is written.
            if (config.IXMSEnronModbusConfig.Reports == null)
            {
                config.IXMSEnronModbusConfig.Reports = new List<ixmeRex.EnronModbusIXMS.IXMSEnronReport>();
            }
            // Only the report selected in the combo is written; a register of 0, also the parse
            // fallback, means no report is selected and nothing is saved.
            UInt16 register = telvoTor.Utility.StringHelper.ToUInt16(comboEnronReport.Text, 0);
            if (register == 0)
                return;

            // Any existing reports with the same register are removed before the rebuilt one is
            // added, so the written register ends up with one report and other reports stay as
            // they were.
            config.IXMSEnronModbusConfig.Reports.RemoveAll(delegate(ixmeRex.EnronModbusIXMS.IXMSEnronReport report) { return (report.RegisterReference == register); });
            ixmeRex.EnronModbusIXMS.IXMSEnronReport aReport = new ixmeRex.EnronModbusIXMS.IXMSEnronReport();
            aReport.RegisterReference = register;
            aReport.BaseTag  = txtEnronReportBaseTag.Text;
            // The stored date/time tag is the first-record tag text, a dot, then the suffix text;
            // for example "Rec1" and "DT" give "Rec1.DT". RefreshEnronReport shows only the suffix
            // again.
            aReport.DateTimeTag = txtEnronReportFirstRecordTag.Text + "." + txtEnronReportDTTag.Text;
            // Field indexes count only rows with a field name, so blank rows leave no gap: names
            // A, blank, B get indexes 1 and 2.
            int fieldIndex = 1;
            foreach (DataGridViewRow row in gridEnronReportField.Rows)
            {
                if (row.Cells["colFieldName"].Value != null)
                {
                    string fieldName = telvoTor.Utility.StringHelper.CellToString(row.Cells["colFieldName"], "0");

                    ixmeRex.EnronModbusIXMS.IXMSEnronReportFieldItem fieldItem = new ixmeRex.EnronModbusIXMS.IXMSEnronReportFieldItem();
                    fieldItem.Index = fieldIndex;
                    fieldItem.FieldTagName = txtEnronReportFirstRecordTag.Text + "." + fieldName;
                    aReport.Fields.Add(fieldItem);
                    fieldIndex++;
                }
            }

            config.IXMSEnronModbusConfig.Reports.Add(aReport);
            // Clears the pending report-edit state once the report has been stored.
            UpdateEnronReportLock(false);
        }
        #endregion

        #region Accept WMP edits
        private void AcceptWMPEdits()
        {
            AcceptWMPGeneralSettings();
        }
        private void AcceptWMPGeneralSettings()
        {
            // Reads config.WMPConfig without a null check; RefreshWMP is the method here that
            // creates it when missing.
            config.WMPConfig.AutoSend = chkWMPAutoSend.Checked;
            config.WMPConfig.WMPSlaveID = telvoTor.Utility.StringHelper.ToUInt16(txtWMPSlaveID.Text, 0);
            config.WMPConfig.ChannelID = telvoTor.Utility.StringHelper.ToUInt16(txtWMPChannelID.Text, 0);
            config.WMPConfig.WMPGeneralMode = ixmeRex.WMP.WMPConfig.ConvertTextToWmpMode(comboWMPMode.Text);
            config.WMPConfig.OperatingMode = ixmeRex.WMP.WMPOperatingMode.Battery;
            config.WMPConfig.TransmitInterval = telvoTor.Utility.StringHelper.ToUInt16(txtWMPTransmitInterval.Text, 0);
            config.WMPConfig.PrimaryGWId = telvoTor.Utility.StringHelper.ToUInt16(txtWMPPrimaryGatewayID.Text, 0);
        }
        #endregion


        #endregion


       
        /////////////////////// Provide user feedback on the current status of the form

        // Shows the dirty state of the form with * in the title bar
        private void RefreshCaption()
        {
            // Without a parent window there is no caption to change.
            if (parentWindow == null)
                return;

            if (dirty)
            {
                // initialCaption is the clean title; a trailing "*" marks unsaved edits and is
                // removed by setting the plain caption back.
                parentWindow.Caption = initialCaption + "*";
            }
            else
            { 
                parentWindow.Caption = initialCaption;   
            }
        }

        // Marks the form as dirty and add * to the title bar
        private void DirtyForm()
        {
            // The caption is updated only on the change from clean to dirty, so repeated calls do
            // nothing further.
            if (!dirty)
            {
                dirty = true;
                RefreshCaption();
            }
        }


        // Put configuration UI for module assembly map in edit mode with user warnings
        public void UpdateAssemblyLock(bool pendingEdits)
        {
            // While edits are pending the assembly combo is disabled, so the selected instance
            // cannot change before AcceptAssemblyMapItems deletes and rebuilds the maps for it.
            pendingAssemblyEdits = pendingEdits;
            comboAssembly.Enabled = !pendingAssemblyEdits;
            lblAssemblyLockWarning.Visible = pendingAssemblyEdits;
            cmdCancelAssemblyEdits.Visible = pendingAssemblyEdits;
            // Only entering the pending state dirties the form; leaving it does not clear the
            // dirty flag.
            if (pendingEdits)
            {
                DirtyForm();
            }
        }

        // Put configuration UI for module Enron report map in edit mode with user warnings
        public void UpdateEnronReportLock(bool pendingEdits)
        {
            pendingEnronReportEdits = pendingEdits;
            // Each report control also depends on the Enron enable box: with Enron off the combo
            // is disabled, the new-report button hidden and no warning shown, whatever the pending
            // state.
            comboEnronReport.Enabled = !pendingEnronReportEdits && chkEnronEnable.Checked;
            lblEnronReportLockWarning.Visible = pendingEnronReportEdits && chkEnronEnable.Checked;
            cmdEnronCancelReportEdits.Visible = pendingEnronReportEdits && chkEnronEnable.Checked;
            // The new-report button and the cancel button are shown in opposite pending states, so
            // only one of them is visible while Enron is on.
            cmdEnronNewReport.Visible = !pendingEnronReportEdits && chkEnronEnable.Checked;
            if (pendingEdits)
            {
                DirtyForm();
            }
        }



        /////////////////////// Implementing common functions/utilities




        private ZalveLia.ZalveLiaTag BrowseTag(string originalTagname)
        {
            // The device tag list is rebuilt first so the browser shows the current tags.
            iXMSDevice.BuildTagList();
            ZalveLia.ZalveLiaTagFilter filter = new ZalveLia.ZalveLiaTagFilter();
            // BOOL tags are allowed by the filter before the browser is created with it.
            filter.AllowBOOL = true;
            ZalveLia.ZalveLiaTagBrowser browser = new ZalveLia.ZalveLiaTagBrowser(iXMSDevice.ZalveLiaTagSet, filter);
            // ShowDialog blocks until the browser closes; the tag chosen there is then returned.
            browser.ShowDialog();
            return browser.SelectedTag;
        }


        private void CloseFormAndWindow()
        {
            // With no parent window there is nothing to close.
            if (parentWindow == null)
                return;
            // vsSaveChangesNo closes the window without saving or prompting, so edits not yet
            // accepted are dropped.
            parentWindow.Close(vsSaveChanges.vsSaveChangesNo);
        }
    }
}
