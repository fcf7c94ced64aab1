/*
 * Holds the technical support fault log read from a Micro800 controller and shows it as read-only,
 * expandable properties. FromPacket fills the object from a raw byte block whose length must equal
 * FileSize. It reads, in order, a ten-character catalog number, four 16-bit header values, ten
 * fixed hard-fault records and one non-hard-fault record, with byte order taken from SuperTDB's
 * controller endianness. PreXmlSerialization strips NUL characters from the catalog number before
 * XML output. Equals compares every decoded field after the base comparison. Only upload is
 * offered for this file.
 */
using System;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using System.IO;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    [TypeVersion("9.0")]
    public class TechnicalSupportFaultLog : CIPFile
    {
        [Category("Technical Support Fault Log")]
        [Description("Processor Catalog Number")]
        [ReadOnly(true)]
        public string ProcessorCatalogNumber { set; get; }

        [Category("Technical Support Fault Log")]
        [Description("Boot firmware version")]
        [ReadOnly(true)]
        public UInt16 BootFWVersion { set; get; }

        [Category("Technical Support Fault Log")]
        [Description("OS firmware version")]
        [ReadOnly(true)]
        public UInt16 OSFWVersion { set; get; }

        [Category("Technical Support Fault Log")]
        [Description("Start index for hard fault")]
        [ReadOnly(true)]
        public UInt16 StartIndexForHardFault { set; get; }

        [Category("Technical Support Fault Log")]
        [Description("Number of hard fault")]
        [ReadOnly(true)]
        public UInt16 NumberOfHardFault { set; get; }

        
        /// <summary>
        /// Backing array for HardFaultInformationLogArray. The constructor allocates ten entries
        /// and FromPacket writes into those same ten.
        /// </summary>
        public HardFaultInformation[] hardFaultInformationLogArray;
        [Category("Technical Support Fault Log")]
        [Description("Hard fault infromation")]
        [ReadOnly(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public HardFaultInformation[] HardFaultInformationLogArray
        {
            get { return hardFaultInformationLogArray; }
        }

        
        /// <summary>
        /// Backing field for NonHardFaultInformationLog; the constructor and FromPacket set its
        /// members in place.
        /// </summary>
        public NonHardFaultInformation nonHardFaultInformationLog;
        [Category("Technical Support Fault Log")]
        [Description("Non-Hard fault infromation")]
        [ReadOnly(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public NonHardFaultInformation NonHardFaultInformationLog
        {
            get { return nonHardFaultInformationLog; }
        }

        public TechnicalSupportFaultLog(): this(null)
        {
        }

        public TechnicalSupportFaultLog(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
            : base(314, 324, data)
        {
            // Empty rather than null, so that PreXmlSerialization's Replace call has a string to
            // work on before any packet has been read.
            ProcessorCatalogNumber = "";
            BootFWVersion = 0;
            OSFWVersion = 0;
            StartIndexForHardFault = 0;
            NumberOfHardFault = 0;
            
            // Ten records, matching the ten that FromPacket reads.
            hardFaultInformationLogArray = new HardFaultInformation[10];
            for (int i = 0; i < 10; i++)
            {
                hardFaultInformationLogArray[i].ControllerMode = 0;
                hardFaultInformationLogArray[i].IndexOfHardFault = 0;
                hardFaultInformationLogArray[i].FaultCode = 0;
                hardFaultInformationLogArray[i].TestID = 0;
                hardFaultInformationLogArray[i].FaultSource = 0;
                hardFaultInformationLogArray[i].NewErrorFlag = 0;
                hardFaultInformationLogArray[i].FaultAddress = 0;
                hardFaultInformationLogArray[i].SystemStackPointer = 0;
                hardFaultInformationLogArray[i].FreeFormArea = 0;
                hardFaultInformationLogArray[i].BootResetReason = 0;
                hardFaultInformationLogArray[i].BootWatchdogResetOccured = 0;
                hardFaultInformationLogArray[i].CRC = 0;
            }
            nonHardFaultInformationLog.ControllerMode = 0;
            nonHardFaultInformationLog.FaultCode = 0;
            nonHardFaultInformationLog.CRC = 0;
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_TechSupportFaultLog;
        }

        /// <summary>
        /// The length check rejects any block that isn't exactly FileSize bytes before any field
        /// changes. Reads are strictly sequential, so the statement order here is the byte layout:
        /// reordering or resizing one read shifts every field after it.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            if (data == null || data.Count() != FileSize)
                throw new ArgumentException();

            using (MemoryStream stream = new MemoryStream(data))
            using (OptimusReader reader = new OptimusReader(stream, SuperTDB.Instance.IsBigEndianController))
            {
                // ReadChars(10) takes ten characters however long the catalog text is, so any NUL
                // characters in the field stay in the string until PreXmlSerialization removes
                // them.
                ProcessorCatalogNumber = new string(reader.ReadChars(10));
                BootFWVersion = reader.ReadUInt16();
                OSFWVersion = reader.ReadUInt16();
                StartIndexForHardFault = reader.ReadUInt16();
                NumberOfHardFault = reader.ReadUInt16();
                
                // All ten records are read whatever NumberOfHardFault and StartIndexForHardFault
                // hold; those header values are only stored. Each record is 30 bytes: four 2-byte
                // values, two single bytes, two 4-byte values, one 8-byte value, two single bytes
                // and a 2-byte CRC. The ten records therefore take 300 bytes.
                for (int i = 0; i < 10; i++)
                {
                    HardFaultInformationLogArray[i].ControllerMode = reader.ReadUInt16();
                    HardFaultInformationLogArray[i].IndexOfHardFault = reader.ReadUInt16();
                    HardFaultInformationLogArray[i].FaultCode = reader.ReadUInt16();
                    HardFaultInformationLogArray[i].TestID = reader.ReadUInt16();
                    HardFaultInformationLogArray[i].FaultSource = reader.ReadByte();
                    HardFaultInformationLogArray[i].NewErrorFlag = reader.ReadByte();
                    HardFaultInformationLogArray[i].FaultAddress = reader.ReadUInt32();
                    HardFaultInformationLogArray[i].SystemStackPointer = reader.ReadUInt32();
                    HardFaultInformationLogArray[i].FreeFormArea = reader.ReadUInt64();
                    HardFaultInformationLogArray[i].BootResetReason = reader.ReadByte();
                    HardFaultInformationLogArray[i].BootWatchdogResetOccured = reader.ReadByte();
                    HardFaultInformationLogArray[i].CRC = reader.ReadUInt16();
                }
                // The non-hard-fault record follows the last hard-fault record and is three 16-bit
                // values, six bytes.
                nonHardFaultInformationLog.ControllerMode = reader.ReadUInt16();
                nonHardFaultInformationLog.FaultCode = reader.ReadUInt16();
                nonHardFaultInformationLog.CRC = reader.ReadUInt16();
            }
        }


        /// <summary>
        /// For example, a catalog number read as "ABC" followed by NUL characters is written out as
        /// "ABC".
        /// </summary>
        public override void PreXmlSerialization()
        {
            base.PreXmlSerialization();
            ProcessorCatalogNumber = ProcessorCatalogNumber.Replace("\0", String.Empty);
        }

        /// <summary>
        /// Delegates to the base hash; the fault-log fields that Equals compares here don't feed
        /// into it.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equal only when the base comparison passes and the other object is a
        /// TechnicalSupportFaultLog whose header fields, hard-fault records and non-hard-fault
        /// record all match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            bool areEqual = false;
            if (base.Equals(obj))
            {
                TechnicalSupportFaultLog other = obj as TechnicalSupportFaultLog;
                    if (other != null)
                    {
                        // SequenceEqual compares the hard-fault arrays element by element in index
                        // order, so two logs holding the same records at different positions are
                        // not equal.
                        areEqual = ProcessorCatalogNumber == other.ProcessorCatalogNumber
                            && BootFWVersion == other.BootFWVersion
                            && OSFWVersion == other.OSFWVersion
                            && StartIndexForHardFault == other.StartIndexForHardFault
                            && NumberOfHardFault == other.NumberOfHardFault
                            && hardFaultInformationLogArray.SequenceEqual(other.hardFaultInformationLogArray)
                            && nonHardFaultInformationLog.Equals(other.nonHardFaultInformationLog);
                    }
            }
          return areEqual;
        }

        /// <summary>
        /// Only an upload request gets an info object, carrying the upload verb and sequence number
        /// 18. Download or any other value returns null.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Upload)
            {
                return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Upload }, 18);
            }
            return null;
        }
    }
}
