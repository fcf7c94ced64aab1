using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.DeviceDetailsViewModel
{
    /// <summary>
    /// A view model class responsible for FaultLog configuration, associating with RSLogix "FaultLog View". 
    /// This class responses to "Refresh button" and "Export button " and retrieves formatted fault content.
    /// </summary>
    public class FaultLogConfigViewModel : ViewModelBase
    {
        // The overall fault type count.
        private const int OverallFaultTypeCount = 8;
        // The max length of data block.
        private const int MaxLengthOfDataBlock = 10;
        // Cell seperate string.
        private const string CsvCellSeperateString = "\t"; 
        // Hex format string.
        private const string HexDisplayFormatString = "{0:X2}";
        // Export Value format string.
        private const string ExportValueFormatString = "0x{0:X2}\t";

        private static readonly string ExportCmdName = ControllerStatusRes.ExportFaultLogCommandCaption;
        private static readonly string RefreshCmdName = ControllerStatusRes.RefreshFaultLogCommandCaption;

        //field
        private SyncCommand refreshCmd_;
        private SyncCommand exportCmd_;

        // Actual fault log content show on the UI.
        private string faultLogContent_ = string.Empty;

        private bool isRefreshEnabled_;
        private bool isExportEnabled_;

        /// <summary>
        /// Initializes a new instance of the FaultLogConfigViewModel class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="metaData">The meta data.</param>
        public FaultLogConfigViewModel(IDeviceConfiguration configuration, IDeviceMetaData metaData)
            : base(configuration, metaData)
        {
            // The fault log data should been uploaded in on-line mode.
            IsDirtyTriggerEnabled = false;

            InitCommandList();

            UpdateCommandStatus();
        }

        /// <summary>
        /// Gets or sets a value indicating whether the refresh command is enabled or not.
        /// </summary>
        public bool IsRefreshEnabled
        {
            get
            {
                ThrowExceptionIfDisposed();
                return isRefreshEnabled_;
            }

            set
            {
                if (isRefreshEnabled_ != value)
                {
                    isRefreshEnabled_ = value;
                    OnPropertyChanged(ExpressionHelper.GetPropertyName(() => IsRefreshEnabled));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the export command is enabled or not.
        /// </summary>
        public bool IsExportEnabled
        {
            get
            {
                ThrowExceptionIfDisposed();
                return isExportEnabled_;
            }

            set
            {
                if (isExportEnabled_ != value)
                {
                    isExportEnabled_ = value;
                    OnPropertyChanged(ExpressionHelper.GetPropertyName(() => IsExportEnabled));
                }
            }
        }

        /// <summary>
        /// Gets or sets the fault log upload from device or T1 file.
        /// </summary>
        public ICIPFile FaultLogConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the command for refresh fault log.
        /// </summary>
        public SyncCommand RefreshCmd
        {
            get
            {
                return refreshCmd_;
            }

            set
            {
                refreshCmd_ = value;
            }
        }

        /// <summary>
        /// Gets or sets the command for exporting fault log content.
        /// </summary>
        public SyncCommand ExportCmd
        {
            get { return exportCmd_; }
            set { exportCmd_ = value; }
        }

        /// <summary>
        /// Gets or sets the actual fault log content show on the UI.
        /// </summary>
        public string FaultLogContent
        {
            get
            {
                ThrowExceptionIfDisposed();
                return faultLogContent_;
            }
            set
            {
                ThrowExceptionIfDisposed();
                faultLogContent_ = value;
                OnPropertyChanged(ExpressionHelper.GetPropertyName(() => FaultLogContent));
            }
        }

        /// <summary>
        /// Refreshes the fault log.
        /// </summary>
        public void RefreshFaultLog()
        {
            // Stays true on the first upload, where success is judged only by whether a file
            // object came back.
            bool flag = true;
            if (FaultLogConfiguration == null)
            {
                // The first refresh uploads a new file object; later refreshes reload into the
                // same object so its data is updated in place.
                FaultLogConfiguration = WorkingConfig.OnlineSession.UploadCIPObject(CIPDefConsts.CIP_FaultLogFile) as ICIPFile;
            }
            else
            {
                flag = WorkingConfig.OnlineSession.UploadCIPObject(FaultLogConfiguration);
            }

            // A failed first upload leaves FaultLogConfiguration null and FaultLogContent
            // unchanged; the next refresh will try the first upload again.
            if (FaultLogConfiguration != null)
            {
                if (flag)
                {
                    FaultLogContent = GetFormattedFaultLog(FaultLogFormatType.Display);
                }
            }
        }

        /// <summary>
        /// Gets the exported fault log in CSV format.
        /// </summary>
        /// <returns>The fault log content that will be output to CSV format.</returns>
        public string GetExportedFaultLog()
        {
            // Reads the last uploaded file without uploading again, so export shows the state of
            // the most recent refresh.
            return GetFormattedFaultLog(FaultLogFormatType.Export);
        }

        /// <summary>
        /// Initializes the command list.
        /// </summary>
        private void InitCommandList()
        {
            ExportCmd = new ExportCommand(this, ExportCmdName);
            RefreshCmd = new RefreshLogCommand(this, RefreshCmdName);
        }

        /// <summary>
        /// Gets the formatted fault log, convert from each fault element on the T1 file.
        /// </summary>
        /// <param name="formatType">Type of the format.</param>
        /// <returns>The formatted fault log.</returns>
        private string GetFormattedFaultLog(FaultLogFormatType formatType)
        {
            var formatedFaultLogContent = new StringBuilder();

            // Each of the ten data blocks is one fault index; the display numbers it one-based, so
            // block 0 shows as fault index 1.
            for (byte dataBlockIndex = 0; dataBlockIndex < MaxLengthOfDataBlock; dataBlockIndex++)
            {
                bool isNewFaultIndex = true;

                // The overall error byte is a bit mask of fault types; a zero byte means this
                // block holds no fault and produces no output at all.
                byte faultBitData = this.GetFaultItemValue(FaultLogLinkObjectFullNames.OverAllError, dataBlockIndex);
                if (faultBitData != 0)
                {
                    // BitArray over one byte gives eight bits, bit 0 first, so bit index 0 maps to
                    // fault type 1 and bit 7 to type 8, matching OverallFaultTypeCount.
                    var bitArray = new BitArray(new[] { faultBitData });
                    for (byte bitIndex = 0; bitIndex < bitArray.Length; bitIndex++)
                    {
                        if (bitArray[bitIndex])
                        {
                            // Both index and type are shifted to one-based values; for example
                            // block 2 with bit 3 set yields fault index 3, type 4.
                            byte index = (byte)(dataBlockIndex + 1);
                            byte type = (byte)(bitIndex + 1);
                            // The per-type code is read with both the block and the one-based type
                            // as format arguments, so the full name pattern must take two
                            // placeholders here.
                            byte codeByType = this.GetFaultItemValue(FaultLogLinkObjectFullNames.FaultLogCodeByType, dataBlockIndex, type);
                            byte code = FaultInfoUtil.GetFaultCodeByTypeAndValue(type, codeByType);

                            if (formatType == FaultLogFormatType.Display)
                            {
                                formatedFaultLogContent.Append(FormatFaultLogForDisplay(index, type, code, isNewFaultIndex));
                            }
                            else if (formatType == FaultLogFormatType.Export)
                            {
                                formatedFaultLogContent.Append(FormatFaultLogForExport(index, type, code, isNewFaultIndex));
                            }
                            // Only the first set bit of a block writes the fault index heading;
                            // later types in the same block are listed under it.
                            isNewFaultIndex = false;
                        }
                    }
                }
            }

            // Export appends the raw record table after the decoded entries, so the exported text
            // always contains the table even when no fault bits are set.
            if (formatType == FaultLogFormatType.Export)
            {
                formatedFaultLogContent.Append(FormatAllFaultLogRecordForExport());
            }

            return formatedFaultLogContent.ToString();
        }

        /// <summary>
        /// Formats the fault log, for display on the UI.
        /// </summary>
        /// <param name="index">The fault index.</param>
        /// <param name="type">The fault type.</param>
        /// <param name="code">The fault code.</param>
        /// <param name="isNewFaultIndex">Indicating whether it is a new fault index.</param>
        /// <returns>Strings to output.</returns>
        private string FormatFaultLogForDisplay(int index, byte type, byte code, bool isNewFaultIndex)
        {
            var strToReturn = new StringBuilder();

            // As there is no line feed after "Fault Log" title, manual make a feed if necessary.
            if (isNewFaultIndex)
            {
                strToReturn.AppendLine(string.Format(FaultLogRes.FaultIndexFormat, index));
            }

            strToReturn.Append(string.Format(FaultLogRes.FaultTypeFormat, type));
            strToReturn.AppendLine(FaultInfoUtil.GetOverallFaultDescription(type));
            strToReturn.Append(string.Format(FaultLogRes.FaultCodeFormat, code));
            strToReturn.AppendLine(FaultInfoUtil.GetDetailFaultDescription(type, code));
            strToReturn.AppendLine();

            return strToReturn.ToString();
        }

        /// <summary>
        /// Formats the fault log, entries are separated by tab.
        /// </summary>
        /// <param name="index">The fault index.</param>
        /// <param name="type">The fault type.</param>
        /// <param name="code">The fault code.</param>
        /// <param name="isNewFaultIndex">Indicating whether it is a new fault index.</param>
        /// <returns>Strings to output.</returns>
        private string FormatFaultLogForExport(int index, byte type, byte code, bool isNewFaultIndex)
        {
            var strToReturn = new StringBuilder();

            // As there is no line feed after "Fault Log" title, manual make a feed if necessary.
            if (isNewFaultIndex)
            {
                // Export writes label, tab, value so each part lands in its own spreadsheet cell;
                // display uses resource format strings instead.
                strToReturn.AppendLine(FaultLogRes.FaultIndex + CsvCellSeperateString + index);
            }

            strToReturn.Append(FaultLogRes.FaultType + CsvCellSeperateString + type + CsvCellSeperateString);
            strToReturn.AppendLine(FaultInfoUtil.GetOverallFaultDescription(type));
            strToReturn.Append(FaultLogRes.FaultCode + CsvCellSeperateString + code + CsvCellSeperateString);
            strToReturn.AppendLine(FaultInfoUtil.GetDetailFaultDescription(type, code));
            strToReturn.AppendLine();

            return strToReturn.ToString();
        }

        /// <summary>
        /// Formats all Fault log record.
        /// </summary>
        /// <returns>Strings to output.</returns>
        private string FormatAllFaultLogRecordForExport()
        {
            var strToReturn = new StringBuilder();

            // Adding header
            strToReturn.Append(FormatAllFaultRecordHeader());

            // Adding the value for each fault content.
            strToReturn.Append(FormatAllFaultRecordValue());

            return strToReturn.ToString();
        }

        /// <summary>
        /// Formats all fault log record header.
        /// Header as following:
        /// 1: All Fault Log Record
        /// 2:         Fault Number	Queue	Overall Error	Processor HW Faults	Safety Input HW Faults	Safety Output HW Faults	Power Supply or Main Transistor Faults	Communication Faults	Configuration Faults	Time Monitoring Faults	Plugin Faults	First Fault Index	State of Terminals 0 to 7	State of Terminals 8 to 15	State of Terminals 16 to 23	Input Data for Plugin 1 High Byte	Input Data for Plugin 1 Low Byte	State of Plugin 2	Modbus Data High Byte	Modbus Data Low Byte	Output Data Plugin 1
        /// </summary>
        /// <returns>Strings to output.</returns>
        private string FormatAllFaultRecordHeader()
        {
            var strToReturn = new StringBuilder();

            strToReturn.AppendLine();
            strToReturn.AppendLine(FaultLogRes.CompleteFaultRecordCaption);
            // The fault number caption sits one cell right on its own line, above the queue and
            // per-field columns of the next header line.
            strToReturn.AppendLine("\t" + FaultLogRes.FaultNumberCaption);
            strToReturn.Append(FaultLogRes.QueueCaption + CsvCellSeperateString);
            strToReturn.Append(FaultLogRes.OverallErrorByteCaption + CsvCellSeperateString);
            // Type descriptions are listed in type order 1 to 8 so the header columns line up with
            // the eight per-type fault bytes written in each value row.
            for (byte typeIndex = 1; typeIndex <= OverallFaultTypeCount; typeIndex++)
            {
                strToReturn.Append(FaultInfoUtil.GetOverallFaultDescription(typeIndex) + CsvCellSeperateString);
            }

            strToReturn.Append(FaultLogRes.FirstFaultIndex + CsvCellSeperateString);
            strToReturn.Append(FaultLogRes.IOStateOfTerminals0to7 + CsvCellSeperateString);
            strToReturn.Append(FaultLogRes.IOStateOfTerminals8to15 + CsvCellSeperateString);
            strToReturn.Append(FaultLogRes.IOStateOfTerminals16to23 + CsvCellSeperateString);
            strToReturn.Append(FaultLogRes.IOInputDataForPlugin1HighByte + CsvCellSeperateString);
            strToReturn.Append(FaultLogRes.IOInputDataForPlugin1LowByte + CsvCellSeperateString);
            strToReturn.Append(FaultLogRes.IOStateOfPlugin2 + CsvCellSeperateString);
            strToReturn.Append(FaultLogRes.IOModbusDataHighByte + CsvCellSeperateString);
            strToReturn.Append(FaultLogRes.IOModbusDataLowByte + CsvCellSeperateString);
            // The last header cell ends the line with no trailing tab, while each value row ends
            // with a tab after its last value.
            strToReturn.AppendLine(FaultLogRes.IOOutputDataPlugin1);

            return strToReturn.ToString();
        }

        /// <summary>
        /// Formats all fault log record value.
        /// </summary>
        /// <returns>The formatted string.</returns>
        private string FormatAllFaultRecordValue()
        {
            var strToReturn = new StringBuilder();

            // Writes one row per data block, using the zero-based block number as the queue
            // column, unlike the one-based fault index above.
            for (byte index = 0; index < MaxLengthOfDataBlock; index++)
            {
                strToReturn.Append(index + CsvCellSeperateString);

                // Column order here must match the header order exactly; moving one value shifts
                // every later column in the export.
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.OverAllError, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.ProcessorHWFaults, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.SafetyInputHWFaults, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.SafetyOutputHWFaults, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.PowerSupplyOrMainTransistorFaults, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.CommunicationFaults, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.ConfigurationFaults, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.TimeMonitoringFaults, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.PluginFaults, index));
                // The four first-fault bytes share one column as a single hex number, so one
                // header caption covers them.
                strToReturn.Append(CombineFirstFaultData(index) + CsvCellSeperateString);
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.StateOfTerminals0to7, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.StateOfTerminals8to15, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.StateOfTerminals16to23, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.InputDataPlugin1HighByte, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.InputDataPlugin1LowByte, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.StateOfPlugin2, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.ModbusDataHighByte, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.ModbusDataLowByte, index));
                strToReturn.AppendFormat(ExportValueFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.OutputDataPlugin1, index));

                strToReturn.AppendLine();
            }

            return strToReturn.ToString();
        }

        /// <summary>
        /// Gets the fault item value.
        /// </summary>
        /// <param name="fullName">The full name.</param>
        /// <param name="parameter">The parameters.</param>
        /// <returns>The fault item value</returns>
        private byte GetFaultItemValue(string fullName, params byte[] parameter)
        {
            ICIPDataType dataTypeTmp = null;
            // The bytes are boxed to objects so string.Format treats them as separate arguments
            // instead of one array.
            object[] para = Array.ConvertAll<byte, object>(parameter, delegate(byte element)
            {
                return element;
            });

            // Expects FaultLogConfiguration to be set; calling this before a successful upload
            // throws a null reference.
            dataTypeTmp = FaultLogConfiguration.GetCIPDataType(string.Format(fullName, para));

            // Each field is read as one byte; a value that does not fit in a byte makes
            // Convert.ToByte throw an OverflowException.
            return Convert.ToByte(dataTypeTmp.RealValue);
        }

        /// <summary>
        /// Combines the first fault data together to match RSLogix template.
        /// </summary>
        /// <param name="dataBlockIndex">Index of the data block.</param>
        /// <returns>Strings to output.</returns>
        private string CombineFirstFaultData(byte dataBlockIndex)
        {
            var strToReturn = new StringBuilder();

            // Example: processor A bytes 0x01 and 0x02 with processor B bytes 0x03 and 0x04 give
            // "0x01020304"; X2 keeps each byte at two digits so the parts stay aligned.
            strToReturn.Append("0x");
            strToReturn.AppendFormat(HexDisplayFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.FirstFaultIndexHighOfProcessorA,
                dataBlockIndex));
            strToReturn.AppendFormat(HexDisplayFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.FirstFaultIndexLowOfProcessorA,
                dataBlockIndex));
            strToReturn.AppendFormat(HexDisplayFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.FirstFaultIndexHighOfProcessorB,
                dataBlockIndex));
            strToReturn.AppendFormat(HexDisplayFormatString, this.GetFaultItemValue(FaultLogLinkObjectFullNames.FirstFaultIndexLowOfProcessorB,
                dataBlockIndex));

            return strToReturn.ToString();
        }

        #region WorkingConfig Event handler

        /// <summary>
        /// Handles the onlineness change event of WorkingConfig and update
        /// command status.
        /// </summary>
        protected override void OnOnlinePropertyChanged()
        {
            base.OnOnlinePropertyChanged();

            // Clear the fault log before refresh
            if (!IsOnline)
            {
                // Going offline only clears the text; the uploaded file object is kept and reused
                // by the next refresh.
                FaultLogContent = string.Empty;
            }
            else
            {
                RefreshFaultLog();
            }

            // Runs after the refresh so both commands are enabled only once the online state and
            // content are up to date.
            UpdateCommandStatus();
        }

        #endregion

        /// <summary>
        /// Updates the command status.
        /// </summary>
        private void UpdateCommandStatus()
        {
            if (!IsOnline)
            {
                IsRefreshEnabled = false;
                IsExportEnabled = false;
            }
            else
            {
                IsRefreshEnabled = true;
                IsExportEnabled = true;
            }
        }
    }
}
