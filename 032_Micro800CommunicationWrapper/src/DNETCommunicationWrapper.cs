using System;
using System.ComponentModel;
using System.Linq;
using SELDALOR.Micro800.Globalization;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace Micro800CommunicationWrapper
{
    /// <summary>
    /// Define a communication wrapper class used to commnicate with DeviceNet module.
    /// This will provide high level interface to set and get value in Micro800 product
    /// </summary>
    public class DNETCommunicationWrapper : IDNETCommWrapper
    {
        #region Define constant class for Micro800 DeviceNet Communication

        /// <summary>
        /// Define some constant value for DNET Module Communication
        /// </summary>
        private const int DNETModuleModeIndex = 0;
        /// <summary>
        /// Length thresholds of zero mean any non-empty response is accepted and only byte zero is
        /// read.
        /// </summary>
        private const int DNETModuleModeMinValueLength = 0;

        // Here we get attribute all key value and parse to corresponding value
        // If the value is not exist, we will use used defined deafult value
        private const int DNETModuleBandRateDefaultValue = 0;
        private const int DNETModuleBandRateIndex = 0;
        /// <summary>
        /// Raw rates above 2 have no entry in BaudRateMappingTable and would throw on lookup, so
        /// they are clamped to the default instead.
        /// </summary>
        private const int DNETModuleBandRateMaxValue = 2;

        private const byte DNETModuleNodeAddressDefaultValue = 0;
        private const int DNETModuleNodeAddrMinValueLength = 0;
        private const int DNETModuleNodeIndex = 0;

        private const int DNETModuleAutoScanIndex = 0;
        private const int DNETModuleAutoScanMinValueLength = 0;

        /// <summary>
        /// Fixed size of the active node table; for example 8 response bytes times 8 bits give
        /// exactly 64 node flags.
        /// </summary>
        private const int DNETModuleDefaultActiveNodeValue = 64;

        /// <summary>
        /// Bits per response byte, used to unpack each byte of the active table into node flags.
        /// </summary>
        private const int ResponseDataTypeSize = 8;

        private const int DNETModuleSatusMinValueLength = 0;
        private const int DNETModuleNodeConnectedStatusValue = 0;

        /// <summary>
        /// Resource key for a status code; code 18 becomes "DNETCommunication_ModuleStatus_18".
        /// </summary>
        private const string DNETStrIDPrefix = "DNETCommunication_ModuleStatus_{0}";

        /// <summary>
        /// Both Micro830 and Micro850 class code is 0x90
        /// </summary>
        private const int ScannerConfigurationObjClassCode = 0x90;

        private const int DNETModuleInstanceID = 1;

        private const int DNETModuleStatusAttr = 0xC;
        private const int DNETModuleModeAttr = 0xD;
        private const int DNETModuleBaudrateAttr = 0x2;
        /// <summary>
        /// Baud rate and node address come from this class, while status, mode, auto-scan and the
        /// active table come from ScannerConfigurationObjClassCode.
        /// </summary>
        private const int DeviceNetObjClassCode = 0x3;
        private const int DNETModuleAddressAttr = 0x1;
        private const int DNETModuleAutoscanAttr = 0x10;
        private const int DNETModuleActiveTableAttr = 0x15;

        #endregion

        /// <summary>
        /// Communication module wrapper which is used to open/close connection with dnet module and some common function as setAttribute, CommUtility still in preview phase, we will use this wrapper here
        /// Modulecfg IXLObject is in Micro800Core Component builder
        /// </summary>
        private ICommUtilityProxy commUtility;

        /// <summary>
        /// DNETCommunication Connection cached connection
        /// </summary>
        private CommConnection dnetCommConnectionPath;

        /// <summary>
        /// BackgroundWorker used to get getDNETModule Attribute all value
        /// </summary>
        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Indicate which messaging type will use in our getAttribute service
        /// </summary>
        /// <remarks>By default, we will use Unconnected Message to get or set attribute</remarks>
        public CommunicationMetadata.CommunicationMessageType MessageType { get; set; }

        /// <summary>
        /// Indicate the getter/setter succeeded or not, initially we won't read data, so the value is still success
        /// </summary>
        /// <remarks> The initial value should be true, since we haven't update the readAttributeAll</remarks>
        private volatile bool getAttributeResult = true;

        /// <summary>
        /// Initialize the backgroundWorker Control and subscribe an event to change the getAttributeResult after work have been done
        /// </summary>
        public DNETCommunicationWrapper()
        {
            // A single worker serializes reads; a second request while it runs is refused rather
            // than queued.
            backgroundWorker = new BackgroundWorker();

            // Initialize the backgroundWorker and attach handler for each event
            backgroundWorker.DoWork -= this.backgroundWorker_DoWork;
            // Detaching before attaching keeps each handler subscribed exactly once.
            backgroundWorker.DoWork += this.backgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted -= this.backgroundWorker_RunWorkerCompleted;
            backgroundWorker.RunWorkerCompleted += this.backgroundWorker_RunWorkerCompleted;

            backgroundWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Get all attribute value and update the corresponding value
        /// </summary>
        public bool GetAttributesValue()
        {
            // No opened connection means nothing to read, so the call fails without starting the
            // worker.
            if (dnetCommConnectionPath == null)
            {
                return false;
            }

            if (dnetCommConnectionPath.Status != StatusConnection.Online)
            {
                return false;
            }

            // The result returned below is from the previous completed read, not this one, because
            // RunWorkerAsync returns before the work finishes.
            if (!this.backgroundWorker.IsBusy)
            {
                this.backgroundWorker.RunWorkerAsync();
            }
            else
            {
                // A read already in progress counts as failure so callers do not assume fresh
                // values.
                return false;
            }
        
            return getAttributeResult;
        }       

        ///<inheritdoc />
        public void SetMessageType(CommunicationMetadata.CommunicationMessageType messageType)
        {
            this.MessageType = messageType;
            // The proxy is created only here, so SetMessageType must be called before
            // OpenConnection, CloseConnection or Dispose, or those calls hit a null proxy.
            commUtility = new CommUtilityProxy(MessageType);
        }
     
        #region Parse Attribute First

        /// <summary>
        /// Parse value associate with every attribute value
        /// 
        /// Regards to the attribute that have been not found or value is null, set to the default value
        /// 
        /// Attribute and Defautl Value
        /// 
        /// ModuleMode: False
        /// ModuleBandRate: 0
        /// ModuleNodeAddress: 0
        /// ModuleAutoScanMode: False
        /// ModuleActiveTable: [] length is 64
        /// 
        /// </summary>
        /// <attribute name="moduleModeResponseValue">Module Mode Attribute Value</attribute>
        /// <attribute name="baudRateResponseValue">Module BaudRate Attribute Value</attribute>
        /// <attribute name="nodeAddressResponseValue">ModuleNodeAddress Attribute Value</attribute>
        /// <attribute name="autoScanResponseValue">ModuleAutoScanMode Attribute Value</attribute>
        /// <attribute name="activeTableResponseValue">ModuleActiveTable Attribute Value</attribute>

        private OnlineResponseMessage moduleModeResponseValue;
        /// <summary>
        /// These responses are written by the worker thread and read by the parse properties, so a
        /// property can see a mix of old and new responses mid-read.
        /// </summary>
        private OnlineResponseMessage moduleBaudRateResponseValue;
        private OnlineResponseMessage moduleNodeAddressResponseValue;
        private OnlineResponseMessage moduleAutoScanResponseValue;
        private OnlineResponseMessage moduleActiveTableResponseValue;
        private OnlineResponseMessage moduleStatusResponseValue;

        #endregion

        #region Public property

        /// <summary>
        /// Indicate the module current mode
        /// If byte zero is 0, the mode is Configiuration mode, else the mode is Run mode
        /// </summary>
        public bool DNETModuleMode { get { return ParseDNETModuleModeValue(); } }

        /// <summary>
        /// Indicate the module baud rate
        /// the mapping: 0 - 125, 1 - 250, 2 - 500
        /// </summary>
        public int DNETModuleBandRate { get { return ParseDNETModuleBandRateValue(); } }

        /// <summary>
        /// Indicate the module node address
        /// </summary>
        public int DNETModuleNodeAddress { get { return ParseDNETModuleNodeAddressValue(); } }

        /// <summary>
        /// Indicate the module current auto scan mode
        /// </summary>
        public bool DNETModuleAutoScanMode { get { return ParseDNETModuleAutoScanValue(); } }

        /// <summary>
        /// Indicate all active table state
        /// The active node table is [] array, length is 64, if on means the node has been distributed
        /// </summary>
        public bool[] DNETModuleActiveTable { get { return ParseDNETModuleActiveTableValue(); } }

        /// <summary>
        /// Indicate the DNET Module Status
        /// </summary>
        public string DNETModuleStatus { get { return ParseDNETModuleStatusValue(); } }

        #endregion

        /// <summary>
        /// Open the connection with specific path
        /// </summary>
        /// <param name="dnetModuleCommPath">DeviceNet path</param>
        /// <returns>True if open successfully, false if something unexpected occurred</returns>
        public bool OpenConnection(string dnetModuleCommPath)
        {
            // Empty or whitespace paths are rejected before the proxy is touched.
            if (string.IsNullOrWhiteSpace(dnetModuleCommPath))
            {
                return false;
            }

            if (!commUtility.OpenConnection(dnetModuleCommPath))
            {
                return false;
            }

            // The connection is cached only after a successful open, so a failed open keeps any
            // earlier connection.
            dnetCommConnectionPath = commUtility.CurrentCommConnection;
            return true;
        }

        /// <summary>
        /// Close the current comm connection, just call the method in commUtility
        /// </summary>
        public void CloseConnection()
        {
            commUtility.CloseConnection();
        }

        #region Parse Attribute Method

        #region DNETModuleSingleValueParser

        /// <summary>
        /// Parse dnet module mode value to specific mode value
        /// </summary>
        private bool ParseDNETModuleModeValue()
        {
            if (moduleModeResponseValue == null)
            {
                return false;
            }

            byte[] readBytesValue = moduleModeResponseValue.Data;
            // Amount of byte received <= 0, return default value
            if (readBytesValue == null || readBytesValue.Length == 0)
            {
                return false;
            }

            // if 0, idle else run
            return readBytesValue[DNETModuleModeIndex] != 0;
        }

        /// <summary>
        /// Parse dnet module bandrate value to specific bandrate value
        /// </summary>
        private int ParseDNETModuleBandRateValue()
        {
            if (moduleBaudRateResponseValue == null)
            {
                return DNETModuleBandRateDefaultValue;
            }

            byte[] readBytesValue = moduleBaudRateResponseValue.Data;

            // Amount of byte received <= 0, return default value
            if (readBytesValue == null || readBytesValue.Length == 0)
            {
                return DNETModuleBandRateDefaultValue;
            }

            // Parse byte value based on the bandrate value mapping
            byte rawBaudRateValue = readBytesValue[DNETModuleBandRateIndex];

            // Guards the dictionary lookup, which would throw for a key outside 0 to 2.
            if (rawBaudRateValue > DNETModuleBandRateMaxValue)
            {
                return DNETModuleBandRateDefaultValue;
            }

            // Get the BaudRate mapping table, 0-125, 1-250, 2-500 
            return CommunicationMetadata.BaudRateMappingTable[rawBaudRateValue];
        }

        /// <summary>
        /// Parse dnet module node address value a specific node address value
        /// </summary>
        private byte ParseDNETModuleNodeAddressValue()
        {
            if (moduleNodeAddressResponseValue == null)
            {
                return DNETModuleNodeAddressDefaultValue;
            }

            byte[] readBytesValue = moduleNodeAddressResponseValue.Data;

            // Amount of byte received <= 0, return default value
            if (readBytesValue == null || readBytesValue.Length == 0)
            {
                return DNETModuleNodeAddressDefaultValue;
            }

            // The raw byte is returned unchanged with no range check.
            return readBytesValue[DNETModuleNodeIndex];
        }

        /// <summary>
        /// Parse dnet module auto scan value a specific node address value
        /// </summary>
        private bool ParseDNETModuleAutoScanValue()
        {
            if (moduleAutoScanResponseValue == null)
            {
                return false;
            }

            byte[] readBytesValue = moduleAutoScanResponseValue.Data;

            // Amount of byte received <= 0, return default value
            if (readBytesValue == null || readBytesValue.Length == 0)
            {
                return false;
            }

            // Return true/false based on the byte earlier
            return readBytesValue[DNETModuleAutoScanIndex] != 0;
        }

        /// <summary>
        /// Parse dnet module active table value as a specific node address value
        /// </summary>
        private bool[] ParseDNETModuleActiveTableValue()
        {
            // Initial value, default value is false
            bool[] activeTableValue = new bool[DNETModuleDefaultActiveNodeValue];

            if (moduleActiveTableResponseValue == null)
            {
                return activeTableValue;
            }           

            byte[] readBytesValue = moduleActiveTableResponseValue.Data;

            // A null payload yields all 64 nodes inactive; an empty payload gives the same result
            // through the loop.
            if (readBytesValue == null)
            {
                return activeTableValue;
            }

            // Micro order is from lower to upper, so we just need to filter all 8 bytes
            // for instance, [2, 0, 0, 0 ,0, 0, 0 ,0]
            // 00000010            00000000 (reverse ordering)
            //        ^------|     |-------> Change to upper order
            int newIndex = 0;
            foreach (byte nodeStateValue in readBytesValue)
            {
                for (int index = 0; index < ResponseDataTypeSize; ++index)
                {
                    // Bits beyond node 63 are ignored, so a payload longer than 8 bytes cannot
                    // overflow the table.
                    if (newIndex > DNETModuleDefaultActiveNodeValue - 1)
                    {
                        break;
                    }

                    // Follow the description logic
                    // true when current node has been distributed
                    activeTableValue[newIndex++] = (nodeStateValue & (1 << index)) > 0;
                }
            }

            return activeTableValue;
        }
        
        /// <summary>
        /// Parse dnet module status value to specific mode value
        /// </summary>
        private string ParseDNETModuleStatusValue()
        {
            if (moduleStatusResponseValue == null)
            {
                return string.Empty;
            }

            byte[] readBytesValue = moduleStatusResponseValue.Data;
            if (readBytesValue == null || readBytesValue.Length == 0)
            {
                return string.Empty;
            }

            // The index is the node address read from the address response, not a fixed zero, so
            // this reads the status entry at that address and is itself unchecked against the
            // array length.
            int moduleStatusCode = readBytesValue[DNETModuleNodeAddress];
            // {DNETCommunication_ModuleStatus_n} value cannot be found, return number directly.     

            return GetCorrespondingDes(moduleStatusCode);
        }

        #endregion

        /// <summary>
        /// Get DNET Module Node Status for corresponding Node Address
        /// </summary>
        /// <param name="nodeAddress">Node Adress</param>
        /// <returns>DNET Module Node Status Description</returns>
        public string GetDNETModuleNodeStatus(int nodeAddress)
        {
            if (moduleStatusResponseValue == null)
            {
                return string.Empty;
            }

            byte[] readBytes = moduleStatusResponseValue.Data;
            // Check if response array has the node address
            if (readBytes == null || readBytes.Length == 0 || readBytes.Length <= nodeAddress)
            {
                return string.Empty;
            }

            // Each byte of the status response is the status code of the node at that index.
            int moduleStatusCode = readBytes[nodeAddress];

            // If pass scanning, status code is 0
            if (moduleStatusCode.Equals(DNETModuleNodeConnectedStatusValue))
            {
                return string.Empty;
            }

            // Get the correponding des
            return GetCorrespondingDes(moduleStatusCode);
        }

        /// <summary>
        /// Get the corresponding description for each defined status code 
        /// </summary>
        /// <param name="moduleStatusCode">Input module status code </param>
        /// <returns>Status code des, if no des for input status code, return status code directly</returns>
        private string GetCorrespondingDes(int moduleStatusCode)
        {
            // Format the moduleStatusCode string, {DNETCommunication_ModuleStatus_18} = "Device in Bootload mode"
            string moduleStatusCodeId = string.Format(DNETStrIDPrefix, moduleStatusCode);

            // Get the description in PresentationAndUIRes resource manager, if not found, just return status code value directly.
            return PresentationAndUIRes.ResourceManager.GetString(moduleStatusCodeId) ?? moduleStatusCode.ToString();
        }

        #endregion
        

        #region Get Attribute All private helper method

        /// <summary>
        /// Get DNET Module Status
        /// </summary>
        private bool GetModuleStatusValue()
        {
            if (dnetCommConnectionPath == null)
            {
                return false;
            }

            moduleStatusResponseValue = GetCorrespondValue(dnetCommConnectionPath, ScannerConfigurationObjClassCode,
                DNETModuleInstanceID, DNETModuleStatusAttr);
            // A missing response counts as a failed read.
            return moduleStatusResponseValue != null && moduleStatusResponseValue.Result.IsSuccess();
        }

        /// <summary>
        /// Get DNET Module Mode
        /// </summary>
        private bool GetModuleModeValue()
        {
            if (dnetCommConnectionPath == null)
            {
                return false;
            }

            moduleModeResponseValue = GetCorrespondValue(dnetCommConnectionPath, ScannerConfigurationObjClassCode, DNETModuleInstanceID,
                DNETModuleModeAttr);
            return moduleModeResponseValue != null && moduleModeResponseValue.Result.IsSuccess();
        }

        /// <summary>
        /// Get DNET Module Band Rate
        /// </summary>
        private bool GetModuleBandrateValue()
        {
            if (dnetCommConnectionPath == null)
            {
                return false;
            }

            moduleBaudRateResponseValue = GetCorrespondValue(dnetCommConnectionPath, DeviceNetObjClassCode, DNETModuleInstanceID,
                DNETModuleBaudrateAttr);
            return moduleBaudRateResponseValue != null && moduleBaudRateResponseValue.Result.IsSuccess();
        }

        /// <summary>
        /// Get DNET Module Address Value
        /// </summary>
        private bool GetModuleAddressValue()
        {
            if (dnetCommConnectionPath == null)
            {
                return false;
            }

            moduleNodeAddressResponseValue = GetCorrespondValue(dnetCommConnectionPath, DeviceNetObjClassCode, DNETModuleInstanceID,
                DNETModuleAddressAttr);
            return moduleNodeAddressResponseValue != null && moduleNodeAddressResponseValue.Result.IsSuccess();
        }

        /// <summary>
        /// Get DNET Module AutoScan Value
        /// </summary>
        private bool GetModuleAutoscanValue()
        {
            if (dnetCommConnectionPath == null)
            {
                return false;
            }

            // Auto-scan is a scanner configuration attribute, unlike address and baud rate which
            // use the DeviceNet object.
            moduleAutoScanResponseValue = GetCorrespondValue(dnetCommConnectionPath, ScannerConfigurationObjClassCode, DNETModuleInstanceID, DNETModuleAutoscanAttr);
            return moduleAutoScanResponseValue != null && moduleAutoScanResponseValue.Result.IsSuccess();
        }

        /// <summary>
        /// Get DNET Module Active Table
        /// </summary>
        private bool GetModuleActiveTable()
        {
            if (dnetCommConnectionPath == null)
            {
                return false;
            }

            moduleActiveTableResponseValue = GetCorrespondValue(dnetCommConnectionPath, ScannerConfigurationObjClassCode, DNETModuleInstanceID, 
                DNETModuleActiveTableAttr);
            return moduleActiveTableResponseValue != null && moduleActiveTableResponseValue.Result.IsSuccess();
        }

        /// <summary>
        /// Get specific attribute value by passing class code, instance id and attribute id
        /// </summary>
        /// <param name="commConnection">Comm connection</param>
        /// <param name="classCode">Class Code</param>
        /// <param name="instanceID">Instance ID</param>
        /// <param name="attributeID">Attribute ID</param>
        /// <returns>Response Value</returns>
        private OnlineResponseMessage GetCorrespondValue(CommConnection commConnection, uint classCode, uint instanceID, uint attributeID)
        {
            // Only unconnected messaging is supported; any other message type throws inside the
            // worker.
            if (this.MessageType == CommunicationMetadata.CommunicationMessageType.UnconnectedMessage)
            {
                return commUtility.GetUcmmSingleAttribute(commConnection, classCode, instanceID, attributeID);
            }
            else
            {
                throw new Exception("Connected message is not supported for DNET module");
            }
        }

        #endregion

        #region Backgroundworker related handler methods

        /// <summary>
        /// Background worker thread work is done, read all values successfully
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancellation or an exception thrown in DoWork marks the read as failed.
            this.getAttributeResult = !e.Cancelled && e.Error == null;
        }

        /// <summary>
        /// Invoked by background thread when we read all attributes from communication module.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Work Event<see cref="DoWorkEventArgs" /></param>
        /// <remarks>Set the e.Cancel to true when reading an attribute fails</remarks>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reads stop at the first failure, so later responses keep values from the previous
            // run.
            if (!this.GetModuleStatusValue())
            {
                e.Cancel = true;
                return;
            }

            if (!this.GetModuleModeValue())
            {
                e.Cancel = true;
                return;
            }

            if (!this.GetModuleBandrateValue())
            {
                e.Cancel = true;
                return;
            }

            if (!this.GetModuleAddressValue())
            {
                e.Cancel = true;
                return;
            }

            if (!this.GetModuleAutoscanValue())
            {
                e.Cancel = true;
                return;
            }

            if (!this.GetModuleActiveTable())
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region Dispose related method

        /// <summary>
        /// Release the background worker and the communication proxy
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the resource
        /// </summary>
        /// <param name="disposing">True if dispose the managed resource</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Get rid of the managed resources
                this.backgroundWorker.Dispose();
                // The proxy exists only after SetMessageType, so disposing before that call fails
                // here.
                this.commUtility.Dispose();
            }
        }

        #endregion
    }
}
