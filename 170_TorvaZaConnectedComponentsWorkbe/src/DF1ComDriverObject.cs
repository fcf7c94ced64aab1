/*
 * Models the controller's DF1 serial driver settings as a CIP object and converts them to and from
 * the device's byte format. FromPacket walks a fixed reply layout. It fills the active settings, a
 * parallel set of Pending_ values and a 19-word diagnostic block. SetToServiceConversion turns the
 * active settings back into one Set Attribute Single command per attribute, and
 * ActionToServiceConversion routes the Set action to it. GetUploadDownloadInfo offers a download
 * only when the serial port object with the same instance uses the DF1 driver. Every constructor
 * ends in ResetDefaultValues, so new instances start from the same defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using System.Diagnostics.CodeAnalysis;
using SELDALOR.Logger;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    #region Public Classes
    /// <summary>
    /// Shown in property grids through an expandable converter. Only the active properties are
    /// downloaded and compared in Equals. The Pending_ properties only mirror what the device
    /// reported and are marked read-only for the grid.
    /// </summary>
    [TypeVersion("9.0")]
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class DF1ComDriverObject : CIPObject
    {
        /// <summary>
        /// Each diagnostic value is a 16-bit word taking 2 bytes in the packet, so the block spans
        /// 19 * 2 = 38 bytes.
        /// </summary>
        private const int DIAGNOSTIC_DATA_ARRAY_SIZE = 19;

        #region Public Constructors
        /// <summary>
        /// Uses instance 2 and no controller data; the defaults are applied by the chained
        /// constructor.
        /// </summary>
        public DF1ComDriverObject()
            : this(2, null)
        {
        }

        /// <summary>
        /// The defaults are applied by the chained constructor.
        /// </summary>
        public DF1ComDriverObject(ushort instance)
            : this(instance, null)
        {
        }

        /// <summary>
        /// Uses instance 2. The chained constructor has already applied the defaults, so the call
        /// here sets the same values a second time.
        /// </summary>
        public DF1ComDriverObject(IMicro800Data controllerData)
            : this(2, controllerData)
        {
            ResetDefaultValues();
        }

        /// <summary>
        /// The other three constructors end here, so ResetDefaultValues has always run before an
        /// instance is used. CIPObject receives 162, the instance and the controller data.
        /// </summary>
        public DF1ComDriverObject(ushort instance, IMicro800Data data)
            : base(162, instance, data)
        {
            ResetDefaultValues();
        }
        #endregion Public Definitions

        #region eDF1Mode
        /// <summary>
        /// Like the other enums here, values are cast directly from a single packet byte. A byte
        /// with no named member still converts and keeps its raw number, and byte 0xFF becomes
        /// Shutdown.
        /// </summary>
        public enum eDF1Mode
        {
            PointToPoint = 0,
            HD_Slave,
            HD_Master,
            Shutdown = 0xFF
        }
        #endregion eDF1Mode

        #region eErrorDetection
        public enum eErrorDetection
        {
            BCC = 0,
            CRC
        }
        #endregion eErrorDetection

        #region eEmbeddedResponse
        public enum eEmbeddedResponse
        {
            AfterOneReceived = 0,
            Unconditionally
        }
        #endregion eEmbeddedResponse

        #region ePollingMode
        public enum ePollingMode
        {
            MessageBased_DoNotAllowSlaveInitiate = 0,
            MessageBased_AllowSlaveInitiate,
            SingleMessageXferPerScan,
            MultipleMessageXferPerScan
        }
        #endregion ePollingMode

        #region eMasterMessageTransmit
        public enum eMasterMessageTransmit
        {
            PollBetweenStations = 0,
            PollInSequence
        }
        #endregion eMasterMessageTransmit

        #region eEOTSupression
        public enum eEOTSupression
        {
            EOT_Included = 0,
            EOT_Supressed
        }
        #endregion eEOTSupression
        
        /// <summary>
        /// Filled in place by GetDiagnosticDataFromPacket. DiagnosticData returns this same array
        /// rather than a new one, so changes made through either name are shared, and the length
        /// stays 19.
        /// </summary>
        public ushort[] DiagnosticData_ = new ushort[DIAGNOSTIC_DATA_ARRAY_SIZE];

        #region Public Properties
        [Category("DF1 Driver Settings")]
        public bool DuplicateDetection
        { get; set; }
        [Category("DF1 Driver Settings")]
        public eErrorDetection ErrorDetection
        { get; set; }
        [Category("DF1 Driver Settings")]
        public eEmbeddedResponse EmbeddedResponseEnable
        { get; set; }
        [Category("DF1 Driver Settings")]
        public ushort[] DiagnosticData
        { get { return this.DiagnosticData_; } }
        [Category("DF1 Driver Settings")]
        public eDF1Mode DF1Mode
        { get; set; }
        [Category("DF1 Driver Settings")]
        public uint AckTimeout
        { get; set; }
        [Category("DF1 Driver Settings")]
        public byte NakReceiveLimit
        { get; set; }
        [Category("DF1 Driver Settings")]
        public byte DF1ENQTransmitLimit
        { get; set; }
        [Category("DF1 Driver Settings")]
        public byte TransmitRetries
        { get; set; }
        [Category("DF1 Driver Settings")]
        public ushort StationAddress
        { get; set; }
        [Category("DF1 Driver Settings")]
        public uint ReplyMessageWait
        { get; set; }
        [Category("DF1 Driver Settings")]
        public ePollingMode PollingMode
        { get; set; }
        [Category("DF1 Driver Settings")]
        public ushort NormalPollGroupSize
        { get; set; }
        [Category("DF1 Driver Settings")]
        public uint SlavePollTimeout
        { get; set; }
        /// <summary>
        /// A bool here, while Pending_EOTSupression uses eEOTSupression. FromPacket treats any
        /// nonzero byte as true for this property, but keeps the raw byte value for the pending
        /// enum.
        /// </summary>
        [Category("DF1 Driver Settings")]
        public bool EOTSupression
        { get; set; }
        /// <summary>
        /// The four polled-node limits are sent by SetToServiceConversion and compared in Equals,
        /// but FromPacket does not read them. After an upload they keep their reset or user-set
        /// values.
        /// </summary>
        [Category("DF1 Driver Settings")]
        public byte MaxPriorityPolledNode
        { get; set; }
        [Category("DF1 Driver Settings")]
        public byte MinPriorityPolledNode
        { get; set; }
        [Category("DF1 Driver Settings")]
        public byte MaxNormalPolledNode
        { get; set; }
        [Category("DF1 Driver Settings")]
        public byte MinNormalPolledNode
        { get; set; }

        //Pending
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public bool Pending_DuplicateDetection
        { get; set; }
        /// <summary>
        /// The Pending_ values are written only by FromPacket and ResetDefaultValues.
        /// ReadOnly(true) stops property grids from editing them. Neither Equals nor
        /// SetToServiceConversion uses them.
        /// </summary>
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public eErrorDetection Pending_ErrorDetection
        { get; set; }
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public eEmbeddedResponse Pending_EmbeddedResponseEnable
        { get; set; }
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public eDF1Mode Pending_DF1Mode
        { get; set; }
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public uint Pending_AckTimeout
        { get; set; }
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public byte Pending_NakReceiveLimit
        { get; set; }
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public byte Pending_DF1ENQTransmitLimit
        { get; set; }
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public byte Pending_TransmitRetries
        { get; set; }
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public ushort Pending_StationAddress
        { get; set; }
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public uint Pending_ReplyMessageWait
        { get; set; }
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public ePollingMode Pending_PollingMode
        { get; set; }
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public ushort Pending_NormalPollGroupSize
        { get; set; }
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public uint Pending_SlavePollTimeout
        { get; set; }
        [Category("DF1 Driver Settings"), ReadOnly(true)]
        public eEOTSupression Pending_EOTSupression
        { get; set; }
        #endregion

        #region Private Methods
        /// <summary>
        /// Populates Diagnostic data into DiagnosticData_ from received data packet.
        /// </summary>
        /// <param name="data">Byte array containing the received data.</param>
        /// <param name="startingOffset">Index within the byte array data where extract diagnostic data starts</param>
        /// <returns>Offset after successfully retrieving the diagnostic data from data packet.</returns>
        private int GetDiagnosticDataFromPacket(byte[] data, int startingOffset)
        {
            // Example: FromPacket passes 3, and the loop ends at 3 + 19 * 2 = 41, which is the
            // DF1Mode byte. Each word is read in host byte order. If fewer than 38 bytes remain,
            // BitConverter throws and the array is left partly overwritten.
            int offset = startingOffset;
            for (ushort i = 0; i < DIAGNOSTIC_DATA_ARRAY_SIZE; i++, offset += 2)
            {
                this.DiagnosticData_[i] = BitConverter.ToUInt16(data, offset);
            }
            return offset;
        }
        #endregion
        #region Overrides
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_DF1;
        }

        /// <summary>
        /// An upload always offers the single Get action. A download offers Set followed by Apply,
        /// and only when the matching serial port object is found and its ComDriver is DF1.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Download)
            {
                // The object is looked up by the serial port GUID and this object's own instance
                // number. If FindObject returns null, the condition below fails and no download is
                // offered. A non-SerialPortObject result would make the cast throw.
                var cipObject = (SerialPortObject)DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_SerialPort, this.CIPInstance());
                if (cipObject != null && cipObject.ComDriver == SerialPortObject.eComDriver.DF1)
                {
                    return new UploadDownloadInfo(eUploadDownload.Download,
                        new List<Guid>() { SuperTDBConstants.GUID_Set, SuperTDBConstants.GUID_Apply }, 6);
                }
            }
            else
            {
                return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid>() { SuperTDBConstants.GUID_Get }, 6);
            }
            // Null means no download applies to this object right now. This happens when the port
            // object is missing or uses another driver.
            return null;
        }

        /// <summary>
        /// Only Set and GetAndClear are built here. Every other action, including Get and Apply, is
        /// handled by CIPObject.
        /// </summary>
        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            if (action == SuperTDBConstants.GUID_Set)
            {
                return SetToServiceConversion();
            }
            if (action == SuperTDBConstants.GUID_GetAndClear)
            {
                return GetAndClearToServiceConversion();
            }

            return base.ActionToServiceConversion(action);
        }

        /// <summary>
        /// Builds a single request with service 0x4B, this object's ClassCode and Instance, 0xFFFF
        /// and null as its last argument, sent without waiting for a reply.
        /// </summary>
        private List<ICIPServiceCommand> GetAndClearToServiceConversion()
        {
            return new List<ICIPServiceCommand>()
            {
                new CIPServiceRequestNoReply("DF1GetAndClear", 0x4B, ClassCode, Instance, 0xFFFF, null)
            };
        }
        /// <summary>
        /// Parses a Get reply with a fixed layout. Active settings run from byte 0 to 80, pending
        /// copies start at 81, and trailing rate fields end at byte 134. The offset is advanced
        /// past every field, read or not, so each read lands where the inline comments say;
        /// removing one skip would shift all later fields. A packet too short for a field throws at
        /// that field, and properties set before it keep their new values.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            int offset = 0;
            //0|cAutoDetection byte.3|0x00f0 bit.2| C_DetectionDup 0x000f bit. 1| C_DetectionError     DF1DuplicateDetection   SINT  0
            DuplicateDetection = data[offset++] != 0;
            //1|Error Detection Transmission 5 16 #1 = Per spec, #2 = BCC, #3 = CRC DF1ErrorDetection    SINT    0
            ErrorDetection = (eErrorDetection)data[offset++];
            //2|Embedded Response Enable SINT    0
            EmbeddedResponseEnable = (eEmbeddedResponse)data[offset++];
            //3|Diagnostic_data: 19 words
            offset = GetDiagnosticDataFromPacket(data, offset);
            //41|0 - Point to Point, 1 - Half-Duplex Slave Mode, 2 - Half-Duplex Master Mode SINT    0
            DF1Mode = (eDF1Mode)data[offset++];
            //42|ACK Timeout   In increments of 1 Mst      50  
            AckTimeout = BitConverter.ToUInt32(data, offset);
            // AckTimeout takes bytes 42-45. With the 2 reserved bytes that follow, NakReceiveLimit
            // is read at 48.
            offset += 4;
            //46|Reserved 
            offset += 2;
            //48|Max. NAK receive limit SINT    3
            NakReceiveLimit = data[offset++];
            //49|Max. ENQ transmit limit in Server mode ENQ transmit limit. SINT    3
            DF1ENQTransmitLimit = data[offset++];
            //50|Max. Transmit retries SINT    3
            TransmitRetries = data[offset++];
            //51|Station Address UINT    0
            StationAddress = BitConverter.ToUInt16(data, offset);
            offset += 2;
            //53|Reply Message Wait Timeout   In increments of 10ms    5
            ReplyMessageWait = BitConverter.ToUInt32(data, offset);
            // ReplyMessageWait takes bytes 53-56, so PollingMode is read at 57.
            offset += 4;
            //=== Polling control
            //57|polling mode 0: Message based, not allow slave to initiate 1: Message based, allow slave to initiate 2: Automatic, single message transfer per scan 3: Automatic, multiple message transfer per scan SINT    1
            PollingMode = (ePollingMode)data[offset++];
            //58|Reserved
            offset++;
            //59|Send NAks to unexpected messages for message based slaves DWORD   0
            offset += 4;
            //63|Normal polled nodes group size N UINT    0
            NormalPollGroupSize = BitConverter.ToUInt16(data, offset);
            // NormalPollGroupSize takes bytes 63-64. The two 4-byte fields at 65-72 are skipped,
            // so SlavePollTimeout is read at 73.
            offset += 2;
            //65|Max. priority polled nodes M   0
            offset += 4;
            //69|Min. priority polled nodes   0
            offset += 4;
            //73|Slave poll timeout   in increments of 1 ms  3000
            SlavePollTimeout = BitConverter.ToUInt32(data, offset);
            // SlavePollTimeout took bytes 73-76. After the EOT byte at 77, three single-byte
            // fields are skipped, so the pending block starts exactly at 81.
            offset += 4;
            //77|EOT Suppression 0 - EOT ENQ at the beginning of poll sequence 1 - EOT not transmitted BYTE  0
            EOTSupression = data[offset++] != 0;
            //78|Highest Node Address BYTE  0x1f
            offset++;
            //79|Max Polled Node
            offset++;
            //80|Polling Rate
            offset++;
            //=== Pending variable
            //81|cAutoDetection byte.3|0x00f0 bit.2| C_DetectionDup 0x000f bit. 1| C_DetectionError     DF1DuplicateDetection   SINT  0
            Pending_DuplicateDetection = data[offset++] != 0;
            //82|Error Detection Transmission 5 16 #1 = Per spec, #2 = BCC, #3 = CRC DF1ErrorDetection    SINT    0
            Pending_ErrorDetection = (eErrorDetection)data[offset++];
            //83|Embedded Response Enable SINT    0
            Pending_EmbeddedResponseEnable = (eEmbeddedResponse)data[offset++];
            //84|0 - Point to Point, 1 - Half-Duplex Slave Mode, 2 - Half-Duplex Master Mode SINT    0
            Pending_DF1Mode = (eDF1Mode)data[offset++];
            //85|ACK Timeout   In increments of 1 Mst      50  
            Pending_AckTimeout = BitConverter.ToUInt32(data, offset);
            // From Pending_DF1Mode onward, each pending field sits 43 bytes after its active
            // counterpart, because the diagnostic words are not repeated. For example, DF1Mode is
            // at 41 and Pending_DF1Mode at 84, AckTimeout at 42 and Pending_AckTimeout at 85.
            offset += 4;
            //89|Reserved
            offset += 2;
            //91|Max. NAK receive limit SINT    3
            Pending_NakReceiveLimit = data[offset++];
            //92|Max. ENQ transmit limit in Server mode ENQ transmit limit. SINT    3
            Pending_DF1ENQTransmitLimit = data[offset++];
            //93|Max. Transmit retries SINT    3
            Pending_TransmitRetries = data[offset++];
            //94|Station Address UINT    0
            Pending_StationAddress = BitConverter.ToUInt16(data, offset);
            offset += 2;
            //96|Reply Message Wait Timeout   In increments of 10ms    5
            Pending_ReplyMessageWait = BitConverter.ToUInt32(data, offset);
            // Pending_ReplyMessageWait takes bytes 96-99. As in the active block, a reserved byte
            // and a 4-byte field follow before the group size at 106.
            offset += 4;
            //=== Pending Polling control
            //100|polling mode 0: Message based, not allow slave to initiate 1: Message based, allow slave to initiate 2: Automatic, single message transfer per scan 3: Automatic, multiple message transfer per scan SINT    1
            Pending_PollingMode = (ePollingMode)data[offset++];
            //101|Reserved
            offset++;
            //102|Send NAks to unexpected messages for message based slaves DWORD   0
            offset += 4;
            //106|Normal polled nodes group size N UINT    0
            Pending_NormalPollGroupSize = BitConverter.ToUInt16(data, offset);
            offset += 2;
            //108|Max. priority polled nodes M   0
            offset += 4;
            //112|Min. priority polled nodes   0
            offset += 4;
            //116|Slave poll timeout   in increments of 1 ms  3000
            Pending_SlavePollTimeout = BitConverter.ToUInt32(data, offset);
            // Pending_EOTSupression, at byte 120, is the last value read. The remaining skips
            // cover the data-rate fields up to offset 134, and nothing is taken from them.
            offset += 4;
            //120|EOT Suppression 0 - EOT ENQ at the beginning of poll sequence 1 - EOT not transmitted BYTE  0
            Pending_EOTSupression = (eEOTSupression)data[offset++];
            //121|Highest Node Address BYTE  0x1f
            offset++;
            //122|Max Polled Node
            offset++;
            //123|Polling Rate
            offset++;
            //124|attDataRateMain      0000H or 0001H
            offset += 4;
            //128|subDataRateMain      0000H or 0001H
            offset++;
            //129|attDataRateAux       0000H or 0001H
            offset += 4;
            //133|subDataRateAux       0000H or 0001H
            offset++;
        }

        #endregion Overrides

        /// <summary>
        /// Restores fixed defaults for both the active and pending settings: duplicate detection
        /// on, CRC, point-to-point, AckTimeout 50, three NAK/ENQ/retry attempts, station 1,
        /// ReplyMessageWait 5, slave-initiated message polling and SlavePollTimeout 3000.
        /// NormalPollGroupSize, its pending copy and DiagnosticData are not assigned here.
        /// </summary>
        public void ResetDefaultValues()
        {
            // Stored attributes
            DuplicateDetection = true;
            ErrorDetection = eErrorDetection.CRC;
            EmbeddedResponseEnable = eEmbeddedResponse.AfterOneReceived;
            DF1Mode = eDF1Mode.PointToPoint;
            AckTimeout = 50;
            NakReceiveLimit = 3;
            DF1ENQTransmitLimit = 3;
            TransmitRetries = 3;
            StationAddress = 1;
            ReplyMessageWait = 5;
            PollingMode = ePollingMode.MessageBased_AllowSlaveInitiate;
            SlavePollTimeout = 3000;
            EOTSupression = false;
            // The polled-node limits have no pending counterparts. They default to 0 for the
            // minimums and 254 for the maximums.
            MaxPriorityPolledNode = 254;
            MinPriorityPolledNode = 0;
            MaxNormalPolledNode = 254;
            MinNormalPolledNode = 0;
            //Pending attributes
            Pending_DuplicateDetection = true;
            Pending_ErrorDetection = eErrorDetection.CRC;
            Pending_EmbeddedResponseEnable = eEmbeddedResponse.AfterOneReceived;
            Pending_DF1Mode = eDF1Mode.PointToPoint;
            Pending_AckTimeout = 50;
            Pending_NakReceiveLimit = 3;
            Pending_DF1ENQTransmitLimit = 3;
            Pending_TransmitRetries = 3;
            Pending_StationAddress = 1;
            Pending_ReplyMessageWait = 5;
            Pending_PollingMode = ePollingMode.MessageBased_AllowSlaveInitiate;
            Pending_SlavePollTimeout = 3000;
            // EOT_Included has value 0, matching the active default EOTSupression = false.
            Pending_EOTSupression = eEOTSupression.EOT_Included;
        }

        /// <summary>
        /// Encodes each active setting as its own payload. Enums and bytes become one byte, bools
        /// become 0 or 1, and ushort and uint values become 2 or 4 bytes in host byte order. For
        /// example, AckTimeout 50 becomes {0x32, 0, 0, 0} on a little-endian host. Commands are
        /// added in attribute order: 101-110, then the mode-dependent ones, then 150-153.
        /// </summary>
        private List<ICIPServiceCommand> SetToServiceConversion()
        {
            List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();

            byte[] duplicateDetectionbytes = new byte[] { (byte)(DuplicateDetection ? 1 : 0) };
            byte[] errorDetectionbytes = new byte[] { (byte)ErrorDetection };
            byte[] EmbeddedResponseEnable_Bytes = new byte[] { (byte)EmbeddedResponseEnable };
            byte[] dF1Modesbytes = new byte[] { (byte)DF1Mode };
            byte[] AckTimeoutBytes = BitConverter.GetBytes(AckTimeout);
            byte[] NakReceiveLimit_Bytes = new byte[] { NakReceiveLimit };
            byte[] DF1ENQTransmitLimit_Bytes = new byte[] { DF1ENQTransmitLimit };
            byte[] TransmitRetries_Bytes = new byte[] { TransmitRetries };
            byte[] StationAddress_Bytes = BitConverter.GetBytes(StationAddress);
            byte[] MaxPriorityPolledNode_Bytes = new byte[] { MaxPriorityPolledNode };
            byte[] MinPriorityPolledNode_Bytes = new byte[] { MinPriorityPolledNode };
            byte[] MaxNormalPolledNode_Bytes = new byte[] { MaxNormalPolledNode };
            byte[] MinNormalPolledNode_Bytes = new byte[] { MinNormalPolledNode };

            // Attribute 106 is not sent; the list goes from 105 straight to 107.
            cmds.Add(SetAttributeSingle(this.Instance, 101, duplicateDetectionbytes));
            cmds.Add(SetAttributeSingle(this.Instance, 102, errorDetectionbytes));
            cmds.Add(SetAttributeSingle(this.Instance, 103, EmbeddedResponseEnable_Bytes));
            cmds.Add(SetAttributeSingle(this.Instance, 104, dF1Modesbytes));
            cmds.Add(SetAttributeSingle(this.Instance, 105, AckTimeoutBytes));
            cmds.Add(SetAttributeSingle(this.Instance, 107, NakReceiveLimit_Bytes));
            cmds.Add(SetAttributeSingle(this.Instance, 108, DF1ENQTransmitLimit_Bytes));
            cmds.Add(SetAttributeSingle(this.Instance, 109, TransmitRetries_Bytes));
            cmds.Add(SetAttributeSingle(this.Instance, 110, StationAddress_Bytes));


            // add slave/master specific attribute only in case not peer to peer 
            if( eDF1Mode.HD_Master == DF1Mode || eDF1Mode.HD_Slave == DF1Mode)
            {
                // This block runs only in half-duplex master or slave mode. In PointToPoint or
                // Shutdown, attributes 111-119 are left out, so the list holds 13 commands instead
                // of 18.
                byte[] ReplyMessageWait_Bytes = BitConverter.GetBytes(ReplyMessageWait);
                byte[] PollingMode_Bytes = new byte[] { (byte)PollingMode };
                byte[] NormalPollGroupSize_Bytes = BitConverter.GetBytes(NormalPollGroupSize);
                byte[] SlavePollTimeout_Bytes = BitConverter.GetBytes(SlavePollTimeout);
                // Uses the same 1/0 encoding that FromPacket reads back as nonzero/zero.
                byte[] EOT_Bytes = new byte[] {EOTSupression ? (byte) 1 : (byte) 0};
                
                cmds.Add(SetAttributeSingle(this.Instance, 111, ReplyMessageWait_Bytes));
                cmds.Add(SetAttributeSingle(this.Instance, 112, PollingMode_Bytes));
                cmds.Add(SetAttributeSingle(this.Instance, 115, NormalPollGroupSize_Bytes));
                cmds.Add(SetAttributeSingle(this.Instance, 118, SlavePollTimeout_Bytes));
                cmds.Add(SetAttributeSingle(this.Instance, 119, EOT_Bytes));
            }

            // READ ONLY attributes
            cmds.Add(SetAttributeSingle(this.Instance, 150, MaxPriorityPolledNode_Bytes));
            cmds.Add(SetAttributeSingle(this.Instance, 151, MinPriorityPolledNode_Bytes));
            cmds.Add(SetAttributeSingle(this.Instance, 152, MaxNormalPolledNode_Bytes));
            cmds.Add(SetAttributeSingle(this.Instance, 153, MinNormalPolledNode_Bytes));

            // Nothing is sent here; ActionToServiceConversion returns this list for the Set
            // action.
            return cmds;
        }

        #region Identity Methods
        /// <summary>
        /// Equal only when CIPObject.Equals agrees and the other object is a DF1ComDriverObject
        /// with the same active settings. DiagnosticData and all Pending_ values are ignored, so
        /// objects that differ only in device-reported pending state compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            bool isEquals = false;

            if (base.Equals(obj))
            {
                DF1ComDriverObject otherObject = obj as DF1ComDriverObject;
                if (otherObject != null)
                {
                    isEquals = otherObject.DuplicateDetection == DuplicateDetection &&
                            otherObject.ErrorDetection == ErrorDetection &&
                            otherObject.EmbeddedResponseEnable == EmbeddedResponseEnable &&
                            otherObject.DF1Mode == DF1Mode &&
                            otherObject.AckTimeout == AckTimeout &&
                            otherObject.NakReceiveLimit == NakReceiveLimit &&
                            otherObject.DF1ENQTransmitLimit == DF1ENQTransmitLimit &&
                            otherObject.TransmitRetries == TransmitRetries &&
                            otherObject.StationAddress == StationAddress &&
                            otherObject.ReplyMessageWait == ReplyMessageWait &&
                            otherObject.PollingMode == PollingMode &&
                            otherObject.NormalPollGroupSize == NormalPollGroupSize &&
                            otherObject.SlavePollTimeout == SlavePollTimeout &&
                            otherObject.EOTSupression == EOTSupression &&
                            otherObject.MaxPriorityPolledNode == MaxPriorityPolledNode &&
                            otherObject.MinPriorityPolledNode == MinPriorityPolledNode &&
                            otherObject.MaxNormalPolledNode == MaxNormalPolledNode &&
                            otherObject.MinNormalPolledNode == MinNormalPolledNode;
                }
            }
            return isEquals;
        }

        /// <summary>
        /// Left to CIPObject. Equals only adds conditions on top of base.Equals, so equal objects
        /// keep matching hashes as long as the base pair is consistent.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
    #endregion
}
