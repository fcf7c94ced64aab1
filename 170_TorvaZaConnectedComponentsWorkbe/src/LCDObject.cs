/*
 * Models an 80-byte file of LCD settings that is uploaded from and downloaded to the controller as
 * a whole. FromPacket reads the raw bytes in a fixed order into three flag words (control, status,
 * key), four 16-bit values, a 64-byte ASCII text field and a final 16-bit value. ToPacket writes
 * the same fields back in the same order, using the controller byte order reported by SuperTDB.
 * The nested LCDControl, LCDStatus and LCDKey classes each wrap one 16-bit word and expose its
 * bits as booleans, so a change made through the raw word shows in the flags and the reverse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;


namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    [TypeVersion("9.0")]
    public class LCDObject : CIPFile
    {
        public LCDObject()
            : this(null)
        {
        }

        /// <summary>
        /// Starts from defaults so ToPacket can run before any upload: the control word has only
        /// BACKON set, the text is empty, and CNST, BKTM and PButtonActive get fixed starting
        /// values.
        /// </summary>
        public LCDObject(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data controllerData)
            : base(313, 80u, controllerData)
        {
            Control = new LCDControl();
            Status = new LCDStatus();
            Key = new LCDKey();
            CBS = String.Empty;
            TO = 0;
            ERN = 0;
            CNST = 25;
            BKTM = 30;
            PButtonActive = 1;
        }

        public LCDControl Control { get; set; }
        public LCDStatus Status { get; set; }
        public LCDKey Key { get; set; }
        /// <summary>
        /// Plain 16-bit values copied to and from the packet in the order TO, ERN, CNST, BKTM, with
        /// no range checks.
        /// </summary>
        public ushort TO { get; set; }
        public ushort ERN { get; set; }
        public ushort CNST { get; set; }
        public ushort BKTM { get; set; }
        public string CBS { get; set; }
        public ushort PButtonActive { get; set; }

        /// <summary>
        /// Kept only in memory: FromPacket, ToPacket and Equals do not use it.
        /// </summary>
        public bool LCDPresent { get; set; }

        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            // Upload and download each map to one action; any other type gives null.
            if (uploadDownloadType == eUploadDownload.Upload)
            {
                return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Upload }, 20);
            }
            if (uploadDownloadType == eUploadDownload.Download)
            {
                return new UploadDownloadInfo(eUploadDownload.Download, new List<Guid> { SuperTDBConstants.GUID_Download }, 20);
            }
            return null;
        }

        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // The packet must be exactly FileSize bytes long; the layout read below is 7 words (14
            // bytes) + 64 text bytes + 1 word (2 bytes) = 80, the size ToPacket writes.
            if (data == null || data.Length == 0 || data.Length != FileSize)
            {
                throw new ArgumentException();
            }

            using (MemoryStream ms = new MemoryStream(data))
            {
                using (OptimusReader reader = new OptimusReader(ms, SuperTDB.Instance.IsBigEndianController))
                {
                    // The read order defines the file layout and must stay in step with ToPacket.
                    Control.ControlData = reader.ReadUInt16();
                    Status.StatusData = reader.ReadUInt16();
                    Key.KeyData = reader.ReadUInt16();
                    TO = reader.ReadUInt16();
                    ERN = reader.ReadUInt16();
                    CNST = reader.ReadUInt16();
                    BKTM = reader.ReadUInt16();
                    // The text field always takes 64 bytes, whatever the length of the string it
                    // holds.
                    Byte[] CBS_buffer = new byte[64]; ;
                    for (int i = 0; i < 64; i++)
                        CBS_buffer[i] = reader.ReadByte();
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    StringBuilder strcbscons = new StringBuilder(asciiEncoding.GetString(CBS_buffer, 0, 64));
                    // Trim removes zero padding at both ends, so the bytes "AB" followed by 62
                    // zeros give "AB"; zeros between characters are kept.
                    CBS = strcbscons.ToString().Trim('\0');
                    // The last word sits at bytes 78-79, right after the text field.
                    PButtonActive = reader.ReadUInt16();
                }
            }
        }

        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            // Each Add writes in the controller's byte order, matching the reader in FromPacket.
            OptimusWriter writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);
            writer.Add(Control.ControlData);
            writer.Add(Status.StatusData);
            writer.Add(Key.KeyData);

            writer.Add(TO);
            writer.Add(ERN);
            writer.Add(CNST);
            writer.Add(BKTM);
            Encoding ec = new ASCIIEncoding();
            // CBS must not be null here; ASCIIEncoding replaces characters outside ASCII with '?'.
            Byte[] tempbufferarray = ec.GetBytes(CBS.ToCharArray());
            // Pads or truncates to exactly 64 bytes: "HELLO" gives 5 text bytes plus 59 zeros, and
            // a 70-character string keeps only its first 64 bytes.
            for (Int32 i = 0; i < 64; i++)
            {
                if (i >= tempbufferarray.Length)
                    writer.Add((Byte)0);
                else
                    writer.Add(tempbufferarray[i]);
            }
            writer.Add(PButtonActive);
            // Records the size just written: 14 + 64 + 2 = 80 bytes.
            FileSize = 80u;
            return writer.Data.ToArray();
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_LCDOBJ;
        }
        public override bool Equals(object obj)
        {
            // The same reference is equal without any field checks.
            if (this == obj)
                return true;
            Boolean result = false;
            // Fields are compared only when the base comparison passes and obj is an LCDObject;
            // the key word and LCDPresent are not part of the comparison.
            if (base.Equals(obj))
            {
                LCDObject iobj = obj as LCDObject;
                if (iobj != null)//True only when class typecasted else objnull
                {
                    result = Control.ControlData == iobj.Control.ControlData &&
                             Status.StatusData == iobj.Status.StatusData &&
                             TO == iobj.TO &&
                             ERN == iobj.ERN &&
                             CNST == iobj.CNST &&
                             BKTM == iobj.BKTM &&
                             CBS.Equals(iobj.CBS) &&
                             PButtonActive == iobj.PButtonActive;
                }
            }
            return result;
        }

        public override int GetHashCode()
        {
            // The same value for every instance keeps the hash consistent with Equals, whatever
            // the mutable fields hold.
            return 0;
        }

        /// <summary>
        /// Wraps the control word; each flag property reads or changes one bit and leaves the
        /// others as they are.
        /// </summary>
        [Serializable]
        public class LCDControl
        {
            protected const ushort BACKTIME_MASK = 0x0200;
            protected const ushort BACKON_MASK = 0x0100;
            protected const ushort ESC_MASK = 0x0080;
            protected const ushort OK_MASK = 0x0040;
            protected const ushort JOG_MASK = 0x0008;
            protected const ushort CBM_MASK = 0x0004;

            private ushort controlWord = 0;

            public LCDControl()
            {
                // New instances start with only BACKON set (0x0100).
                controlWord = BACKON_MASK;
            }

            /// <summary>
            /// The raw word as sent and received; setting it replaces all flags at once.
            /// </summary>
            public ushort ControlData
            {
                get { return controlWord; }
                set { controlWord = value; }

            }

            public bool BACKTIME
            {
                get { return (controlWord & BACKTIME_MASK) != 0; }
                set
                {
                    // The cast back to ushort is needed because | and ~ produce int. For example,
                    // 0x0100 with BACKTIME set becomes 0x0300, and clearing BACKTIME again gives
                    // 0x0100.
                    controlWord = value ? (ushort)(controlWord | BACKTIME_MASK) : (ushort)(controlWord & ~BACKTIME_MASK);
                }
                
            }

            public bool BACKON
            {
                get { return (controlWord & BACKON_MASK) != 0; }
                set
                {
                    controlWord = value ? (ushort)(controlWord | BACKON_MASK) : (ushort)(controlWord & ~BACKON_MASK);
                }
               
            }

            public bool ESC
            {
                get { return (controlWord & ESC_MASK) != 0; }
                set
                {
                    controlWord = value ? (ushort)(controlWord | ESC_MASK) : (ushort)(controlWord & ~ESC_MASK);
                }
               
            }

            public bool OK
            {
                get { return (controlWord & OK_MASK) != 0; }
                set
                {
                    controlWord = value ? (ushort)(controlWord | OK_MASK) : (ushort)(controlWord & ~OK_MASK);
                }
                
            }

            public bool JOG
            {
                get { return (controlWord & JOG_MASK) != 0; }
                set
                {
                    controlWord = value ? (ushort)(controlWord | JOG_MASK) : (ushort)(controlWord & ~JOG_MASK);
                }
                
            }

            public bool CBM
            {
                get { return (controlWord & CBM_MASK) != 0; }
                set
                {
                    controlWord = value ? (ushort)(controlWord | CBM_MASK) : (ushort)(controlWord & ~CBM_MASK);
                }
                
            }

        }


        /// <summary>
        /// Wraps the status word; only bits 0x0080 and 0x0002 have named flags, and other bits
        /// change only through StatusData.
        /// </summary>
        [Serializable]
        public class LCDStatus
        {
            protected const ushort WND_MASK = 0x0080;
            protected const ushort ERR_MASK = 0x0002;

            private ushort statusWord;
            public LCDStatus()
            {
                statusWord = 0;
            }

            public ushort StatusData
            {
                get { return statusWord; }
                set { statusWord = value; }

            }

            public bool WND
            {
                get { return (statusWord & WND_MASK) != 0; }
                set
                {
                    statusWord = value ? (ushort)(statusWord | WND_MASK) : (ushort)(statusWord & ~WND_MASK);
                }
            }
            public bool ERR
            {
                get { return (statusWord & ERR_MASK) != 0; }
                set
                {
                    statusWord = value ? (ushort)(statusWord | ERR_MASK) : (ushort)(statusWord & ~ERR_MASK);
                }
            }

        }

        /// <summary>
        /// Wraps the key word with one flag for each of its low eight bits; the higher bits change
        /// only through KeyData.
        /// </summary>
        [Serializable]
        public class LCDKey
        {
            protected const ushort CKYL_MASK = 0x0080;
            protected const ushort EKYL_MASK = 0x0040;
            protected const ushort CKY_MASK = 0x0020;
            protected const ushort EKY_MASK = 0x0010;
            protected const ushort DKY_MASK = 0x0008;
            protected const ushort UKY_MASK = 0x0004;
            protected const ushort RKY_MASK = 0x0002;
            protected const ushort LKY_MASK = 0x0001;
            private ushort keyWord;
            
            public LCDKey()
            {
                keyWord = 0;
            }

            public ushort KeyData
            {
                get { return keyWord; }
                set { keyWord = value; }

            }

            public bool CKYL
            {
                get { return (keyWord & CKYL_MASK) != 0; }
                set
                {
                    keyWord = value ? (ushort)(keyWord | CKYL_MASK) : (ushort)(keyWord & ~CKYL_MASK);
                }
                
            }

            public bool EKYL
            {
                get { return (keyWord & EKYL_MASK) != 0; }
                set
                {
                    keyWord = value ? (ushort)(keyWord | EKYL_MASK) : (ushort)(keyWord & ~EKYL_MASK);
                }
               
            }

            public bool CKY
            {
                get { return (keyWord & CKY_MASK) != 0; }
                set
                {
                    keyWord = value ? (ushort)(keyWord | CKY_MASK) : (ushort)(keyWord & ~CKY_MASK);
                }
               
            }

            public bool EKY
            {
                get { return (keyWord & EKY_MASK) != 0; }
                set
                {
                    keyWord = value ? (ushort)(keyWord | EKY_MASK) : (ushort)(keyWord & ~EKY_MASK);
                }
                
            }

            public bool DKY
            {
                get { return (keyWord & DKY_MASK) != 0; }
                set
                {
                    keyWord = value ? (ushort)(keyWord | DKY_MASK) : (ushort)(keyWord & ~DKY_MASK);
                }
                
            }

            public bool UKY
            {
                get { return (keyWord & UKY_MASK) != 0; }
                set
                {
                    keyWord = value ? (ushort)(keyWord | UKY_MASK) : (ushort)(keyWord & ~UKY_MASK);
                }
                
            }

            public bool RKY
            {
                get { return (keyWord & RKY_MASK) != 0; }
                set
                {
                    // Works like the other flags: 0x0003 with RKY set to false becomes 0x0001.
                    keyWord = value ? (ushort)(keyWord | RKY_MASK) : (ushort)(keyWord & ~RKY_MASK);}
            }

            public bool LKY
            {
                get { return (keyWord & LKY_MASK) != 0; }
                set
                {
                    keyWord = value ? (ushort)(keyWord | LKY_MASK) : (ushort)(keyWord & ~LKY_MASK);
                }
               
            }
        }
    }
}
