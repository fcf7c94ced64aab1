/*
 * Holds the ASCII serial driver settings of one CIP object and moves them between its properties
 * and the device; the base CIPObject gets class 163 and the instance number. On upload, FromPacket
 * fills the properties from fixed byte offsets. On download, the Set action is turned into one
 * SetAttributeSingle command per attribute. GetUploadDownloadInfo offers a download only while the
 * serial port object with the same CIP instance uses the ASCII driver. The count setters and
 * AdjustLengthOfChars keep each character count between 0 and 2, matching the two-byte arrays made
 * by the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [TypeVersion("9.0")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    public class ASCIIComDriverObject : CIPObject
    {
        /// <summary>
        /// Byte-sized, so FromPacket can cast data[1] straight to it and SetToServiceConversion can
        /// send it back as one byte. A byte outside 0 to 2 still passes the cast and is kept as an
        /// unnamed value.
        /// </summary>
        public enum eDeletionMode : byte
        {
            IGNORE = 0,
            CRT = 1,
            PRINTER = 2
        }

        /// <summary>
        /// Backing fields for the range-checked setters below, which drop bad values instead of
        /// throwing.
        /// </summary>
        protected ushort numTermiChars;
        protected ushort numAppendChars;
        private ushort bufferSize;

        public ASCIIComDriverObject()
            : this(2, null)
        {
        }

        public ASCIIComDriverObject(ushort instance)
            : this(instance, null)
        {
        }

        public ASCIIComDriverObject(IMicro800Data data)
            : this(2, data)
        {
        }

        /// <summary>
        /// Flags start off, the deletion mode starts at IGNORE, both character arrays start with
        /// two bytes and the buffer size is 82. The arrays are new for each object, and FromPacket
        /// later overwrites them in place.
        /// </summary>
        public ASCIIComDriverObject(ushort instance, IMicro800Data data)
            : base(163, instance, data)
        {
            XONXOFFEnable = false;
            DeletionMode = eDeletionMode.IGNORE;
            EchoMode = false;
            NumTermiChars = 2;
            TermiChars = new byte[] { 13, 10 };
            NumAppendChars = 2;
            AppendChars = new byte[] { 13, 10 };
            BufferSize = 82;
        }

        [Category("ASCII Driver Settings")]
        [Description("Identifies whether or not XON/XOFF functionality is enabled")]
        public bool XONXOFFEnable { get; set; }

        [Category("ASCII Driver Settings")]
        [Description("Identifies how ASCII delete character are interpreted")]
        public eDeletionMode DeletionMode { get; set; }

        [Category("ASCII Driver Settings")]
        [Description("Identifies whether or not to echo characters")]
        public bool EchoMode { get; set; }

        [Category("ASCII Driver Settings")]
        [Description("Number of characters in the termination character attribute array")]
        public ushort NumTermiChars 
        {
            get { return numTermiChars; }
            // A value above 2 is dropped and the previous count kept, so a bad count byte from
            // FromPacket or a property grid does not throw.
            set
            {
                if (value >= 0 && value <= 2)
                {
                    numTermiChars = value;
                }
            }
        }

        /// <summary>
        /// This setter has no length check. FromPacket, AdjustLengthOfChars and Equals use elements
        /// 0 and 1, so an array shorter than two throws in those methods.
        /// </summary>
        [Category("ASCII Driver Settings")]
        [Description("Termination characters defined for protocol")]
        public byte[] TermiChars { get; set; }

        [Category("ASCII Driver Settings")]
        [Description("Number of characters in the append character attribute array")]
        public ushort NumAppendChars 
        {
            get { return numAppendChars; }
            set
            {
                if (value >= 0 && value <= 2)
                {
                    numAppendChars = value;
                }
            }
        }

        [Category("ASCII Driver Settings")]
        [Description("Append characters defined for protocol")]
        public byte[] AppendChars { get; set; }

        [Category("ASCII Driver Settings")]
        [Description("Size needed for ASCII buffer memory allocation.")]
        public ushort BufferSize 
        {
            get { return bufferSize; }
            // A value above 1024 is dropped and the previous size kept.
            set
            {
                if (value >= 0 && value <= 1024)
                {
                    bufferSize = value;
                }
            }
        }

        public override Guid GetGuid()
        {
            return (SuperTDBConstants.GUID_ASCII);
        }

        /// <summary>
        /// For Download, the Set then Apply actions are returned only when a serial port object for
        /// this instance exists and uses the ASCII driver; otherwise the result is null. Upload
        /// always returns the Get action.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Download)
            {
                SerialPortObject serialPortObject = (SerialPortObject)DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_SerialPort, CIPInstance());
                if (serialPortObject != null && serialPortObject.ComDriver == SerialPortObject.eComDriver.ASCII)
                {
                    return new UploadDownloadInfo(eUploadDownload.Download, new List<Guid>() { SuperTDBConstants.GUID_Set, SuperTDBConstants.GUID_Apply }, 8);
                }
            }
            else
            {
                return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid>() { SuperTDBConstants.GUID_Get }, 8);
            }

            return null;
        }

        /// <summary>
        /// Bytes 0 to 2 hold the flags and mode, 3 and 6 the counts, 4-5 and 7-8 the characters,
        /// and 56-57 the buffer size; bytes 9 to 55 are not read. A null array throws
        /// ArgumentException. An array shorter than 58 bytes throws IndexOutOfRangeException after
        /// earlier properties have already changed.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            if (data == null)
                throw new ArgumentException();

            XONXOFFEnable = (data[0] == 0 ? false : true);
            DeletionMode = (eDeletionMode)data[1];
            EchoMode = (data[2] == 0 ? false : true);
            // This goes through the setter, so a count byte above 2 leaves the previous count.
            NumTermiChars = (data[3]);
            // The bytes are copied into the existing arrays instead of replacing them.
            for (int i = 0; i < 2; i++)
            {
                TermiChars[i] = data[4 + i];
            }
            NumAppendChars = (data[6]);
            for (int i = 0; i < 2; i++)
            {
                AppendChars[i] = data[7 + i];
            }
            // BitConverter uses host byte order, so on a little-endian host the bytes 0x52, 0x00
            // give 82. Any result above 1024 is dropped by the setter, including raw values at or
            // above 32768 that pass through the signed read.
            BufferSize = (UInt16)BitConverter.ToInt16(new Byte[] { data[56], data[57] }, 0);
        }

        /// <summary>
        /// Only Set is built here; Apply, Get and every other action go to CIPObject.
        /// </summary>
        public override List<ICIPServiceCommand> ActionToServiceConversion(Guid action)
        {
            if (action == SuperTDBConstants.GUID_Set)
            {
                return SetToServiceConversion();
            }

            return base.ActionToServiceConversion(action);
        }

        /// <summary>
        /// Commands are built for attributes 101 to 107, then 109. Both counts are recomputed from
        /// the arrays and written back to the properties first, so calling this changes
        /// NumTermiChars and NumAppendChars. The character arrays are sent whole, not cut to the
        /// count.
        /// </summary>
        private List<ICIPServiceCommand> SetToServiceConversion()
        {
            List<ICIPServiceCommand> retLst = new List<ICIPServiceCommand>();

            byte[] XONXOFFEnableByte = new byte[] { (byte)(XONXOFFEnable ? 1 : 0) };
            byte[] DeletionModeByte = new byte[] { (byte)DeletionMode }; ;
            byte[] EchoModeByte = new byte[] { (byte)(EchoMode ? 1 : 0) };

            NumTermiChars = AdjustLengthOfChars(TermiChars);
            byte[] NumTermiCharsByte = new byte[] { (byte)NumTermiChars };
            byte[] TermiCharsByte = TermiChars;

            NumAppendChars = AdjustLengthOfChars(AppendChars);
            byte[] NumAppendCharsByte = new byte[] { (byte)NumAppendChars };
            byte[] AppendCharsByte = AppendChars;

            // This gives two bytes in host byte order; 82 becomes 0x52, 0x00 on a little-endian
            // host.
            byte[] BufferSizeByte = BitConverter.GetBytes(BufferSize);

            retLst.Add(SetAttributeSingle(Instance, 101, XONXOFFEnableByte));
            retLst.Add(SetAttributeSingle(Instance, 102, DeletionModeByte));
            retLst.Add(SetAttributeSingle(Instance, 103, EchoModeByte));
            retLst.Add(SetAttributeSingle(Instance, 104, NumTermiCharsByte));
            retLst.Add(SetAttributeSingle(Instance, 105, TermiCharsByte));
            retLst.Add(SetAttributeSingle(Instance, 106, NumAppendCharsByte));
            retLst.Add(SetAttributeSingle(Instance, 107, AppendCharsByte));
            retLst.Add(SetAttributeSingle(Instance, 109, BufferSizeByte));

            return retLst;
        }

        /// <summary>
        /// Counts the leading bytes before the first reserved value and looks only at the first
        /// two. {a, reserved} gives 1, {reserved, a} gives 0, and two ordinary bytes give 2.
        /// </summary>
        private ushort AdjustLengthOfChars(byte[] chars)
        {
            ushort len = 0;

            for (int j = 0; j < 2; j++)
            {
                if (chars[j] == PPICDConstants.ReservedAppendAndTermChars)
                {
                    break;
                }
                else
                {
                    len++;
                }
            }

            return len;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The same reference is equal at once, and a null or other type is not. Otherwise the base
        /// state and every setting must match, with the arrays compared element by element.
        /// GetHashCode uses only the base hash.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;

            ASCIIComDriverObject that = obj as ASCIIComDriverObject;
            if (that == null)
                return false;

            return base.Equals(obj) &&
                    this.XONXOFFEnable == that.XONXOFFEnable &&
                    this.DeletionMode == that.DeletionMode &&
                    this.EchoMode == that.EchoMode &&
                    this.NumTermiChars == that.NumTermiChars &&
                    this.TermiChars.SequenceEqual(that.TermiChars) &&
                    this.NumAppendChars == that.NumAppendChars &&
                    this.AppendChars.SequenceEqual(that.AppendChars) &&
                    this.BufferSize == that.BufferSize;
        }
    }
}
