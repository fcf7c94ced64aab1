using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// Expandable so a property grid can open each record in place. Every field is read-only
    /// because values come only from the device packet.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    public struct HardFaultInformationEnhanced
    {
        /// <summary>
        /// The fields below are read in FromPacket in declaration order. Each record takes 30
        /// bytes: 2+2+2+2+1+1+4+4+8+1+1+2. Changing a field's type or order shifts every later
        /// offset.
        /// </summary>
        [Category("Hard Fault Information")]
        [Description("Controller Mode")]
        [ReadOnly(true)]
        public UInt16 ControllerMode { get; set; }

        [Category("Hard Fault Information")]
        [Description("Index Of Hard Fault")]
        [ReadOnly(true)]
        public UInt16 IndexOfHardFault { get; set; }

        [Category("Hard Fault Information")]
        [Description("Fault Code")]
        [ReadOnly(true)]
        public UInt16 FaultCode { get; set; }

        [Category("Hard Fault Information")]
        [Description("Test ID")]
        [ReadOnly(true)]
        public UInt16 TestID { get; set; }

        [Category("Hard Fault Information")]
        [Description("Fault Source")]
        [ReadOnly(true)]
        public byte FaultSource { get; set; }

        [Category("Hard Fault Information")]
        [Description("New Error Flag")]
        [ReadOnly(true)]
        public byte NewErrorFlag { get; set; }

        [Category("Hard Fault Information")]
        [Description("Fault Address")]
        [ReadOnly(true)]
        public UInt32 FaultAddress { get; set; }

        [Category("Hard Fault Information")]
        [Description("System Stack Pointer")]
        [ReadOnly(true)]
        public UInt32 SystemStackPointer { get; set; }

        [Category("Hard Fault Information")]
        [Description("Free Form Area")]
        [ReadOnly(true)]
        public UInt64 FreeFormArea { get; set; }

        [Category("Hard Fault Information")]
        [Description("Boot Reset Reason")]
        [ReadOnly(true)]
        public byte BootResetReason { get; set; }

        [Category("Hard Fault Information")]
        [Description("Boot Watchdog Reset Occured")]
        [ReadOnly(true)]
        public byte BootWatchdogResetOccured { get; set; }

        [Category("Hard Fault Information")]
        [Description("CRC")]
        [ReadOnly(true)]
        public UInt16 CRC { get; set; }
    }

    /// <summary>
    /// Each record takes 14 bytes on the wire (2+2+4+4+2). The read order in FromPacket is
    /// ControllerMode, FaultCode, POUNumber, FaultPositionInPou, CRC. That differs from the
    /// declaration order here.
    /// </summary>
    [Serializable]
    public struct NonHardFaultInformationEnhanced
    {
        [Category("Non-Hard Fault Information")]
        [Description("Controller Mode")]
        [ReadOnly(true)]
        public UInt16 ControllerMode { get; set; }

        [Category("Non-Hard Fault Information")]
        [Description("Fault Code")]
        [ReadOnly(true)]
        public UInt16 FaultCode { get; set; }

        [Category("Non-Hard Fault Information")]
        [Description("CRC")]
        [ReadOnly(true)]
        public UInt16 CRC { get; set; }

        [Category("Non-Hard Fault Information")]
        [Description("POU Number")]
        [ReadOnly(true)]
        public UInt32 POUNumber { get; set; }

        [Category("Non-Hard Fault Information")]
        [Description("Fault position in POU")]
        [ReadOnly(true)]
        public UInt32 FaultPositionInPou { get; set; }
    }


    /// <summary>
    /// Holds one fault-log snapshot: a 18-byte header, seven hard-fault records, a 4-byte non-hard
    /// header, then seven non-hard records.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    [TypeVersionAttribute("11.0")]
    public class TechnicalSupportFaultLogEnhanced : CIPFile
    {
        #region members        

        /// <summary>
        /// Both arrays always have exactly seven entries. FromPacket fills all seven slots whatever
        /// NumberOfHardFault or NumberOfNonHardFault say.
        /// </summary>
        public HardFaultInformationEnhanced[] hardFaultInformationLogArray;
        public NonHardFaultInformationEnhanced[] nonHardFaultInformationLogArray;

        #endregion

        /// <summary>
        /// Parameterless constructor, needed for serialization, delegates with no device data.
        /// </summary>
        public TechnicalSupportFaultLogEnhanced()
            : this(null)
        {

        }


        public TechnicalSupportFaultLogEnhanced(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data data)
        : base(374 + 1, 70 + 260u, data)
        {
            ProcessorCatalogNumber = string.Empty;
            BootFWVersion = 0;
            OSFWVersion = 0;
            StartIndexForHardFault = 0;
            NumberOfHardFault = 0;
            StartIndexForNonHardFault = 0;
            NumberOfNonHardFault = 0;

            // The loops below only restate the struct defaults. The arrays must still be allocated
            // here, because FromPacket writes into existing slots and never creates them.
            hardFaultInformationLogArray = new HardFaultInformationEnhanced[7];

            for (var i = 0; i < 7; i++)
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

            
            nonHardFaultInformationLogArray = new NonHardFaultInformationEnhanced[7];

            for (var i = 0; i < 7; i++)
            {
                nonHardFaultInformationLogArray[i].ControllerMode = 0;
                nonHardFaultInformationLogArray[i].FaultCode = 0;
                nonHardFaultInformationLogArray[i].POUNumber = 0;
                nonHardFaultInformationLogArray[i].FaultPositionInPou = 0;
                nonHardFaultInformationLogArray[i].CRC = 0;
            }
        }

        #region Public Properties

        [Category("Technical Support Fault Log")]
        [Description("Processor Catalog Number")]
        [ReadOnly(true)]
        public String ProcessorCatalogNumber { get; set; }

        [Category("Technical Support Fault Log")]
        [Description("Boot firmware version")]
        [ReadOnly(true)]
        public UInt16 BootFWVersion { get; set; }

        [Category("Technical Support Fault Log")]
        [Description("OS firmware version")]
        [ReadOnly(true)]
        public UInt16 OSFWVersion { get; set; }

        [Category("Technical Support Fault Log")]
        [Description("Start index for hard fault")]
        [ReadOnly(true)]
        public UInt16 StartIndexForHardFault { get; set; }

        [Category("Technical Support Fault Log")]
        [Description("Number of hard fault")]
        [ReadOnly(true)]
        public UInt16 NumberOfHardFault { get; set; }
        [Category("Technical Support Fault Log")]
        [Description("Start index for non-hard fault")]
        [ReadOnly(true)]
        public UInt16 StartIndexForNonHardFault { get; set; }

        [Category("Technical Support Fault Log")]
        [Description("Number of hard fault")]
        [ReadOnly(true)]
        public UInt16 NumberOfNonHardFault { get; set; }

        [Category("Technical Support Fault Log")]
        [Description("Hard fault infromation")]
        [ReadOnly(true)]
        [TypeConverter(typeof (ExpandableObjectConverter))]
        public HardFaultInformationEnhanced[] HardFaultInformationLogArray
        {
            get { return hardFaultInformationLogArray; }
        }
        [Category("Technical Support Fault Log")]
        [Description("Non-Hard fault infromation")]
        [ReadOnly(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public NonHardFaultInformationEnhanced[] NonHardFaultInformationLogArray
        {
            get { return nonHardFaultInformationLogArray; }
        }

        #endregion
      

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_TechSupportFaultLogEnhanced;
        }

        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            throw new NotImplementedException();
        }

        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // Rejects null and any packet whose length differs from FileSize, so a short buffer
            // never reaches the reader part-way through a record.
            if (data == null || data.Count() != FileSize)
            {
                throw new ArgumentException();
            }
            
            using (MemoryStream ms = new MemoryStream(data))
            using (OptimusReader reader = new OptimusReader(ms, SuperTDB.Instance.IsBigEndianController))
            {
                // Fixed width of 10 chars. A shorter catalog number keeps its NUL padding until
                // PreXmlSerialization strips it.
                ProcessorCatalogNumber = new String(reader.ReadChars(10));
                BootFWVersion = reader.ReadUInt16();
                OSFWVersion = reader.ReadUInt16();
              
                StartIndexForHardFault = reader.ReadUInt16();
                NumberOfHardFault = reader.ReadUInt16();

                // Always reads seven records, even when NumberOfHardFault is smaller, so the
                // stream position stays aligned for the non-hard section.
                for (var i = 0; i < 7; i++)
                {
                    // Assigning through the property works because it returns the array itself.
                    // Array elements are variables, so each struct is changed in place. A
                    // copy-returning collection would not allow this.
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

                // This header sits after all hard-fault records, not at the start of the packet.
                StartIndexForNonHardFault = reader.ReadUInt16();
                NumberOfNonHardFault = reader.ReadUInt16();

                for (var i = 0; i < 7; i++)
                {
                    nonHardFaultInformationLogArray[i].ControllerMode = reader.ReadUInt16();
                    nonHardFaultInformationLogArray[i].FaultCode = reader.ReadUInt16();
                    nonHardFaultInformationLogArray[i].POUNumber = reader.ReadUInt32();
                    nonHardFaultInformationLogArray[i].FaultPositionInPou = reader.ReadUInt32();
                    nonHardFaultInformationLogArray[i].CRC = reader.ReadUInt16();                       
                }    
            }
        }

        public override void PreXmlSerialization()
        {
            base.PreXmlSerialization();

            // Drops NUL padding so the serialized catalog number holds only its visible
            // characters. A null ProcessorCatalogNumber would throw here.
            ProcessorCatalogNumber = ProcessorCatalogNumber.Replace("\0", String.Empty);
        }

        /// <summary>
        /// Hashes on base state only. This stays consistent with Equals, which can return true only
        /// when base.Equals does.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            Boolean isEqual = false;

            // Base equality must hold first. The arrays are then compared element by element with
            // each struct's default field-wise equality.
            if (base.Equals(obj))
            {
                var listObj = obj as TechnicalSupportFaultLogEnhanced;
                if (listObj != null)
                {
                    isEqual = ProcessorCatalogNumber == listObj.ProcessorCatalogNumber &&
                              BootFWVersion == listObj.BootFWVersion &&
                              OSFWVersion == listObj.OSFWVersion &&
                              StartIndexForHardFault == listObj.StartIndexForHardFault &&
                              NumberOfHardFault == listObj.NumberOfHardFault &&
                              StartIndexForNonHardFault == listObj.StartIndexForNonHardFault &&
                              NumberOfNonHardFault == listObj.NumberOfNonHardFault &&
                              hardFaultInformationLogArray.SequenceEqual(listObj.hardFaultInformationLogArray) &&
                              nonHardFaultInformationLogArray.SequenceEqual(listObj.nonHardFaultInformationLogArray);
                }
            }
            return isEqual;
        }

        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            // Only uploads are described. Any other direction returns null, so callers must handle
            // null.
            if (uploadDownloadType == eUploadDownload.Upload)
            {
                var gui = new List<Guid>
                {
                    SuperTDBConstants.GUID_Upload
                };

                return new UploadDownloadInfo(eUploadDownload.Upload, gui, 34);
            }

            return null;
        }
    }
}
