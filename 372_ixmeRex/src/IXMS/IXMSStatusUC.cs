/*
 * Shows a device's live status in a user control. It covers DNP3 outstation and security counters,
 * Modbus, Enron, TCP, RTU and master counters, SD card state and files, and the power state of
 * each hardware block. ReadAll pulls every statistics block into iXMSDevice, and the Refresh
 * methods copy whatever that object holds into grids and labels, so each screen shows the most
 * recent read. Button handlers ask the device to clear counters, set the module clock or take a
 * DNP3 key. The key section creates random hex keys sized by the configured key-wrap algorithm and
 * checks their length and characters before a download.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ixmeRex.Utility;
using telvoTor.Utility;
using ixmeRex.Common;
using System.Security.Cryptography;
using System.Text;

namespace ixmeRex.IXMS
{
    public partial class IXMSStatusUC : UserControl
    {
        #region UI Services
        /// <summary>
        /// Fills four two-column grids (label, value) from the one DNP3 outstation stats object:
        /// two grids of protocol counters and two of security counters. Unlike the Modbus
        /// refreshers, the null check comes before any Rows.Clear, so with no stats the grids keep
        /// the rows from the last successful refresh rather than going blank.
        /// </summary>
        private void RefreshDNP3Statistics()
        {
            if (iXMSDevice.IXMSDNP3OutstationStats == null)
                return;

            // Each grid is rebuilt from scratch on every refresh, so the row order here is the
            // display order and rows never pile up across ticks.
            gridStatsDNP3A.Rows.Clear();
            gridStatsDNP3A.Rows.Add(new object[] { "App Msg Sent", iXMSDevice.IXMSDNP3OutstationStats.AppMsgSent});
            gridStatsDNP3A.Rows.Add(new object[] { "App Msg Received", iXMSDevice.IXMSDNP3OutstationStats.AppMsgReceived});
            gridStatsDNP3A.Rows.Add(new object[] { "Critical Msg Received", iXMSDevice.IXMSDNP3OutstationStats.CriticalMsgReceived});
            gridStatsDNP3A.Rows.Add(new object[] { "Critical Msg Sent", iXMSDevice.IXMSDNP3OutstationStats.CriticalMsgSent});
            gridStatsDNP3A.Rows.Add(new object[] { "Discarded Msg", iXMSDevice.IXMSDNP3OutstationStats.DiscardedMsg});
            gridStatsDNP3A.Rows.Add(new object[] { "Error Msg Sent", iXMSDevice.IXMSDNP3OutstationStats.ErrorMsgSent});
            gridStatsDNP3A.Rows.Add(new object[] { "Error Msg Received", iXMSDevice.IXMSDNP3OutstationStats.ErrorMsgReceived});
            gridStatsDNP3A.Rows.Add(new object[] { "Checksum Error", iXMSDevice.IXMSDNP3OutstationStats.ChecksumError});
            // Column 1 holds the values, so only the numbers are drawn in dark blue while the
            // labels in column 0 keep the default colour.
            gridStatsDNP3A.Columns[1].DefaultCellStyle.ForeColor = System.Drawing.Color.DarkBlue;

            gridStatsDNP3B.Rows.Clear();
            gridStatsDNP3B.Rows.Add(new object[] { "Timeout", iXMSDevice.IXMSDNP3OutstationStats.Timeout});
            gridStatsDNP3B.Rows.Add(new object[] { "Unexpected Response", iXMSDevice.IXMSDNP3OutstationStats.UnexpectedResponse});
            gridStatsDNP3B.Rows.Add(new object[] { "No Response", iXMSDevice.IXMSDNP3OutstationStats.NoResponse});
            gridStatsDNP3B.Rows.Add(new object[] { "DNP3 Request Out Of Range - Low", iXMSDevice.IXMSDNP3OutstationStats.DNP3RequestOutOfRangeLow});
            gridStatsDNP3B.Rows.Add(new object[] { "DNP3 Request Out Of Range - High", iXMSDevice.IXMSDNP3OutstationStats.DNP3RequestOutOfRangeHigh});
            gridStatsDNP3B.Rows.Add(new object[] { "Node Number Mismatch", iXMSDevice.IXMSDNP3OutstationStats.NodeNumberMismatch});
            gridStatsDNP3B.Rows.Add(new object[] { "Select Size Too Big", iXMSDevice.IXMSDNP3OutstationStats.SelectSizeTooBig});
            gridStatsDNP3B.Rows.Add(new object[] { "Select Operate Data Mismatch", iXMSDevice.IXMSDNP3OutstationStats.SelectOperateDataMismatch});
            gridStatsDNP3B.Rows.Add(new object[] { "Invalid Tag Address Count", iXMSDevice.IXMSDNP3OutstationStats.InvalidTagAddress});
            gridStatsDNP3B.Columns[1].DefaultCellStyle.ForeColor = System.Drawing.Color.DarkBlue;
            

            // The security grids read the same stats object as the protocol grids above, which is
            // why both clear buttons further down call the same ClearDNP3OutstationStats.
            gridSecurityStatsA.Rows.Clear();
            gridSecurityStatsA.Rows.Add(new object[] { "Success Authentication", iXMSDevice.IXMSDNP3OutstationStats.SuccessAuthentication});
            gridSecurityStatsA.Rows.Add(new object[] { "Session Key Changes", iXMSDevice.IXMSDNP3OutstationStats.SessionKeyChanges});
            gridSecurityStatsA.Rows.Add(new object[] { "Failed Session Key Changes", iXMSDevice.IXMSDNP3OutstationStats.FailedSessionKeyChanges});
            gridSecurityStatsA.Rows.Add(new object[] { "Update Key Changes", iXMSDevice.IXMSDNP3OutstationStats.UpdateKeychanges});
            gridSecurityStatsA.Rows.Add(new object[] { "Authentication Failure", iXMSDevice.IXMSDNP3OutstationStats.AuthenticationFailure});
            gridSecurityStatsA.Rows.Add(new object[] { "Authorization Failure", iXMSDevice.IXMSDNP3OutstationStats.AuthorizationFailure});
            gridSecurityStatsA.Columns[1].DefaultCellStyle.ForeColor = System.Drawing.Color.DarkBlue;

            gridSecurityStatsB.Rows.Clear();
            gridSecurityStatsB.Rows.Add(new object[] { "Aggressive Not Supp", iXMSDevice.IXMSDNP3OutstationStats.AggressiveNotSupp});
            gridSecurityStatsB.Rows.Add(new object[] { "Mac Algorithm Not Supported", iXMSDevice.IXMSDNP3OutstationStats.MacAlgorithmNotSupp});
            gridSecurityStatsB.Rows.Add(new object[] { "Keywrap Algorithm Not Supported", iXMSDevice.IXMSDNP3OutstationStats.KeywrapAlgorithmNotSupp});
            gridSecurityStatsB.Rows.Add(new object[] { "Update Key Not Permitted", iXMSDevice.IXMSDNP3OutstationStats.UpdateKeyNotPermitted});
            gridSecurityStatsB.Rows.Add(new object[] { "Unknown User", iXMSDevice.IXMSDNP3OutstationStats.UnknownUser});
            gridSecurityStatsB.Columns[1].DefaultCellStyle.ForeColor = System.Drawing.Color.DarkBlue;
            
        }

        /// <summary>
        /// Builds a three-column table with the Modbus TCP, Enron TCP and RTU counters side by
        /// side, one row per counter kind.
        /// </summary>
        private void RefreshTCPandRTUStats()
        {
            
            // The grid is cleared before the null check, so if either the TCP or the RTU stats are
            // missing the grid shows nothing rather than stale or half-filled rows.
            gridModbusStatusA.Rows.Clear();
            if ((iXMSDevice.IXMSTCPStats == null) || (iXMSDevice.IXMSRTUStats == null))
                return;

            gridModbusStatusA.Rows.Add(new object[] { "DB Mismatch Count", iXMSDevice.IXMSTCPStats.ModbusDBMismatchCount, iXMSDevice.IXMSTCPStats.EnronDBMismatchCount, iXMSDevice.IXMSRTUStats.DBMismatchCount});
            gridModbusStatusA.Rows.Add(new object[] { "Node Mismatch Count", iXMSDevice.IXMSTCPStats.ModbusNodeMismatchCount, iXMSDevice.IXMSTCPStats.EnronNodeMismatchCount, iXMSDevice.IXMSRTUStats.NodeMismatchCount});
            gridModbusStatusA.Columns[1].DefaultCellStyle.ForeColor = System.Drawing.Color.DarkBlue;
        }

        /// <summary>
        /// Puts Modbus slave and Enron slave counters side by side, one row per counter. Both stats
        /// objects must be present, otherwise the grid is left empty.
        /// </summary>
        private void RefreshModbusStats()
        {
            gridModbusStatusB.Rows.Clear();
            if ((iXMSDevice.IXMSModbusSlaveStats == null) || (iXMSDevice.IXMSEnronSlaveStats == null))
                return;

            gridModbusStatusB.Rows.Add(new object[] { "Rx Packet Count", iXMSDevice.IXMSModbusSlaveStats.RxPacketCount, iXMSDevice.IXMSEnronSlaveStats.RxPacketCount});
            gridModbusStatusB.Rows.Add(new object[] { "Tx Packet Count", iXMSDevice.IXMSModbusSlaveStats.TxPacketCount, iXMSDevice.IXMSEnronSlaveStats.TxPacketCount});
            gridModbusStatusB.Rows.Add(new object[] { "Unit Disabled Count", iXMSDevice.IXMSModbusSlaveStats.UnitDisabledCount, iXMSDevice.IXMSEnronSlaveStats.UnitDisabledCount});
            gridModbusStatusB.Rows.Add(new object[] { "Map Item Not Found", iXMSDevice.IXMSModbusSlaveStats.MapItemNotFound, iXMSDevice.IXMSEnronSlaveStats.MapItemNotFound});
            gridModbusStatusB.Rows.Add(new object[] { "Illegal Function", iXMSDevice.IXMSModbusSlaveStats.IllegalFunction, iXMSDevice.IXMSEnronSlaveStats.IllegalFunction});
            gridModbusStatusB.Rows.Add(new object[] { "Bit Request Limit Count", iXMSDevice.IXMSModbusSlaveStats.TooManyBitsRequested, iXMSDevice.IXMSEnronSlaveStats.TooManyBitsRequested});
            gridModbusStatusB.Rows.Add(new object[] { "Invalid Tag Address Count", iXMSDevice.IXMSModbusSlaveStats.InvalidTagAddress, iXMSDevice.IXMSEnronSlaveStats.InvalidTagAddress});
            // Only the Enron column has an event index, so the Modbus cell holds the text "N/A" in
            // place of a number.
            gridModbusStatusB.Rows.Add(new object[] { "Unload Event Index", "N/A", iXMSDevice.IXMSEnronSlaveStats.EnronEventIndex});
            gridModbusStatusB.Columns[1].DefaultCellStyle.ForeColor = System.Drawing.Color.DarkBlue;
        }

        /// <summary>
        /// Shows master packet counts with TCP in one column and RTU in the next. Like the other
        /// Modbus grids, it is emptied first and stays empty when no master stats have been read.
        /// </summary>
        private void RefreshMasterStats()
        {
            gridModbusMaster.Rows.Clear();
            if (iXMSDevice.IXMSMasterStats == null)
                return;

            gridModbusMaster.Rows.Add(new object[] { "Tx Packet Count", iXMSDevice.IXMSMasterStats.TxTCPPacketCount, iXMSDevice.IXMSMasterStats.TxRTUPacketCount});
            gridModbusMaster.Rows.Add(new object[] { "Rx Packet Count", iXMSDevice.IXMSMasterStats.RxTCPPacketCount, iXMSDevice.IXMSMasterStats.RxRTUPacketCount});
        }

        /// <summary>
        /// Sets the SD card labels and turns the file buttons on or off according to the card
        /// status. With no stats only the status, type and header labels change; the total-space
        /// label and the buttons keep their last state.
        /// </summary>
        private void RefreshSDCardStats()
        {
            if (iXMSDevice.SDCardStats == null)
            {
                lblSizePercDone.Text = "Total (MB)" ;
                lblSDStatus.Text = ConvertSDStatusToText(IXMSSDCardStatus.Unknown);
                lblSDType.Text = ConvertSDTypeToText(IXMSSDCardType.Unknown);
            }
            else
            {
                lblSDStatus.Text = ConvertSDStatusToText(iXMSDevice.SDCardStats.CardStatus);
                lblSDType.Text = ConvertSDTypeToText(iXMSDevice.SDCardStats.CardType);

                // While the card is being formatted or assessed, or after a format has failed, the
                // space label shows a progress percentage, and its header switches to "% Done" to
                // match. The buttons are left as they were.
                if (iXMSDevice.SDCardStats.CardStatus == IXMSSDCardStatus.FORMATTING ||
                    iXMSDevice.SDCardStats.CardStatus == IXMSSDCardStatus.ASSESSING ||
                    iXMSDevice.SDCardStats.CardStatus == IXMSSDCardStatus.FORMATFAILURE)
                {
                    lblSizePercDone.Text = "% Done";
                    lblSDTotalSpace.Text = iXMSDevice.SDCardStats.TotalPercentage;
                }
                else if (iXMSDevice.SDCardStats.CardStatus == IXMSSDCardStatus.MOUNTED ||
                    iXMSDevice.SDCardStats.CardStatus == IXMSSDCardStatus.DETECTED)
                {
                    lblSizePercDone.Text = "Total (MB)";
                    btnSDCardFormat.Enabled = true;
                    btnFileLstRefresh.Enabled = true;
                    btnDownloadFiles.Enabled = true;
                    btnDelFiles.Enabled = true;
                    lblSDTotalSpace.Text = iXMSDevice.SDCardStats.TotalSpace;
                }
                else
                {
                    lblSizePercDone.Text = "Total (MB)";
                    btnSDCardFormat.Enabled = false;
                    btnFileLstRefresh.Enabled = false;
                    btnDownloadFiles.Enabled = false;
                    btnDelFiles.Enabled = false;
                    // For any other status the buttons are disabled and the file list is told to
                    // refresh, so the next read of the list is taken fresh rather than from the
                    // last state.
                    iXMSDevice.SDFileList.ForceRefresh();
                    lblSDTotalSpace.Text = iXMSDevice.SDCardStats.TotalSpace;
                }
            }
        }

        /// <summary>
        /// Rebuilds the SD file grid only when the file list reports that the file system has
        /// changed, and keeps the user's selection across the rebuild by matching file names.
        /// </summary>
        private void RefreshSDFileList()
        {
            if (iXMSDevice.SDFileList == null)
            {
                gridSDCard.Rows.Clear();
            }
            else
            {
                if (!iXMSDevice.SDFileList.FileSystemChanged)
                    return;

                // Saves the names of the selected rows before the grid is cleared. Any exception,
                // such as a row whose name cell is empty, is swallowed and leaves the list empty,
                // so no rows are re-selected.
                List<string> selectedItems = new List<string>();
                try
                {
                    selectedItems = (from x in gridSDCard.SelectedRows.Cast<DataGridViewRow>()
                                     select x.Cells["DgvTbCol_Name"].Value.ToString()).ToList();
                }
                catch { }
                // The grid is cleared before Decode runs, so if decoding fails the grid stays
                // empty until a later change decodes successfully.
                gridSDCard.Rows.Clear();

                if (!iXMSDevice.SDFileList.Decode())
                    return;

                foreach (var file in iXMSDevice.SDFileList.Files)
                {
                    gridSDCard.Rows.Add(new object[] { file.Name, file.Size.ToString(), file.Date.ToString() });
                }

                // Reselect items
                string name;
                try
                {
                    // ClearSelection is needed because DataGridView may auto-select the first
                    // added row. Without it, a row the user never picked could stay highlighted.
                    gridSDCard.ClearSelection();
                    foreach (DataGridViewRow row in gridSDCard.Rows)
                    {
                        name = row.Cells["DgvTbCol_Name"].Value.ToString();
                        // A row is re-selected when its name exactly matches a saved name. For
                        // example, if two files were selected and one was deleted on the card,
                        // only the surviving one is highlighted again.
                        foreach (string item in selectedItems)
                        {
                            if (item == name)
                            {
                                row.Selected = true;
                                break;
                            }
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Writes the power state of eight hardware blocks into their labels. When no power stats
        /// have been read, every label shows the text for the Unknow state.
        /// </summary>
        private void RefreshDevicePowerStats()
        {
            if (iXMSDevice.DevicePowerStats == null)
            {
                lblADC.Text = ConvertDevicePowerToText(IXMSDevicePowerStatus.Unknow);
                lblDAC.Text = ConvertDevicePowerToText(IXMSDevicePowerStatus.Unknow);
                lblRTD.Text = ConvertDevicePowerToText(IXMSDevicePowerStatus.Unknow);
                lblUSB.Text = ConvertDevicePowerToText(IXMSDevicePowerStatus.Unknow);
                lblSerial.Text = ConvertDevicePowerToText(IXMSDevicePowerStatus.Unknow);
                lblWiznet.Text = ConvertDevicePowerToText(IXMSDevicePowerStatus.Unknow);
                lblZigbee.Text = ConvertDevicePowerToText(IXMSDevicePowerStatus.Unknow);
                lblPVSensor.Text = ConvertDevicePowerToText(IXMSDevicePowerStatus.Unknow);
            }
            else
            {
                // Each label takes its text from the DescriptionAttribute of the matching enum
                // member, through ConvertDevicePowerToText.
                lblADC.Text = ConvertDevicePowerToText(iXMSDevice.DevicePowerStats.Adc);
                lblDAC.Text = ConvertDevicePowerToText(IXMSDevice.DevicePowerStats.Dac);
                lblRTD.Text = ConvertDevicePowerToText(this.IXMSDevice.DevicePowerStats.Rtd);
                lblUSB.Text = ConvertDevicePowerToText(this.IXMSDevice.DevicePowerStats.Usb);
                lblSerial.Text = ConvertDevicePowerToText(this.IXMSDevice.DevicePowerStats.SerialPort);
                lblWiznet.Text = ConvertDevicePowerToText(this.IXMSDevice.DevicePowerStats.Wiznet);
                lblZigbee.Text = ConvertDevicePowerToText(this.IXMSDevice.DevicePowerStats.Zigbee);
                lblPVSensor.Text = ConvertDevicePowerToText(this.IXMSDevice.DevicePowerStats.PvSensor);
            }
        }

        /// <summary>
        /// Reads every statistics block from the device in a fixed order: clock, ENIP/CIP, DNP3,
        /// Enron, Modbus, TCP, RTU, master, RS485 master and slave, RS232, Ethernet, conduit, SD
        /// card stats and the SD file list. A failed read does not stop the later ones. The result
        /// is true only if all fifteen reads succeeded, so one failure gives false while the rest
        /// still hold fresh data.
        /// </summary>
        private bool ReadAll()
        {
            bool pass = true;
            if (!iXMSDevice.ReadModuleCurrentTime())
                pass = false;
            if (!iXMSDevice.ReadENIPCIPStats())
                pass = false;
            if (!iXMSDevice.ReadDNP3OutstationStats())
                pass = false;
            if (!iXMSDevice.ReadEnronSlaveStats())
                pass = false;
            if (!iXMSDevice.ReadModbusSlaveStats())
                pass = false;
            if (!iXMSDevice.ReadTCPStats())
                pass = false;
            if (!iXMSDevice.ReadRTUStats())
                pass = false;
            if (!iXMSDevice.ReadMasterStats())
                pass = false;
            if (!iXMSDevice.ReadRS485MasterStatistics())
                pass = false;
            if (!iXMSDevice.ReadRS485SlaveStatistics())
                pass = false;
            if (!iXMSDevice.ReadRS232Statistics())
                pass = false;
            if (!iXMSDevice.ReadEthernetStatistics())
                pass = false;
            if (!iXMSDevice.ReadConduitStats())
                pass = false;
            // The SD card stats are read before the file list, in that order, so
            // RefreshSDCardStats and RefreshSDFileList see state from the same pass.
            if (!iXMSDevice.ReadSDCardStats())
                pass = false;
            if (!iXMSDevice.ReadSDFileList())
                pass = false;

            return pass;
        }
        #endregion

        #region UI Events
        private void cmdClearCounters_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region Key section
        /// <summary>
        /// Enables the download button only when the key text passes CheckValidKey. Otherwise it
        /// shows the reason in brackets, for example "(too short)".
        /// </summary>
        private void RefreshKeyValid()
        {
            string error = "";
            bool valid = CheckValidKey(txtDNPKey.Text, ref error);
            
            btnDownloadKey.Enabled = valid;
            if (!valid)
            {
                lblKeyError.Text = "(" + error + ")";
            }
            else
            {
                 lblKeyError.Text = "";
            }
                
        }

        /// <summary>
        /// Makes a random key whose size follows the configured key-wrap algorithm: 32 bytes for
        /// AES256, 16 bytes for any other setting. It returns the key as uppercase hex, two
        /// characters per byte, so 64 or 32 characters, exactly the length CheckValidKey accepts.
        /// </summary>
        private string GenerateKey()
        {
            int keySize;

            if (config.IXMSDNP3OutstationConfig.DNPKeyWrapAlgorithm == DNP3Config.DNPKeyWrapAlgorithm.AES256)
                keySize = 32;
            else
                keySize = 16;

            byte[] key = new byte[keySize];

            // RNGCryptoServiceProvider fills the key from a cryptographic random source rather
            // than System.Random.
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            rng.GetBytes(key);

            // convert to hex
            string hex = "";
            for (int i = 0; i < keySize; i++)
            {
                // "X" drops leading zeros, so PadLeft keeps every byte two characters wide. For
                // example, byte 10 formats as "A" and is padded to "0A". Without the padding the
                // string would come out short and fail validation.
                hex += key[i].ToString("X").PadLeft(2, '0');
            }

            return hex;
        }

        /// <summary>
        /// Validates the text box again before sending, because the user may have edited it since
        /// the key was made. Valid text is turned into bytes and sent to the device, and a message
        /// box reports the outcome.
        /// </summary>
        private void DownloadKey()
        {
            string keyString = txtDNPKey.Text;
            string error = "";
            
            if (!CheckValidKey(keyString, ref error))
            {
                System.Console.WriteLine("Invalid key");
                UIServices.ShowMessage("Key Invalid (" + error + ")", 
                    "DNP3 Security",
                    PromptFormButtonConfig.Ok,
                    PromptFormIcon.Cross,
                    PromptFormButton.Ok);
                return;
            }   

            // CheckValidKey has just confirmed the text is an even run of hex digits of the right
            // length, so this conversion gives a 16- or 32-byte key.
            byte[] key = ArrayHelper.ConvertHexStringToArray(keyString);
            if (iXMSDevice.DownloadDNP3OutstationKey(key))
            {
                UIServices.ShowMessage("Key Update Succesful", 
                    "DNP3 Security",
                    PromptFormButtonConfig.Ok,
                    PromptFormIcon.Info,
                    PromptFormButton.Ok);
            }
            else
            {
                UIServices.ShowMessage("Key Update Failed", 
                    "DNP3 Security",
                    PromptFormButtonConfig.Ok,
                    PromptFormIcon.Cross,
                    PromptFormButton.Ok);
            }
        }

        /// <summary>
        /// Returns true only for a hex string of exactly twice the key size set by the configured
        /// algorithm. On failure it sets error to "null", "too short", "too long" or "illegal char
        /// at n" and returns false.
        /// </summary>
        private bool CheckValidKey(string keyString, ref string error)
        {
            error = "";

            // The string is converted before the length and character checks. A null result is
            // therefore the first failure reported, ahead of any length problem.
            byte[] key = ArrayHelper.ConvertHexStringToArray(keyString);
            
            if (key == null)
            {
                error = "null";
                return false;
            }

            int keyPairSize = 0;
            if (config.IXMSDNP3OutstationConfig.DNPKeyWrapAlgorithm == DNP3Config.DNPKeyWrapAlgorithm.AES256)
                keyPairSize = 32;
            else
                keyPairSize = 16;

            // Two hex characters make one byte. For AES256 the text must be exactly 64 characters
            // long, and for other algorithms exactly 32.
            if (keyString.Length < (keyPairSize * 2))
            {
                error = "too short";
                return false;
            }
            else if (keyString.Length > (keyPairSize * 2))
            {
                error = "too long";
                return false;
            }
            else
            {
                // The text is upper-cased first so that lowercase hex digits pass the range test.
                byte[] asciiBytes = ASCIIEncoding.ASCII.GetBytes(keyString.ToUpper());
                for (int i = 0; i < asciiBytes.Length; i++)
                {
                    // Accepts only ASCII 48 to 57 ('0' to '9') and 65 to 70 ('A' to 'F'). The
                    // reported position counts from 1; for example, in "12G4…" the 'G' (71) gives
                    // "illegal char at 3".
                    if (asciiBytes[i] < 48 || (asciiBytes[i] > 57 && asciiBytes[i] < 65) || asciiBytes[i] > 70)
                    {
                        error = "illegal char at " + (i + 1).ToString();
                        return false;
                    }
                }
                return true;
            }
        }
        #endregion
        /// <summary>
        /// Builds a DateTime from the six new date and time text boxes and returns true on success.
        /// Text that does not parse becomes 0 through TryParse. Any resulting value out of range,
        /// such as month 0 or day 30 with month 2, makes the DateTime constructor throw. The
        /// exception is caught, a message box is shown and the method returns false.
        /// </summary>
        private bool GeNewDateTime(ref DateTime refDateTime)
        {
            try
            {
                int day, month, year, hr, min, sec;
                int.TryParse(TXT_DayNew.Text, out day);
                int.TryParse(TXT_MthNew.Text, out month);
                int.TryParse(TXT_YrNew.Text, out year);
                
                int.TryParse(TXT_HrNew.Text, out hr);
                int.TryParse(TXT_MinNew.Text, out min);
                int.TryParse(TXT_SecNew.Text, out sec);

                refDateTime = new DateTime(year, month, day, hr, min, sec);
                return true;
            }
            catch
            {
                MessageBox.Show("Invalid combination of Date/Time");
                return false;
            }
        }

        private void UpdateWindowIcon(int imageIndex)
        {
            // Returns early when the requested image index matches previousFormIcon, so repeated
            // calls with the same state make no changes.
            if (previousFormIcon == imageIndex)
                return;

            if (this.Tag != null)
            {
            }
        }

        /// <summary>
        /// Each timer tick runs RefreshForm, which is the only path the periodic screen update
        /// takes in this file.
        /// </summary>
        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            RefreshForm();
        }

        private void cmdClearCIPStats_Click(object sender, EventArgs e)
        {
            iXMSDevice.ClearENIPCIPStats();
        }

        private void cmdDownloadKey_Click(object sender, EventArgs e)
        {
            DownloadKey();
        }

        /// <summary>
        /// Clears both the Enron and the Modbus slave counters, the two columns shown in
        /// gridModbusStatusB.
        /// </summary>
        private void cmdClearModbusStats_Click(object sender, EventArgs e)
        {
            iXMSDevice.ClearEnronSlaveStats();
            iXMSDevice.ClearModbusSlaveStats();
        }

        private void cmdEnronResetEventIndex_Click(object sender, EventArgs e)
        {
            iXMSDevice.ResetEnronEventIndex();
        }

        private void cmdMasterClearCounters_Click(object sender, EventArgs e)
        {
            iXMSDevice.ClearRS485MasterCounter();
        }

        private void cmdSlaveClearCounters_Click(object sender, EventArgs e)
        {
            iXMSDevice.ClearRS485SlaveCounter();
        }

        private void cmdRS232ClearCounters_Click(object sender, EventArgs e)
        {
            iXMSDevice.ClearRS232Counter();
        }

        private void cmdEthernetClearCounters_Click(object sender, EventArgs e)
        {
            iXMSDevice.ClearEthernetCounter();
        }

        /// <summary>
        /// Clears the RTU and TCP counters together, matching the three columns of
        /// gridModbusStatusA, which read from both stats objects.
        /// </summary>
        private void cmdClearTCPandRTUStatus_Click(object sender, EventArgs e)
        {
            iXMSDevice.ClearRTUStats();
            iXMSDevice.ClearTCPStats();
        }

        private void cmdClearDNP3Counters_Click(object sender, EventArgs e)
        {
            iXMSDevice.ClearDNP3OutstationStats();
        }

        /// <summary>
        /// Security counters live in the same DNP3 outstation stats as the protocol counters, so
        /// this button clears the same set as cmdClearDNP3Counters_Click.
        /// </summary>
        private void cmdClearCountersSecurity_Click(object sender, EventArgs e)
        {
            iXMSDevice.ClearDNP3OutstationStats();
        }

        private void cmdGenerateKey_Click(object sender, EventArgs e)
        {
            // After putting a new key in the text box, RefreshKeyValid is run so that the download
            // button and error label match the new text.
            txtDNPKey.Text = GenerateKey();
            RefreshKeyValid();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The default DateTime is only a placeholder. The clock is set only when GeNewDateTime
            // succeeds, so a bad entry sends nothing to the device.
            DateTime newDateTime = new DateTime();
            
            if (GeNewDateTime(ref newDateTime))
                iXMSDevice.SetModuleCurrentTime(newDateTime);
        }

        private void cmdClearMasterCount_Click(object sender, EventArgs e)
        {
            iXMSDevice.ClearMasterStats();
        }

        private void btnClearConduitStats_Click(object sender, EventArgs e)
        {
            iXMSDevice.ClearConduitStats();
        }

        /// <summary>
        /// Looks up the enum member by its name through reflection and returns its
        /// DescriptionAttribute text for display.
        /// </summary>
        private string ConvertSDStatusToText(IXMSSDCardStatus sdInstance)
        {
            System.Reflection.FieldInfo fieldInfo = typeof(IXMSSDCardStatus).GetField(sdInstance.ToString());

            System.ComponentModel.DescriptionAttribute descriptionAttribute =
                (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(
                    fieldInfo, typeof(System.ComponentModel.DescriptionAttribute));
            return descriptionAttribute.Description;
        }

        /// <summary>
        /// Bit 0x08 of the card type acts as a flag. The code clears it to find the base enum
        /// member, takes that member's description, and adds "_HC" when the flag was set. For
        /// example, raw value 0x0A has the bit set, so it becomes 0x02, and the text is member 2's
        /// description followed by "_HC".
        /// </summary>
        private string ConvertSDTypeToText(IXMSSDCardType sdInstance)
        {
            bool isHC = false;
            byte internalType = (byte) sdInstance;
            IXMSSDCardType sdType = sdInstance;
            if ((internalType & 0x08) > 0)
            {
                isHC = true;
                // The bit is known to be set at this point, so XOR with 0x08 clears it and leaves
                // the lower bits unchanged.
                internalType = (byte)(internalType ^ 0x08);
                sdType = (IXMSSDCardType) internalType;
            }

            // The lookup uses the base type without the flag bit, which is why sdType was rebuilt
            // from internalType just above.
            System.Reflection.FieldInfo fieldInfo = typeof(IXMSSDCardType).GetField(sdType.ToString());

            System.ComponentModel.DescriptionAttribute descriptionAttribute =
                (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(
                    fieldInfo, typeof(System.ComponentModel.DescriptionAttribute));

            if (isHC)
                return descriptionAttribute.Description + "_HC";
            
            return descriptionAttribute.Description;
        }

        /// <summary>
        /// Turns a power status into its display text using the same DescriptionAttribute lookup as
        /// ConvertSDStatusToText.
        /// </summary>
        private string ConvertDevicePowerToText(IXMSDevicePowerStatus aInstance)
        {
            System.Reflection.FieldInfo fieldInfo = typeof(IXMSDevicePowerStatus).GetField(aInstance.ToString());

            System.ComponentModel.DescriptionAttribute descriptionAttribute =
                (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(
                    fieldInfo, typeof(System.ComponentModel.DescriptionAttribute));
            return descriptionAttribute.Description;
        }
    }
}
