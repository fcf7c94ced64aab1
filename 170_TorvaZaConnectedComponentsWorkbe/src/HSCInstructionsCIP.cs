/*
 * Models the high speed counter instruction configuration held in a CIP file, and converts it to
 * and from the packed binary packets exchanged with the controller. HSCInstructionsCIP owns a list
 * of HSCInstructionInfo records, one per axis and keyed by SlotID, and each record owns its
 * HSCInstructionModeCounter entries. On upload, FromPacket reads a four-byte header and then has
 * each new record fill itself through FromPacketHSCData. On download, ToPacket writes the header,
 * then each record through ToPacketHSCDate, then default padding records. Both directions take
 * byte order from SuperTDB.Instance.IsBigEndianController, so a packet must be read with the same
 * setting it was written with.
 */
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// Holds one axis entry: its slot, its application mode and the per-counter settings that the
    /// packet methods index at positions 0 and 1.
    /// </summary>
    [Serializable]
    public class HSCInstructionInfo
    {
        [NonSerialized]
        private const int CounterNumber = 2;
        public eMotionHscMode HSCApplicationMode { get; set; }
        /// <summary>
        /// The packet methods index entries 0 and 1 directly, so this list must hold at least two
        /// counters before FromPacketHSCData or ToPacketHSCDate runs, or an
        /// ArgumentOutOfRangeException is thrown.
        /// </summary>
        public List<HSCInstructionModeCounter> HscInstructionModeCounters
        {
            get { return _hscInstructionModeCounters;}
            set { _hscInstructionModeCounters = value;}
        }
        private List<HSCInstructionModeCounter> _hscInstructionModeCounters = new List<HSCInstructionModeCounter>();
        /// <summary>
        /// Leaves the counter list empty; FromPacket adds both counters itself before reading into
        /// an instance made this way.
        /// </summary>
        public HSCInstructionInfo() { }

        /// <summary>
        /// Only HSCCounting mode gets its two default counters. Any other mode leaves the list
        /// empty, so ToPacketHSCDate cannot write such a record until counters are added.
        /// </summary>
        public HSCInstructionInfo(ushort hscAxisId, eMotionHscMode hscMode)
        {
            SlotID = hscAxisId;
            HSCApplicationMode = hscMode;
            HscInstructionModeCounters = new List<HSCInstructionModeCounter>();
            if (hscMode == eMotionHscMode.HSCCounting)
            {
                InitializeCounters();
            }   
        }

        /// <summary>
        /// Works like the other constructor but fixes SlotID at 0; ToPacketFileData uses this form
        /// to build its padding records.
        /// </summary>
        public HSCInstructionInfo(eMotionHscMode hscMode) 
        {

            SlotID = 0;
            HSCApplicationMode = hscMode;
            HscInstructionModeCounters = new List<HSCInstructionModeCounter>();
            if (hscMode == eMotionHscMode.HSCCounting)
            {
                InitializeCounters();
            }   
        }

        /// <summary>
        /// Creates counters with Id 0 and 1, and DefaultSet picks each counter's default Mode from
        /// its Id.
        /// </summary>
        private void InitializeCounters()
        {
            for (int i = 0; i < CounterNumber; i++)
            {
                HSCInstructionModeCounter m = new HSCInstructionModeCounter(i);
                HscInstructionModeCounters.Add(m);
            }    
        }

        public ushort SlotID { get; set; }

        /// <summary>
        /// Reads one 26-byte record into hscInfo: a header word, then for each counter a flag word,
        /// a 16-bit pulse count and two 32-bit values. Field order and bit positions mirror
        /// ToPacketHSCDate exactly, so a change on one side needs the same change on the other.
        /// </summary>
        public void FromPacketHSCData(OptimusReader reader, HSCInstructionInfo hscInfo)
        {
            UInt16 modeHscInfo = reader.ReadUInt16();
            // Bits 4 to 7 carry the mode plus one, so a stored 1 becomes enum value 0. Bits 0 to 3
            // give the slot, and bits 8 to 11 hold both counters' user units, two bits each.
            hscInfo.HSCApplicationMode = (eMotionHscMode)(BitMath.Bits(modeHscInfo,4,7)-1);
            hscInfo.SlotID = BitMath.Bits(modeHscInfo, 0, 3);
            hscInfo.HscInstructionModeCounters[0].UserUnitValue = (UserUnitMode)(byte)BitMath.Bits(modeHscInfo, 8,9);
            hscInfo.HscInstructionModeCounters[1].UserUnitValue = (UserUnitMode)(byte)BitMath.Bits(modeHscInfo,10,11);       

            UInt16 modeHsc0Info = reader.ReadUInt16();
            // Bits 0 to 4 are the counter mode. Bits 5 to 11 are single-bit flags, each turned
            // into 0 or 1 and cast to its enum, so every flag enum is read as value 0 when its bit
            // is clear and 1 when it is set.
            hscInfo.HscInstructionModeCounters[0].Mode = BitMath.Bits(modeHsc0Info, 0, 4);
            hscInfo.HscInstructionModeCounters[0].TouchProbe = (TPMode)(byte)Convert.ToUInt16(BitMath.BitIsSet(modeHsc0Info, 5));
            hscInfo.HscInstructionModeCounters[0].Preset = (PresetMode)(byte)Convert.ToUInt16(BitMath.BitIsSet(modeHsc0Info, 6));
            hscInfo.HscInstructionModeCounters[0].Hold = (HoldMode)(byte)Convert.ToUInt16(BitMath.BitIsSet(modeHsc0Info, 7));
            hscInfo.HscInstructionModeCounters[0].RingOrLinear = (CounterType)(byte)Convert.ToUInt16(BitMath.BitIsSet(modeHsc0Info, 8));
            hscInfo.HscInstructionModeCounters[0].InvertZInput = (InvertZInputMode)(byte)Convert.ToInt16(BitMath.BitIsSet(modeHsc0Info, 9));
            hscInfo.HscInstructionModeCounters[0].Dinh = (DinhMode)(byte)Convert.ToUInt16(BitMath.BitIsSet(modeHsc0Info, 10));
            hscInfo.HscInstructionModeCounters[0].Dinv = (DinvMode)(byte)Convert.ToUInt16(BitMath.BitIsSet(modeHsc0Info, 11));
            hscInfo.HscInstructionModeCounters[0].NumberOfPulse = reader.ReadUInt16();
            hscInfo.HscInstructionModeCounters[0].TimePeriod = reader.ReadUInt32();
            hscInfo.HscInstructionModeCounters[0].PulsePerUserUnit = reader.ReadUInt32();

            // The second counter's block follows the first with the same layout.
            UInt16 modeHsc1Info = reader.ReadUInt16();
            hscInfo.HscInstructionModeCounters[1].Mode = BitMath.Bits(modeHsc1Info, 0, 4);
            hscInfo.HscInstructionModeCounters[1].TouchProbe = (TPMode)(byte)Convert.ToUInt16(BitMath.BitIsSet(modeHsc1Info, 5));
            hscInfo.HscInstructionModeCounters[1].Preset = (PresetMode)(byte)Convert.ToUInt16(BitMath.BitIsSet(modeHsc1Info, 6));
            hscInfo.HscInstructionModeCounters[1].Hold = (HoldMode)(byte)Convert.ToUInt16(BitMath.BitIsSet(modeHsc1Info, 7));
            hscInfo.HscInstructionModeCounters[1].RingOrLinear = (CounterType)(byte)Convert.ToUInt16(BitMath.BitIsSet(modeHsc1Info, 8));
            hscInfo.HscInstructionModeCounters[1].InvertZInput = (InvertZInputMode)(byte)Convert.ToInt16(BitMath.BitIsSet(modeHsc1Info, 9));
            hscInfo.HscInstructionModeCounters[1].Dinh = (DinhMode)(byte)Convert.ToUInt16(BitMath.BitIsSet(modeHsc1Info, 10));
            hscInfo.HscInstructionModeCounters[1].Dinv = (DinvMode)(byte)Convert.ToUInt16(BitMath.BitIsSet(modeHsc1Info, 11));
            hscInfo.HscInstructionModeCounters[1].NumberOfPulse = reader.ReadUInt16();
            hscInfo.HscInstructionModeCounters[1].TimePeriod = reader.ReadUInt32();
            hscInfo.HscInstructionModeCounters[1].PulsePerUserUnit = reader.ReadUInt32();
        }

        /// <summary>
        /// Writes hscInfo in the same layout that FromPacketHSCData reads, taking the counter data
        /// from entries 0 and 1.
        /// </summary>
        public void ToPacketHSCDate(OptimusWriter writer, HSCInstructionInfo hscInfo)
        {
            // Addition binds tighter than shift, so the mode is written as (mode + 1) << 4. For
            // example, slot 2, mode value 0 and both user units 0 give 0x0012. The slot and the
            // mode plus one must each fit in four bits, and each user unit in two, or they spill
            // into neighbouring fields. A result above 65535 makes Convert.ToUInt16 throw
            // OverflowException.
            UInt16 modeHscInfo = Convert.ToUInt16(Convert.ToUInt16(hscInfo.HscInstructionModeCounters[1].UserUnitValue) << 10 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[0].UserUnitValue) << 8 | Convert.ToUInt16(hscInfo.HSCApplicationMode) + 1 << 4 | Convert.ToUInt16(hscInfo.SlotID));
            writer.Add(modeHscInfo);
            // Mode takes bits 0 to 4, so values above 31 overlap the TouchProbe bit. Each flag is
            // placed at the bit that FromPacketHSCData tests.
            UInt16 modeHsc0Info = Convert.ToUInt16(Convert.ToUInt16(hscInfo.HscInstructionModeCounters[0].Dinv) << 11 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[0].Dinh) << 10 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[0].InvertZInput) << 9 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[0].RingOrLinear) << 8 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[0].Hold) << 7 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[0].Preset) << 6 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[0].TouchProbe) << 5 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[0].Mode));
            writer.Add(modeHsc0Info);
            // NumberOfPulse is a uint, but only 16 bits are sent; above 65535, Convert.ToUInt16
            // throws OverflowException instead of truncating.
            UInt16 hsc0PulseNumber = Convert.ToUInt16(hscInfo.HscInstructionModeCounters[0].NumberOfPulse);
            writer.Add(hsc0PulseNumber);
            UInt32 hsc0TimePeriod = Convert.ToUInt32(hscInfo.HscInstructionModeCounters[0].TimePeriod);
            writer.Add(hsc0TimePeriod);
            UInt32 hsc0UserPuslePerUnit = Convert.ToUInt32(hscInfo.HscInstructionModeCounters[0].PulsePerUserUnit);
            writer.Add(hsc0UserPuslePerUnit);
            // Same packing for the second counter.
            UInt16 modeHsc1Info = Convert.ToUInt16(Convert.ToUInt16(hscInfo.HscInstructionModeCounters[1].Dinv) << 11 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[1].Dinh) << 10 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[1].InvertZInput) << 9 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[1].RingOrLinear) << 8 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[1].Hold) << 7 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[1].Preset) << 6 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[1].TouchProbe) << 5 | Convert.ToUInt16(hscInfo.HscInstructionModeCounters[1].Mode));
            writer.Add(modeHsc1Info);
            UInt16 hsc1PulseNumber = Convert.ToUInt16(hscInfo.HscInstructionModeCounters[1].NumberOfPulse);
            writer.Add(hsc1PulseNumber);
            UInt32 hsc1TiePeriod = Convert.ToUInt32(hscInfo.HscInstructionModeCounters[1].TimePeriod);
            writer.Add(hsc1TiePeriod);
            UInt32 hsc1UserPuslePerUnit = Convert.ToUInt32(hscInfo.HscInstructionModeCounters[1].PulsePerUserUnit);
            writer.Add(hsc1UserPuslePerUnit);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;  
            }
            bool ret = false;
            if (base.Equals(obj))  
            {
                HSCInstructionInfo hscInstructionInfo = obj as HSCInstructionInfo;
                if (hscInstructionInfo != null)
                {
                    ret = this.SlotID == hscInstructionInfo.SlotID && this.HSCApplicationMode == hscInstructionInfo.HSCApplicationMode;
                }  
            }

            return ret;
        }
    }

    /// <summary>
    /// Settings for a single counter; an Id of 0 or 1 decides which default mode DefaultSet
    /// applies.
    /// </summary>
    [Serializable]
    public class HSCInstructionModeCounter
    {
        /// <summary>
        /// These initial values only hold for counters made by the parameterless constructor; the
        /// index constructor replaces them through DefaultSet.
        /// </summary>
        private uint mode;
        private uint numberOfPulse = 1;
        private uint timePeriod = 10000;
        private uint pulsePerUserUnit = 1;
        public HSCInstructionModeCounter() { }
        public HSCInstructionModeCounter(int index)
        {
            Id = index;
            DefaultSet();
        }
        public int Id { get; set; }
        public uint Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        public CounterType RingOrLinear { get; set; }
        public InvertZInputMode InvertZInput { get; set; }
        public TPMode TouchProbe { get; set; }
        public HoldMode Hold { get; set; }
        public PresetMode Preset { get; set; }
        public DinvMode Dinv { get; set; }
        public DinhMode Dinh { get; set; }
        public UserUnitMode UserUnitValue { get; set; }
        public uint NumberOfPulse
        {
            get { return numberOfPulse; }
            set {numberOfPulse = value; }
        }
        public uint TimePeriod
        {
            get { return timePeriod; }
            set { timePeriod = value; }
        }
        public uint PulsePerUserUnit
        {
            get { return pulsePerUserUnit; }
            set { pulsePerUserUnit = value; }
        }
        public bool IsCounterWork { get; set; }
        /// <summary>
        /// Restores every setting to its default: Ring counting, each optional input mode set to
        /// Disable, UserUnitMode.Unitmm, and PPICDConstants values for timing and pulses. Id 0 gets
        /// the counter-0 mode, and any other Id gets the counter-1 mode.
        /// </summary>
        public void DefaultSet()
        {
            Mode = Id == 0 ? PPICDConstants.HscInstructionDefaultCounter0Mode :PPICDConstants.HscInstructionDefaultCounter1Mode;
            IsCounterWork = true;
            RingOrLinear = CounterType.Ring;
            InvertZInput = InvertZInputMode.Disable;
            TouchProbe = TPMode.Disable;
            Preset = PresetMode.Disable;
            Hold = HoldMode.Disable;
            Dinh = DinhMode.Disable;
            Dinv = DinvMode.Disable;
            UserUnitValue = UserUnitMode.Unitmm;
            TimePeriod = PPICDConstants.HscInstructionCounterDefaultTimePerid;
            PulsePerUserUnit = PPICDConstants.HscInstructionCounterDefaultPulsePerUserUnit;
            NumberOfPulse = PPICDConstants.HscInstructionCounterDefaultNumberofPulse;
        }
    }

    /// <summary>
    /// Class to handle uploading and downloading Hsc Instruction information.
    /// </summary>
    [Serializable]
    [TorvaZa.ConnectedComponentsWorkbench.Utilities.TypeVersion("11.0")]
    public class HSCInstructionsCIP : CIPFile
    {
        /// <summary>
        /// FirstHscOffset and WordsPerHsc count words, and BytePerWord turns their sum into bytes
        /// for FileSize.
        /// </summary>
        [NonSerialized]
        private const int BytePerWord = 2;
        [NonSerialized]
        private const UInt16 FirstHscOffset = 2;
        [NonSerialized]
        private const UInt16 WordsPerHsc = 3;
        /// <summary>
        /// The revision bytes are read from the controller on upload, and ToPacketFileData resets
        /// both to 1 before writing.
        /// </summary>
        private byte majorRevision;
        private byte minorRevision;
        /// <summary>
        /// Chains to the data constructor with a null IMicro800Data.
        /// </summary>
        public HSCInstructionsCIP()
            :this((IMicro800Data)null)
        {
        }
        private List<HSCInstructionInfo> hscInstructionInfos = new List<HSCInstructionInfo>();

        /// <summary>
        /// Field initializers run before this body, so the list is still empty here: HscNum becomes
        /// 0 and FileSize becomes (2 + 0 * 3) * 2 = 4 bytes.
        /// </summary>
        public HSCInstructionsCIP(IMicro800Data data)
            : base(373, 67u, data)
        {
            HscNum = Convert.ToUInt16(HscInstructionInfos.Count);
            FileSize = (FirstHscOffset + Convert.ToUInt32(HscNum * WordsPerHsc))*BytePerWord;
        }

        /// <summary>
        /// Set from the packet on upload and recomputed from the list count on download, so it can
        /// differ from HscInstructionInfos.Count between those calls.
        /// </summary>
        public UInt16 HscNum { get; set; } 
        public List<HSCInstructionInfo> HscInstructionInfos { get { return hscInstructionInfos; }}

        public override string GetDescription()
        {
            return "High Speed Counter Instructions Mode Configuration";
        }

        /// <summary>
        /// The packet layout is a 16-bit record count, then major and minor revision bytes, then
        /// that many records. Existing entries are cleared first, so an upload replaces the list
        /// instead of appending to it.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            using (MemoryStream ms = new MemoryStream(data))
            {
                using (OptimusReader reader = new OptimusReader(ms, SuperTDB.Instance.IsBigEndianController))
                {
                   
                    HscNum = reader.ReadUInt16();    
                    majorRevision = reader.ReadByte();
                    minorRevision = reader.ReadByte();
                    if (hscInstructionInfos == null)
                    {
                        hscInstructionInfos = new List<HSCInstructionInfo>();
                    }
                    else
                    {
                        hscInstructionInfos.Clear();
                    }

                    // Each record gets two fresh default counters before reading, because
                    // FromPacketHSCData writes to indexes 0 and 1. A count of 0 leaves the list
                    // empty.
                    for (int i = 0; i < HscNum; ++i)
                    {
                        HSCInstructionInfo hscInfo = new HSCInstructionInfo();
                        hscInfo.HscInstructionModeCounters.Add(new HSCInstructionModeCounter(0));
                        hscInfo.HscInstructionModeCounters.Add(new HSCInstructionModeCounter(1));
                        hscInfo.FromPacketHSCData(reader, hscInfo);
                        HscInstructionInfos.Add(hscInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the download packet in a fresh writer with the controller's byte order and
        /// returns its bytes.
        /// </summary>
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            OptimusWriter writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);

            ToPacketFileData(writer);

            return writer.Data.ToArray();
        }

        /// <summary>
        /// The header count is the real list size, but the body always carries at least five
        /// records: after the real ones, default records with SlotID 0 fill the gap. For example,
        /// two axes give a count of 2 followed by five 26-byte records, and more than five axes get
        /// no padding.
        /// </summary>
        private void ToPacketFileData(OptimusWriter writer)
        {
            HscNum = Convert.ToUInt16(HscInstructionInfos.Count);
            writer.Add(HscNum);
            // The revision is always written as 1.1, whatever was uploaded.
            majorRevision = Convert.ToByte(1);
            minorRevision = Convert.ToByte(1);
            writer.Add(majorRevision);
            writer.Add(minorRevision);
            foreach (var hscInfo in HscInstructionInfos)
            {
                hscInfo.ToPacketHSCDate(writer, hscInfo);
            }
            for (int i = hscInstructionInfos.Count; i < 5; i++)
            {
                // Padding records use HSCCounting so that they carry the two counters
                // ToPacketHSCDate indexes.
                HSCInstructionInfo m = new HSCInstructionInfo(eMotionHscMode.HSCCounting);
                m.ToPacketHSCDate(writer, m);
            }
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_HSCInstructionCIP;
        }

        /// <summary>
        /// Download and upload each report their own service GUID; the value 29 is the same for
        /// both.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Download)
            {
                return new UploadDownloadInfo(eUploadDownload.Download, new List<Guid> { SuperTDBConstants.GUID_Download }, 29);
            }
            return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Upload }, 29);            
        }

        /// <summary>
        /// Slot numbers are stored one higher than slotId, so slotId 0 maps to SlotID 1. An
        /// existing entry for that SlotID is kept unchanged, and hscMode is then ignored. A slotId
        /// below -1 makes Convert.ToUInt16 throw OverflowException.
        /// </summary>
        public void AddHscAxis(int slotId, eMotionHscMode hscMode)
        {
            UInt16 axisId = Convert.ToUInt16(slotId + 1);
            HSCInstructionInfo hscAxis = hscInstructionInfos.FirstOrDefault(hscInfo => hscInfo.SlotID == axisId);
            if (hscAxis == null)
            {
                hscAxis = new HSCInstructionInfo(axisId, hscMode);
                hscInstructionInfos.Add(hscAxis);
            }
        }
        /// <summary>
        /// Unlike the slot overload, this adds without checking for an entry with the same SlotID,
        /// so duplicate slots can occur.
        /// </summary>
        public void AddHscAxis(HSCInstructionInfo hscInstructionInfo)
        {
            if (hscInstructionInfos != null && hscInstructionInfo != null)
            {
                hscInstructionInfos.Add(hscInstructionInfo);
            }
        }

        /// <summary>
        /// Uses the same slotId + 1 mapping as AddHscAxis and removes only the first match; a slot
        /// with no entry is ignored.
        /// </summary>
        public void RemoveHscAxis(int slotId)
        {
            UInt16 axisId = Convert.ToUInt16(slotId + 1);
            HSCInstructionInfo hscAxis = hscInstructionInfos.FirstOrDefault(hscInfo => hscInfo.SlotID == axisId);
            if (hscAxis != null)
            {
                hscInstructionInfos.Remove(hscAxis);
            }
        }

        /// <summary>
        /// List.Remove drops the first entry that HSCInstructionInfo's Equals override matches, and
        /// does nothing if none matches.
        /// </summary>
        public void RemoveHscAxis(HSCInstructionInfo hscInstructionInfo)
        {
            if (hscInstructionInfos != null && hscInstructionInfo != null)
            {
                hscInstructionInfos.Remove(hscInstructionInfo);
            }
        }
    }
}
