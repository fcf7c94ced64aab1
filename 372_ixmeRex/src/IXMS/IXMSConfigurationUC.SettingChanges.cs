/*
 * Event handlers for a configuration user control that react to edits, mark the form as changed
 * and keep related controls consistent. Nearly every handler calls DirtyForm, and several also
 * refresh dependent controls. Text boxes for node IDs, ports and WMP fields accept digits only. A
 * rejected edit is put back to oldText, the one shared field that txtBox_GotFocus fills with the
 * text of whichever box last gained focus. Some checkboxes and radio buttons clear each other. The
 * Modbus mapping grid caps its row count, fills a row from a browsed tag, warns when the register
 * range does not suit the data type, and rebuilds each row's modifier list when the data type
 * changes.
 */
using System;

using System.Drawing;
using System.Windows.Forms;



using System.Linq;
using ixmeRex.StandardModbus;
using ixmeRex.ZalveLia;
using ixmeRex.Utility;
using telvoTor.Utility;

namespace ixmeRex.IXMS
{
    public partial class IXMSConfigurationUC : UserControl
    {
        private void cmdCancelAssemblyEdits_Click(object sender, EventArgs e)
        {
            // Only passes false to UpdateAssemblyLock; unlike the other handlers it does not call
            // DirtyForm.
            UpdateAssemblyLock(false);
        }
        
        private void chkDNPSecurityEnable_CheckedChanged(object sender, EventArgs e)
        {
            // The security controls are refreshed first, so the controls that depend on the
            // checkbox match it before the form is marked changed.
            RefreshDNP3SecurityControls();
            DirtyForm();
        }

        private void txtMajorRevision_TextChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void chkEnableUDPBrowse_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        
        private void comboBAUD4_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void comboBAUD3_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void comboBAUD2_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        
        private void comboParity4_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void comboParity3_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void comboParity2_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void txtDNPNodeAddress_TextChanged(object sender, EventArgs e)
        {
            // All over an empty string is true, so clearing the box passes this check;
            // txtBox_LostFocus refills an empty box from oldText.
            if (!txtDNPNodeAddress.Text.All(char.IsDigit))
            {
                // Assigning Text raises this handler again with oldText before the message box
                // appears; if oldText is all digits, that nested call passes and runs DirtyForm
                // and RefreashDNP3Text.
                txtDNPNodeAddress.Text = oldText;
                MessageBox.Show("Input Error. DNP node ID must be digits");
                return;
            }
            
            DirtyForm();
            RefreashDNP3Text();
        }

        private void txtDNPUserLocationName_TextChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void txtDNPUserIDCode_TextChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void txtDNPUserDeviceName_TextChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void comboDNPProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void chkDNPCom4_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
            
        }

        private void chkDNPCom3_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void chkDNPCom1_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void chkDNPCom2_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void comboModbusMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // RefreshEnronMode runs before DirtyForm, so the Enron-dependent controls follow the
            // new Modbus mode at once.
            RefreshEnronMode();
            DirtyForm();
        }
        

        private void comboDNPMACAlgorithm_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void chkDNPCriticalRead_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void chkDNPCriticalResponse_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void comboDNPKeyWrapAlgorithm_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void comboDNPAggressiveMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void txtEnronReportBaseTag_TextChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void txtEnronReportDTTag_TextChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void txtEnronReportFirstRecordTag_TextChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void chkEthenetDNP3_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
            // The Ethernet group is visible only while DNP3 over Ethernet is checked.
            if (chkEthenetDNP3.Checked)
                grpEthenet.Visible = true;
            else
                grpEthenet.Visible = false;

        }

        private void chkEthenetEnron_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
            
            // The Enron TCP port label and box are visible only while Enron over Ethernet is
            // checked.
            if (chkEthenetEnron.Checked)
            {
                lblEnronTCPPort.Visible = true;

                txtEnronTCPPort.Visible = true;
            }
            else
            {
                lblEnronTCPPort.Visible = false;

                txtEnronTCPPort.Visible = false;
            }
        }

        private void chkEthenetModbus_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
           
            // The Modbus TCP port label and box are visible only while Modbus over Ethernet is
            // checked.
            if (chkEthenetModbus.Checked)
            {
                lblModbusTCPPort.Visible = true;

                txtModbusTCPPort.Visible = true;
            }
            else
            {
                lblModbusTCPPort.Visible = false;

                txtModbusTCPPort.Visible = false;
            }
        }

        private void chkRS232DNP3_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
            // Checking DNP3, Enron or Modbus on RS232 clears Conduit. The Conduit handler then
            // runs, but because Conduit is now unchecked it only calls DirtyForm, so the handlers
            // do not loop.
            if (chkRS232DNP3.Checked)
                chkRS232Conduit.Checked = false;
            
        }

        private void chkRS232Enron_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
            if (chkRS232Enron.Checked)
                chkRS232Conduit.Checked = false;
        }

        private void chkRS232Modbus_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
            if (chkRS232Modbus.Checked)
                chkRS232Conduit.Checked = false;
        }

        private void chkSlaveDNP3_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void chkSlaveEnron_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void chkSlaveModbus_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void radioEnableTCP_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
            // TCP and UDP are made exclusive by hand. Clearing the other radio raises its handler,
            // which only marks the form because that radio is then unchecked.
            if (radioEnableTCP.Checked)
                radioEnableUDP.Checked = false;
        }

        private void radioEnableUDP_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
            if (radioEnableUDP.Checked)
                radioEnableTCP.Checked = false;
        }

        private void chkModbusEnable_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
            // The form is marked changed, then RefreshStandardEnables updates the controls that
            // depend on the Modbus enable.
            RefreshStandardEnables();
        }

        private void comboBaseAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void comboModbusAddr_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void txtEnronNode_TextChanged(object sender, EventArgs e)
        {
            DirtyForm();
            // Unlike the DNP node handler, DirtyForm runs before validation, so even a rejected
            // edit marks the form.
            if (!txtEnronNode.Text.All(char.IsDigit))
            {
                txtEnronNode.Text = oldText;
                MessageBox.Show("Input Error. Enron node number must be digits");
                return;
            }
            // The node numbers are compared as text. With Modbus "5", typing "5" here is reverted.
            // If both boxes are empty, "" equals "" and the edit is reverted too.
            if (txtEnronNode.Text == txtModbusNode.Text)
            {
                txtEnronNode.Text = oldText;
                MessageBox.Show("Input Error. Enron node and modbus node can't be the same.");
                return;
            }
            // An empty box passes the digit check but skips the refresh; leaving focus restores
            // oldText.
            if (txtEnronNode.Text != String.Empty)
                RefreashEnronText();

            return;
        }

        private void txtModbusNode_TextChanged(object sender, EventArgs e)
        {
            DirtyForm();
            // This mirrors txtEnronNode_TextChanged with the roles swapped, and it compares the
            // same two texts, including when both are empty.
            if (!txtModbusNode.Text.All(char.IsDigit))
            {
                txtModbusNode.Text = oldText;
                MessageBox.Show("Input Error. Modbus node number must be digits");
                return;
            }
            if (txtEnronNode.Text == txtModbusNode.Text)
            {
                txtModbusNode.Text = oldText;
                MessageBox.Show("Input Error. Enron node and modbus node can't be the same.");
                return;
            }
            if (txtModbusNode.Text != String.Empty)
                RefreashModbusText();

            return;
        }

        private void txtBox_GotFocus(object sender, EventArgs e)
        {
            // Every control wired to this handler must be a TextBox, or the cast throws
            // InvalidCastException. oldText is shared, so it holds the focused box's text and is
            // overwritten when another box gets focus.
            TextBox c = (TextBox)sender;
            oldText = c.Text;
        }

        private void txtBox_LostFocus(object sender, EventArgs e)
        {
            TextBox c = (TextBox)sender;
            // A box left empty gets back its text from when it gained focus. This covers the empty
            // text that the digit checks let through.
            if (c.Text == String.Empty)
                c.Text = oldText;

            return;
            
        }

        private void RefreshModbusMapRowLimit()
        {
            // While AllowUserToAddRows is true, the grid's trailing new row counts in Rows.Count,
            // so it is left out. With MapMaxItems 10 and ten data rows, Count is 11 and usedRows
            // is 10, so adding turns off. Count then becomes 10, usedRows stays 10, and adding
            // stays off until a row is deleted.
            int usedRows = gridModbusMapping.AllowUserToAddRows ? gridModbusMapping.Rows.Count - 1 : gridModbusMapping.Rows.Count;
            gridModbusMapping.AllowUserToAddRows = (usedRows < config.IXMSStandardModbusConfig.MapMaxItems);
        }

        private void gridModbusMapping_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Running on every row pre-paint re-evaluates the cap whenever rows are added or
            // removed and the grid redraws.
            RefreshModbusMapRowLimit();
        }

        private void gridModbusMapping_RowLeave(object sender, DataGridViewCellEventArgs e)
        {
            RefreshModbusMapRowLimit();
        }

        private void gridModbusMapping_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView sn = (DataGridView)sender;
            // Only clicks on a button column in a data row count; header clicks have RowIndex -1.
            if ((sn.Columns[e.ColumnIndex] is DataGridViewButtonColumn) && e.RowIndex >= 0)
            {
                string oldTagPath = "";
                // The browse starts from the current row's tag name, or from an empty path when
                // there is no current row.
                if (gridModbusMapping.CurrentRow != null)
                {
                    oldTagPath = StringHelper.CellToString(gridModbusMapping.CurrentRow.Cells["colModbusTagname"], "");
                }

                ZalveLiaTag iiTag = BrowseTag(oldTagPath);
                // A null result leaves the row unchanged.
                if (iiTag != null)
                {
                    // The register range defaults to HR only when none is chosen, so the
                    // consistency check below has a value to compare.
                    if (gridModbusMapping.Rows[e.RowIndex].Cells["colModbusRegisterRange"].Value == null)
                        gridModbusMapping.Rows[e.RowIndex].Cells["colModbusRegisterRange"].Value = IXMS_ModbusRegisterType.HR.ToString();

                    gridModbusMapping.Rows[e.RowIndex].Cells["colModbusTagname"].Value = iiTag.Path;
                    gridModbusMapping.Rows[e.RowIndex].Cells["colModbusMapSize"].Value = iiTag.Size;
                    // Setting the data type raises CellValueChanged, which rebuilds the modifier
                    // list. The next line then forces Direct, which every rebuilt list contains.
                    gridModbusMapping.Rows[e.RowIndex].Cells["colModbusDataType"].Value = iiTag.Type.ToString();
                    gridModbusMapping.Rows[e.RowIndex].Cells["colModbusModifier"].Value = IXMSModbusModifier.Direct.ToString();
                    // A mismatch only shows a warning; the new values stay in the row.
                    modbusItemConsistancyCheck(e.RowIndex, iiTag.Type);
                }

            }
        }

        private void dnpItemConsistancyCheck(int row, ZalveLiaTagDataType dataType)
        {
            // The check needs group, variation and tag name; with any of them unset nothing is
            // checked.
            if (gridDNPMap.Rows[row].Cells["colDNPGroup"].Value == null || gridDNPMap.Rows[row].Cells["colDNPVariation"].Value == null 
                || gridDNPMap.Rows[row].Cells["colDNPTagname"].Value == null)
                return;

            // Only the first four characters of the group text and the first three of the
            // variation text are passed on. Shorter values make Substring throw
            // ArgumentOutOfRangeException.
            string group = ((string)gridDNPMap.Rows[row].Cells["colDNPGroup"].Value).Substring(0, 4);
            string variation = ((string)gridDNPMap.Rows[row].Cells["colDNPVariation"].Value).Substring(0, 3);

            dnpItemCheck.dnpItemConsistencyCheck(group, variation, dataType);

        }


        private void modbusItemConsistancyCheck(int row, ZalveLiaTagDataType dataType)
        {
            // The value is null when no register range is chosen, and null matches none of the
            // allowed names.
            string modbusType = (string)gridModbusMapping.Rows[row].Cells["colModbusRegisterRange"].Value;
            bool notMatch = false;
            // BOOL needs CS or IS. The numeric and word types need IR or HR. TIME, DATE, STRING
            // and STRUCT need HR. Any other type shows the error, and notMatch stays false, so no
            // second warning follows.
            switch (dataType)
            {
                case ZalveLiaTagDataType.BOOL:
                    if (modbusType != IXMS_ModbusRegisterType.CS.ToString() && modbusType != IXMS_ModbusRegisterType.IS.ToString())
                        notMatch = true;
                    break;
                case ZalveLiaTagDataType.SINT:
                case ZalveLiaTagDataType.USINT:
                case ZalveLiaTagDataType.INT:
                case ZalveLiaTagDataType.UINT:
                case ZalveLiaTagDataType.DINT:
                case ZalveLiaTagDataType.UDINT:
                case ZalveLiaTagDataType.REAL:
                case ZalveLiaTagDataType.LINT:
                case ZalveLiaTagDataType.ULINT:
                case ZalveLiaTagDataType.LREAL:
                case ZalveLiaTagDataType.WORD:
                case ZalveLiaTagDataType.DWORD:
                case ZalveLiaTagDataType.LWORD:
                case ZalveLiaTagDataType.BYTE:
                    if (modbusType != IXMS_ModbusRegisterType.IR.ToString() && modbusType != IXMS_ModbusRegisterType.HR.ToString())
                        notMatch = true;
                    break;
                case ZalveLiaTagDataType.TIME:
                case ZalveLiaTagDataType.DATE:
                case ZalveLiaTagDataType.STRING:
                case ZalveLiaTagDataType.STRUCT:
                    if (modbusType != IXMS_ModbusRegisterType.HR.ToString())
                        notMatch = true;
                    break;
                default:
                    MessageBox.Show("Error! Data type not supported.");
                    break;
            }

            if (notMatch)
                MessageBox.Show("Warning! Modbus type and the data type mismatch.");

            return;
        }

        private void gridModbusMapping_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header row events have RowIndex -1 and are ignored.
            if (e.RowIndex < 0)
                return;
            // Only a data type change rebuilds the modifier list. Other cell changes do nothing
            // here, and marking the form happens in CellEndEdit.
            if (e.ColumnIndex == gridModbusMapping.Columns["colModbusDataType"].Index)
            {
                RefreshStandardModbusModifierCombo(e.RowIndex);
            }
        }

        private void gridModbusMapping_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DirtyForm();
        }

        private void RefreshStandardModbusModifierCombo(int row)
        {
            if (row < 0)
                return;

            // An empty cell reads as "0", which matches no modifier name, so the row ends with the
            // default for its type.
            string curDataType = StringHelper.CellToString(gridModbusMapping.Rows[row].Cells["colModbusDataType"], "0");
            string curMod = StringHelper.CellToString(gridModbusMapping.Rows[row].Cells["colModbusModifier"], "0");
            bool changeMod = false;
            string defValue = IXMSModbusModifier.Direct.ToString();

            // The modifier column must be a combo box column, or the cast fails.
            DataGridViewComboBoxCell cellCombo = (DataGridViewComboBoxCell)gridModbusMapping.Rows[row].Cells["colModbusModifier"];
            // The items are rebuilt on each call, so the list matches the current type; the value
            // set at the end must be one of these items.
            cellCombo.Items.Clear();
            cellCombo.Items.Add(IXMSModbusModifier.Direct.ToString());

            // A temporary tag item is used only to turn the data type text into TagDataType.
            var tag = new IXMSStandardModbusTagItem();
            tag.SetDataType(curDataType);
            // INT, UINT and WORD offer Direct and PairSwap. The second group offers Direct,
            // Reverse, PairSwap and ReversePairSwap. Both groups default to PairSwap. Any other
            // type offers only Direct and keeps Direct as default.
            switch (tag.TagDataType)
            {
                case ZalveLiaTagDataType.INT:
                case ZalveLiaTagDataType.UINT:
                case ZalveLiaTagDataType.WORD:
                    defValue = IXMSModbusModifier.PairSwap.ToString();
                    cellCombo.Items.Add(IXMSModbusModifier.PairSwap.ToString());
                    if (curMod == IXMSModbusModifier.PairSwap.ToString())
                    {
                        changeMod = true;
                    }
                    break;
                case ZalveLiaTagDataType.DINT:
                case ZalveLiaTagDataType.UDINT:
                case ZalveLiaTagDataType.REAL:
                case ZalveLiaTagDataType.LINT:
                case ZalveLiaTagDataType.ULINT:
                case ZalveLiaTagDataType.LREAL:
                case ZalveLiaTagDataType.DWORD:
                case ZalveLiaTagDataType.LWORD:
                    defValue = IXMSModbusModifier.PairSwap.ToString();
                    cellCombo.Items.Add(IXMSModbusModifier.Reverse.ToString());
                    if (curMod == IXMSModbusModifier.Reverse.ToString())
                    {
                        changeMod = true;
                    }
                    cellCombo.Items.Add(IXMSModbusModifier.PairSwap.ToString());
                    if (curMod == IXMSModbusModifier.PairSwap.ToString())
                    {
                        changeMod = true;
                    }
                    cellCombo.Items.Add(IXMSModbusModifier.ReversePairSwap.ToString());
                    if (curMod == IXMSModbusModifier.ReversePairSwap.ToString())
                    {
                        changeMod = true;
                    }
                    break;
            }

            // Direct is in every list, so a Direct value is always kept.
            if (curMod == IXMSModbusModifier.Direct.ToString())
            {
                changeMod = true;
            }

            // changeMod means the current modifier is still in the list, so it is kept; otherwise
            // the default applies. A row set to Reverse whose type changes to INT gets PairSwap,
            // and one changed to BOOL gets Direct.
            if (changeMod)
            {
                gridModbusMapping.Rows[row].Cells["colModbusModifier"].Value = curMod;
            }
            else
            {
                gridModbusMapping.Rows[row].Cells["colModbusModifier"].Value = defValue;
            }
            return;

        }

        private void comboWMPOperatingMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The WMP controls are refreshed for the new operating mode before the form is marked
            // changed.
            RefreshWMPEnables();
            DirtyForm();
        }

        private void chkWMPAutoSend_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        private void txtWMPChannelID_TextChanged(object sender, EventArgs e)
        {
            // DirtyForm runs only for valid text, apart from the nested call a revert raises when
            // oldText is valid.
            if (!txtWMPChannelID.Text.All(char.IsDigit))
            {
                txtWMPChannelID.Text = oldText;
                MessageBox.Show("Input Error. WMP channel ID must be digits");
                return;
            }
            else
                DirtyForm();

        }

        private void txtWMPTransmitInterval_TextChanged(object sender, EventArgs e)
        {
            if (!txtWMPTransmitInterval.Text.All(char.IsDigit))
            {
                txtWMPTransmitInterval.Text = oldText;
                MessageBox.Show("Input Error. WMP transmit interval must be digits");
                return;
            }
            DirtyForm();
        }

        private void txtWMPSlaveID_TextChanged(object sender, EventArgs e)
        {
            if (!txtWMPSlaveID.Text.All(char.IsDigit))
            {
                txtWMPSlaveID.Text = oldText;
                MessageBox.Show("Input Error. WMP Slave ID must be digits");
                return;
            }
            DirtyForm();
        }

        private void txtWMPPrimaryGatewayID_TextChanged(object sender, EventArgs e)
        {
            if (!txtWMPPrimaryGatewayID.Text.All(char.IsDigit))
            {
                txtWMPPrimaryGatewayID.Text = oldText;
                MessageBox.Show("Input Error. WMP primary gateway ID must be digits");
                return;
            }
            DirtyForm();
        }

        private void comboOperatingMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }


        private void txtModbusTCPPort_TextChanged(object sender, EventArgs e)
        {
            // DirtyForm runs before validation, as it does for the node boxes.
            DirtyForm();
            if (!txtModbusTCPPort.Text.All(char.IsDigit))
            {
                txtModbusTCPPort.Text = oldText;
                MessageBox.Show("Input Error. TCP Port number must be digits");
                return;
            }

            // Equal ports are rejected while Enron over Ethernet is checked. Otherwise the Enron
            // box gets oldText, which is the Modbus box's text from when it gained focus. With
            // Modbus "502" and Enron "503" unchecked, typing "503" here sets Enron to "502", so
            // the ports swap.
            if (txtEnronTCPPort.Text == txtModbusTCPPort.Text )
            {
                if (chkEthenetEnron.Checked)
                {
                    txtModbusTCPPort.Text = oldText;
                    MessageBox.Show("Input Error. Enron TCP Port and modbus TCP Port can't be the same.");
                    return;
                }
                else
                    txtEnronTCPPort.Text = oldText;
            }

            return;
        }

        private void txtEnronTCPPort_TextChanged(object sender, EventArgs e)
        {
            DirtyForm();
            if (!txtEnronTCPPort.Text.All(char.IsDigit))
            {
                txtEnronTCPPort.Text = oldText;
                MessageBox.Show("Input Error. TCP Port number must be digits");
                return;
            }

            // This is the same rule the other way round. While Modbus over Ethernet is checked the
            // Enron edit is reverted. Otherwise the Modbus box takes the Enron box's previous
            // text, and that assignment raises the Modbus handler, which finds the ports now
            // differ.
            if (txtEnronTCPPort.Text == txtModbusTCPPort.Text)
            {
                if (chkEthenetModbus.Checked)
                {
                    txtEnronTCPPort.Text = oldText;
                    MessageBox.Show("Input Error. Enron TCP Port and modbus TCP Port can't be the same.");
                    return;
                }
                else
                    txtModbusTCPPort.Text = oldText;

            }

            return;
        }
       
        private void chkModbusMaster_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        
        private void chkRS232Conduit_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
            // Conduit excludes the other three RS232 protocols. Each cleared box raises its
            // handler, which only marks the form and does not touch Conduit because it is now
            // unchecked.
            if (chkRS232Conduit.Checked)
            {
                chkRS232Enron.Checked = false;
                chkRS232DNP3.Checked = false;
                chkRS232Modbus.Checked = false;
            }
        }

        private void chkEnronLog_CheckedChanged(object sender, EventArgs e)
        {
            DirtyForm();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true; the base call runs in
            // every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
    }
}
