/*
 * Holds the feedback-axis motion configuration and converts it to and from a byte packet made of
 * 16-bit big-endian words. The FBMotionTDB table gives each field's word offset, bit offset and
 * length. In the packet, header values fill words 0 to 2. From word 4 comes a two-word entry per
 * axis holding its logical id and the word offset of its block, and the per-axis config blocks
 * follow. ToPacket writes the header first because that step refreshes FBAxisNum, which the offset
 * math reads, and FromPacket reads the header to learn how many axes to parse. The axis list can
 * also be edited directly, with lookups by logical id or by case-insensitive name.
 */
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.Micro800.Motion;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable()]
    [TypeVersion("9.0")]
    public class CIPFBMotion : CIPFile
    {
        /// <summary>
        /// Offsets from the table are in 16-bit words and are multiplied by BytePerWord to index
        /// the byte array.
        /// </summary>
        [NonSerialized()]
        private const int BytePerWord = 2;
        /// <summary>
        /// Word index where the per-axis header entries begin; words 0 to 2 carry the file header
        /// and word 3 is never written, so it stays zero.
        /// </summary>
        [NonSerialized()]
        private const ushort FirstAxisOffsetAddress = 4;
        /// <summary>
        /// Each axis header entry is two words (logical id, block offset); the byte-level writer
        /// also receives it as a count of 2 bytes, one word.
        /// </summary>
        [NonSerialized()]
        private const int HeaderItemSize = 2;
        /// <summary>
        /// Not serialized, so after deserialization it is null and the property below fetches the
        /// shared table from SuperTDB again on first use.
        /// </summary>
        [NonSerialized()]
        private FBMotionTDB fb_motionTDB;
        public FBMotionTDB FBMotionTDB
        {
            get
            {
                if (fb_motionTDB == null)
                {
                    fb_motionTDB = SuperTDB.Instance.FBMotion;
                }
                return fb_motionTDB;
            }
        }

        public string Target { get; set; }
        public string SWVersion { get; set; }
        public string McTDBVersion { get; set; }
        public string InstanceID { get; set; }
        public string FWVersion { get; set; }
        /// <summary>
        /// Axis count as carried in the packet header; ToPacketFileHeader resets it from the list,
        /// and FromPacket uses it as its loop bound.
        /// </summary>
        public ushort FBAxisNum { get; set; }
        /// <summary>
        /// Held as "major.minor"; ToPacketFileHeader needs each part to parse into a byte.
        /// </summary>
        public string McCfgVersion { get; set; }
        public ushort McEngInterval { get; set; }
        private List<FBAxis> configuredFBAxis = new List<FBAxis>();
        public List<FBAxis> ConfiguredFBAxis
        {
            get { return configuredFBAxis; }
        }

        public CIPFBMotion() : this(null, null) { }

        public CIPFBMotion(FBMotionTDB fbMotion) : this(fbMotion, null) { }

        public CIPFBMotion(FBMotionTDB fbMotion, IMicro800Data data)
            : base(347, 22u, data)
        {
            // Without a table the properties stay unset and FileSize is not computed; McCfgVersion
            // must then be set before ToPacket can run.
            if (fbMotion == null)
            {
                return;
            }
            // Header size in words: the 4 leading words plus a 2-word entry for each of NumUPM
            // axes.
            UInt32 headerContentsInBytes = FirstAxisOffsetAddress + Convert.ToUInt32((SuperTDB.Instance.NumUPM * HeaderItemSize));
            // FileSize in bytes covers the header and NumUPM config blocks of _CfgDataSize words
            // each; e.g. NumUPM 2 and size 30 give (4 + 4 + 60) * 2 = 136.
            this.FileSize = (headerContentsInBytes + Convert.ToUInt32((SuperTDB.Instance.NumUPM * Convert.ToUInt32(fbMotion._CfgDataSize.Value)))) * 2;
            fb_motionTDB = fbMotion;

            Target = fb_motionTDB.Target;
            SWVersion = fb_motionTDB.SWVersion;
            McTDBVersion = fb_motionTDB.McTDBVersion;
            InstanceID = fb_motionTDB.InstanceID;
            FWVersion = fb_motionTDB.FWOSVersion;
            // The list is still empty at this point, so this is 0 until axes are added and
            // ToPacket recounts.
            FBAxisNum = Convert.ToUInt16(ConfiguredFBAxis.Count);
            McCfgVersion = fb_motionTDB._McCfgVersion.Value;
            // Takes the table's default interval, not a value read from a device.
            McEngInterval = Convert.ToUInt16(fb_motionTDB._McEngInterval.Def);
        }

        /// <summary>
        /// After the base class finishes its own post-load work, passes this file to each
        /// deserialized axis.
        /// </summary>
        public override void PostXmlDeserialization()
        {
            base.PostXmlDeserialization();
            foreach (var fbAxis in configuredFBAxis)
            {
                fbAxis.PostXmlDeserialization(this);
            }
        }

        /// <summary>
        /// Both directions use one GUID from SuperTDBConstants and the same value 25; only the
        /// direction and the GUID differ.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Download)
            {
                return (new UploadDownloadInfo(eUploadDownload.Download, new List<Guid> { SuperTDBConstants.GUID_Download }, 25));
            }
            else
            {
                return (new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Upload }, 25));
            }
        }

        public override string GetDescription()
        {
            return "Feedback Motion Configuration";
        }


        /// <summary>
        /// Buffer length in bytes sizes every axis with the table's _CfgDataSize, while the
        /// per-axis offsets use each axis's own CfgDataSize, so the two have to agree for the
        /// blocks to fit. A fresh array is needed because the writers OR bytes in and rely on zeros
        /// underneath.
        /// </summary>
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            byte[] data = new byte[(FirstAxisOffsetAddress + configuredFBAxis.Count() * HeaderItemSize + Convert.ToUInt16(FBMotionTDB._CfgDataSize.Value) * configuredFBAxis.Count()) * BytePerWord];
            // Has to run before the loop: it sets FBAxisNum, which ToPacketFBAxisDataHeader uses
            // to put the first config block after all header entries.
            ToPacketFileHeader(data);
            ushort axisOffset = 0;
            for (int i = 0; i < configuredFBAxis.Count(); i++)
            {
                // Fills axisOffset with this axis's block start, which the config writer then uses
                // as its base.
                ToPacketFBAxisDataHeader(data, i, ref axisOffset);
                ToPacketFBAxisConfigData(data, i, axisOffset);
            }
            return data;
        }

        /// <summary>
        /// Replaces the whole axis list with the packet's contents. Each block is located through
        /// the offset stored in its header entry rather than a recomputed one.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // Header first, since it sets FBAxisNum, the loop bound below.
            FromPacketFileHeader(data);
            if (configuredFBAxis == null)
            {
                configuredFBAxis = new List<FBAxis>();
            }
            else
            {
                configuredFBAxis.Clear();
            }
            ushort axisOffset = 0;
            for (int i = 0; i < FBAxisNum; i++)
            {
                FBAxis fbAxis = new FBAxis(this);
                FromPacketFBAxisDataHeader(data, i, fbAxis, ref axisOffset);
                FromPacketFBAxisConfigData(data, fbAxis, axisOffset);
                configuredFBAxis.Add(fbAxis);
            }
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_CIPFBMotion;
        }

        private void FromPacketFileHeader(byte[] data)
        {
            // Bytes 0 and 1 hold the count, high byte first.
            FBAxisNum = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 0));
            // Byte 3 holds the major part and byte 2 the minor, as ToPacketFileHeader writes them.
            McCfgVersion = string.Format("{0}.{1}", data[3], data[2]);
            // Bytes 4 and 5; bytes 6 and 7 (word 3) are not read.
            McEngInterval = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, 4));
        }

        /// <summary>
        /// The entry for axis i sits at words 4 + 2i and 5 + 2i; e.g. axis 1 reads its logical id
        /// from bytes 12-13 and its block offset, in words, from bytes 14-15.
        /// </summary>
        private void FromPacketFBAxisDataHeader(byte[] data, int axisIndex, FBAxis fbAxis, ref ushort axisOffset)
        {
            int dataItemOffset = (FirstAxisOffsetAddress + axisIndex * 2) * BytePerWord;
            fbAxis.LogicalAxisId = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, dataItemOffset));
            dataItemOffset = (FirstAxisOffsetAddress + (axisIndex * 2) + 1) * BytePerWord;
            axisOffset = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, dataItemOffset));
        }

        /// <summary>
        /// Each field's byte position is (table WordOffset + axisOffset) * 2. Whole words and
        /// floats are byte-swapped, and packed fields go through ReadFromBit with the table's bit
        /// offset and length. The first table access goes through the FBMotionTDB property, which
        /// fills fb_motionTDB for the later direct field uses.
        /// </summary>
        private void FromPacketFBAxisConfigData(byte[] data, FBAxis fbAxis, ushort axisOffset)
        {
            int dataItemOffset = (FBMotionTDB._CfgDataSize.WordOffset + axisOffset) * BytePerWord;
            // Kept as text; the ToPacket helpers parse it back into a number to size and place
            // blocks.
            fbAxis.CfgDataSize = BigEndian.SwapUInt16(BitConverter.ToUInt16(data, dataItemOffset)).ToString();
            dataItemOffset = (fb_motionTDB._MotionAxisPhysicalID._ModuleType.WordOffset + axisOffset) * BytePerWord;
            // The physical id is read as four separate bit fields, while ToPacketFBAxisConfigData
            // writes it back as one whole word at word 1 of the block.
            fbAxis.PhysicalId.ModuleType = ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._MotionAxisPhysicalID._ModuleType.BitOffset, fb_motionTDB._MotionAxisPhysicalID._ModuleType.BitLength);
            dataItemOffset = (fb_motionTDB._MotionAxisPhysicalID._SlotNumber.WordOffset + axisOffset) * BytePerWord;
            fbAxis.PhysicalId.SlotNumber = ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._MotionAxisPhysicalID._SlotNumber.BitOffset, fb_motionTDB._MotionAxisPhysicalID._SlotNumber.BitLength);
            dataItemOffset = (fb_motionTDB._MotionAxisPhysicalID._AxisType.WordOffset + axisOffset) * BytePerWord;
            fbAxis.PhysicalId.AxisType = ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._MotionAxisPhysicalID._AxisType.BitOffset, fb_motionTDB._MotionAxisPhysicalID._AxisType.BitLength);
            dataItemOffset = (fb_motionTDB._MotionAxisPhysicalID._ChannelNumber.WordOffset + axisOffset) * BytePerWord;
            fbAxis.PhysicalId.ChannelNumber = ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._MotionAxisPhysicalID._ChannelNumber.BitOffset, fb_motionTDB._MotionAxisPhysicalID._ChannelNumber.BitLength);
            dataItemOffset = (fb_motionTDB._ActivationFlag.WordOffset + axisOffset) * BytePerWord;
            fbAxis.AxisActivationFlag = Convert.ToBoolean(ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._ActivationFlag.BitOffset, fb_motionTDB._ActivationFlag.BitLength));
            dataItemOffset = (fb_motionTDB._AxisPair._Flag.WordOffset + axisOffset) * BytePerWord;
            fbAxis.PairingFlag = Convert.ToBoolean(ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._AxisPair._Flag.BitOffset, fb_motionTDB._AxisPair._Flag.BitLength));
            dataItemOffset = (fb_motionTDB._AxisPair._PTOAxisID.WordOffset + axisOffset) * BytePerWord;
            fbAxis.PairedPtoID = ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._AxisPair._PTOAxisID.BitOffset, fb_motionTDB._AxisPair._PTOAxisID.BitLength);
            dataItemOffset = (fb_motionTDB._DefaultCountingMode.WordOffset + axisOffset) * BytePerWord;
            // Counting mode fills a whole word, so it is swapped and cast rather than
            // bit-extracted.
            fbAxis.CountingMode = (CountingMode)BigEndian.SwapUInt16(BitConverter.ToUInt16(data, dataItemOffset));
            dataItemOffset = (fb_motionTDB._ZSignal._TouchProbeInUse.WordOffset + axisOffset) * BytePerWord;
            fbAxis.TouchProEn = (UseSelection)ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._ZSignal._TouchProbeInUse.BitOffset, fb_motionTDB._ZSignal._TouchProbeInUse.BitLength);
            dataItemOffset = (fb_motionTDB._ZSignal._TouchProbeActiveLevel.WordOffset + axisOffset) * BytePerWord;
            fbAxis.ActivationLevelTouchProb = (ActiveLevel)ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._ZSignal._TouchProbeActiveLevel.BitOffset, fb_motionTDB._ZSignal._TouchProbeActiveLevel.BitLength);
            dataItemOffset = (FBMotionTDB._UserPositionUnit.WordOffset + axisOffset) * BytePerWord;
            // Fixed-width ASCII field of WordLength words; unused bytes are zero in packets built
            // by ToPacket, and the next line trims them.
            fbAxis.UserPositionUnit = Encoding.ASCII.GetString(data, dataItemOffset, FBMotionTDB._UserPositionUnit.WordLength * BytePerWord);
            fbAxis.UserPositionUnit = fbAxis.UserPositionUnit.TrimEnd('\0');
            dataItemOffset = (fb_motionTDB._SWLimit._UpperFlag.WordOffset + axisOffset) * BytePerWord;
            fbAxis.UpperSoftLimitFlag = (SELDALOR.Micro800.Motion.SoftwareLimitUse)ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._SWLimit._UpperFlag.BitOffset, fb_motionTDB._SWLimit._UpperFlag.BitLength);
            dataItemOffset = (fb_motionTDB._SWLimit._LowerFlag.WordOffset + axisOffset) * BytePerWord;
            fbAxis.LowerSoftLimitFlag = (SELDALOR.Micro800.Motion.SoftwareLimitUse)ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._SWLimit._LowerFlag.BitOffset, fb_motionTDB._SWLimit._LowerFlag.BitLength);
            dataItemOffset = (FBMotionTDB._StepsPerRev.WordOffset + axisOffset) * BytePerWord;
            // Floats span two words each and are swapped from big-endian after BitConverter reads
            // them.
            fbAxis.StepsPerRev = BigEndian.SwapSingle(BitConverter.ToSingle(data, dataItemOffset));
            dataItemOffset = (FBMotionTDB._TravelPerRev.WordOffset + axisOffset) * BytePerWord;
            fbAxis.TravelPerRev = BigEndian.SwapSingle(BitConverter.ToSingle(data, dataItemOffset));
            dataItemOffset = (FBMotionTDB._UpperSWLimValue.WordOffset + axisOffset) * BytePerWord;
            fbAxis.UpperSWLimitValue = BigEndian.SwapSingle(BitConverter.ToSingle(data, dataItemOffset));
            dataItemOffset = (FBMotionTDB._LowerSWLimValue.WordOffset + axisOffset) * BytePerWord;
            fbAxis.LowerSWLimitValue = BigEndian.SwapSingle(BitConverter.ToSingle(data, dataItemOffset));
            dataItemOffset = (FBMotionTDB._UpperRotarySetting.WordOffset + axisOffset) * BytePerWord;
            fbAxis.UpperRotarySetting = BigEndian.SwapSingle(BitConverter.ToSingle(data, dataItemOffset));
            dataItemOffset = (FBMotionTDB._LowerRotarySetting.WordOffset + axisOffset) * BytePerWord;
            fbAxis.LowerRotarySetting = BigEndian.SwapSingle(BitConverter.ToSingle(data, dataItemOffset));
            dataItemOffset = (fb_motionTDB._LinearMode._Mode.WordOffset + axisOffset) * BytePerWord;
            // RotaryMode is read from the table's _LinearMode._Mode field.
            fbAxis.RotaryMode = (SELDALOR.Micro800.Motion.RotaryMode)ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._LinearMode._Mode.BitOffset, fb_motionTDB._LinearMode._Mode.BitLength);
            dataItemOffset = (fb_motionTDB._NumberOfPLSConfiguration.WordOffset + axisOffset) * BytePerWord;
            fbAxis.NumberOfPLSConfiguration = (ushort)ReadFromBit(BitConverter.ToUInt16(data, dataItemOffset), fb_motionTDB._NumberOfPLSConfiguration.BitOffset, fb_motionTDB._NumberOfPLSConfiguration.BitLength);
        }

        private void ToPacketFileHeader(byte[] data)
        {
            // Recounts from the list so the header and the offsets match the axes being written.
            FBAxisNum = Convert.ToUInt16(configuredFBAxis.Count());
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(FBAxisNum)), 0, 2);
            // McCfgVersion needs at least two dot-separated parts, each 0 to 255, or the indexing
            // or Convert.ToByte throws; a null version throws as well.
            string[] mcCfgVersion = this.McCfgVersion.Split('.');
            byte majorVersion = Convert.ToByte(mcCfgVersion[0]);
            byte minorVersion = Convert.ToByte(mcCfgVersion[1]);
            // Minor goes to byte 2 and major to byte 3, the order FromPacketFileHeader reads back.
            WriteToBit(data, new byte[2] { minorVersion, majorVersion }, 2, 2);
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(McEngInterval)), 4, 2);
        }

        /// <summary>
        /// Places blocks back to back after all header entries: axisOffset = 4 + FBAxisNum * 2 +
        /// size * i words, which is exact only when every axis has this size. With 2 axes of size
        /// 30, axis 0 starts at word 8 and axis 1 at word 38. The value goes into the header entry
        /// and back to the caller through ref.
        /// </summary>
        private void ToPacketFBAxisDataHeader(byte[] data, int axisIndex, ref ushort axisOffset)
        {
            UInt16 size = Convert.ToUInt16(configuredFBAxis[axisIndex].CfgDataSize);
            axisOffset = Convert.ToUInt16(FirstAxisOffsetAddress + (size * axisIndex) + (FBAxisNum * HeaderItemSize));
            int dataItemOffset = ((axisIndex * HeaderItemSize) + FirstAxisOffsetAddress) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(configuredFBAxis[axisIndex].LogicalAxisId)), dataItemOffset, HeaderItemSize);
            dataItemOffset = ((axisIndex * HeaderItemSize) + FirstAxisOffsetAddress + 1) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(axisOffset)), dataItemOffset, HeaderItemSize);
        }

        /// <summary>
        /// Writes each field at (table WordOffset + axisOffset) * 2 into the zeroed buffer. Whole
        /// words and floats are swapped to big-endian, and packed flags go through the bit overload
        /// of WriteToBit.
        /// </summary>
        private void ToPacketFBAxisConfigData(byte[] data, int axisIndex, ushort axisOffset)
        {
            UInt16 size = Convert.ToUInt16(configuredFBAxis[axisIndex].CfgDataSize);
            int dataItemOffset = (FBMotionTDB._CfgDataSize.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(size)), dataItemOffset, FBMotionTDB._CfgDataSize.WordLength * BytePerWord);
            // The physical id is written as one full word at word 1 of the block, covering the
            // four bit fields that FromPacketFBAxisConfigData reads separately.
            dataItemOffset = (1 + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(ConfiguredFBAxis[axisIndex].PhysicalId.ID)), dataItemOffset, HeaderItemSize);
            dataItemOffset = (fb_motionTDB._ActivationFlag.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(ConfiguredFBAxis[axisIndex].AxisActivationFlag))), dataItemOffset, fb_motionTDB._ActivationFlag.BitOffset, fb_motionTDB._ActivationFlag.BitLength);
            dataItemOffset = (fb_motionTDB._AxisPair._Flag.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(ConfiguredFBAxis[axisIndex].PairingFlag))), dataItemOffset, fb_motionTDB._AxisPair._Flag.BitOffset, fb_motionTDB._AxisPair._Flag.BitLength);
            dataItemOffset = (fb_motionTDB._AxisPair._PTOAxisID.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(ConfiguredFBAxis[axisIndex].PairedPtoID))), dataItemOffset, fb_motionTDB._AxisPair._PTOAxisID.BitOffset, fb_motionTDB._AxisPair._PTOAxisID.BitLength);
            dataItemOffset = (fb_motionTDB._DefaultCountingMode.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(ConfiguredFBAxis[axisIndex].CountingMode))), dataItemOffset, HeaderItemSize);
            dataItemOffset = (FBMotionTDB._ZSignal._TouchProbeInUse.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(configuredFBAxis[axisIndex].TouchProEn))), dataItemOffset, FBMotionTDB._ZSignal._TouchProbeInUse.BitOffset, FBMotionTDB._ZSignal._TouchProbeInUse.BitLength);
            dataItemOffset = (FBMotionTDB._ZSignal._TouchProbeActiveLevel.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(configuredFBAxis[axisIndex].ActivationLevelTouchProb))), dataItemOffset, FBMotionTDB._ZSignal._TouchProbeActiveLevel.BitOffset, FBMotionTDB._ZSignal._TouchProbeActiveLevel.BitLength);
            dataItemOffset = (FBMotionTDB._UserPositionUnit.WordOffset + axisOffset) * BytePerWord;
            // Copies at most WordLength * 2 ASCII bytes; a shorter unit leaves trailing zeros, and
            // a longer one is cut off.
            WriteToBit(data, Encoding.ASCII.GetBytes(configuredFBAxis[axisIndex].UserPositionUnit.ToCharArray()), dataItemOffset, FBMotionTDB._UserPositionUnit.WordLength * BytePerWord);
            dataItemOffset = (FBMotionTDB._SWLimit._UpperFlag.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(configuredFBAxis[axisIndex].UpperSoftLimitFlag))), dataItemOffset, FBMotionTDB._SWLimit._UpperFlag.BitOffset, FBMotionTDB._SWLimit._UpperFlag.BitLength);
            dataItemOffset = (FBMotionTDB._SWLimit._LowerFlag.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(configuredFBAxis[axisIndex].LowerSoftLimitFlag))), dataItemOffset, FBMotionTDB._SWLimit._LowerFlag.BitOffset, FBMotionTDB._SWLimit._LowerFlag.BitLength);
            dataItemOffset = (FBMotionTDB._StepsPerRev.WordOffset + axisOffset) * BytePerWord;
            // Each float takes four bytes, two words.
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapSingle(configuredFBAxis[axisIndex].StepsPerRev)), dataItemOffset, BytePerWord * 2);
            dataItemOffset = (FBMotionTDB._TravelPerRev.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapSingle(configuredFBAxis[axisIndex].TravelPerRev)), dataItemOffset, BytePerWord * 2);
            dataItemOffset = (FBMotionTDB._UpperSWLimValue.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapSingle(configuredFBAxis[axisIndex].UpperSWLimitValue)), dataItemOffset, BytePerWord * 2);
            dataItemOffset = (FBMotionTDB._LowerSWLimValue.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapSingle(configuredFBAxis[axisIndex].LowerSWLimitValue)), dataItemOffset, BytePerWord * 2);
            dataItemOffset = (FBMotionTDB._UpperRotarySetting.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapSingle(configuredFBAxis[axisIndex].UpperRotarySetting)), dataItemOffset, BytePerWord * 2);
            dataItemOffset = (FBMotionTDB._LowerRotarySetting.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapSingle(configuredFBAxis[axisIndex].LowerRotarySetting)), dataItemOffset, BytePerWord * 2);
            dataItemOffset = (fb_motionTDB._LinearMode._Mode.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(configuredFBAxis[axisIndex].RotaryMode))), dataItemOffset, FBMotionTDB._LinearMode._Mode.BitOffset, FBMotionTDB._LinearMode._Mode.BitLength);
            dataItemOffset = (fb_motionTDB._NumberOfPLSConfiguration.WordOffset + axisOffset) * BytePerWord;
            WriteToBit(data, BitConverter.GetBytes(BigEndian.SwapUInt16(Convert.ToUInt16(configuredFBAxis[axisIndex].NumberOfPLSConfiguration))), dataItemOffset, FBMotionTDB._NumberOfPLSConfiguration.BitOffset, FBMotionTDB._NumberOfPLSConfiguration.BitLength);
        }

        /// <summary>
        /// ORs up to byteCount bytes of source into destination from byteIndex, stopping early if
        /// source is shorter. Because it ORs rather than assigns, the result equals the source only
        /// on bytes that start at zero.
        /// </summary>
        private void WriteToBit(byte[] destination, byte[] source, int byteIndex, int byteCount)
        {
            if (byteIndex > destination.Length)
            {
                return;
            }
            for (int i = 0; i < byteCount; i++)
            {
                if (i >= source.Length)
                {
                    break;
                }
                destination[byteIndex + i] |= source[i];
            }
        }

        /// <summary>
        /// Packs a field of bitCount bits into the big-endian word at byteIndex, with bitIndex 0 to
        /// 15 counted from the word's low bit. Only source[1] is used; for the swapped output of
        /// BitConverter.GetBytes on a little-endian host that byte is the value's low byte, so a
        /// field must fit in 8 bits within one byte. Bits 8-15 land in the first byte and bits 0-7
        /// in the second. E.g. value 1 at bitIndex 9 sets bit 1 of destination[byteIndex], giving
        /// bytes 0x02, 0x00.
        /// </summary>
        private void WriteToBit(byte[] destination, byte[] source, int byteIndex, int bitIndex, int bitCount)
        {
            if (bitIndex < 0 || bitIndex > 15)
            {
                throw new IndexOutOfRangeException();
            }
            if (source.Length <= 0 || bitIndex >= source.Length * 8)
            {
                return;
            }
            byte data = source[1];
            if (bitIndex >= 8)
            {
                bitIndex -= 8;
            }
            else
            {
                byteIndex += 1;
            }
            byte result = 0;
            for (int i = 0; i < bitCount; i++)
            {
                result = BitMath.SetBit(result, bitIndex + i, BitMath.BitIsSet(data, i));
            }
            destination[byteIndex] |= result;
        }

        /// <summary>
        /// Inverse of the bit writer: swaps the word from BitConverter back to its big-endian
        /// value, then copies bits bitIndex to bitIndex + bitCount - 1 into the low bits of the
        /// result. E.g. bytes 0x02, 0x00 give 0x0200, and bitIndex 9 with bitCount 1 yields 1. The
        /// result is a byte, so it holds fields of at most 8 bits.
        /// </summary>
        private byte ReadFromBit(ushort source, int bitIndex, int bitCount)
        {
            if (bitIndex < 0 || bitIndex > 15)
            {
                throw new IndexOutOfRangeException();
            }
            byte result = 0;
            source = BigEndian.SwapUInt16(source);
            for (int i = 0; i < bitCount; i++)
            {
                result = BitMath.SetBit(result, i, BitMath.BitIsSet(source, bitIndex));
                bitIndex++;
            }
            return result;
        }

        /// <summary>
        /// Adds without checking for a duplicate name or id, unlike the name-based overload.
        /// </summary>
        public void AddFBAxis(FBAxis fbAxis)
        {
            configuredFBAxis.Add(fbAxis);
        }

        /// <summary>
        /// Removes the first entry equal to fbAxis; nothing changes if it is absent.
        /// </summary>
        public void RemoveFBAxis(FBAxis fbAxis)
        {
            configuredFBAxis.Remove(fbAxis);
        }

        public void ClearFBAxis()
        {
            configuredFBAxis.Clear();
        }

        /// <summary>
        /// Returns null when an axis with the same name, compared case-insensitively, already
        /// exists. The id given is stored in PhysicalId.ID, not in LogicalAxisId, which is what the
        /// id-based remove and lookup match on.
        /// </summary>
        public FBAxis AddFBAxis(string name, ushort axisID)
        {
            if (this.GetConfiguredAxis(name) != null)
            {
                return null;
            }
            FBAxis fbAxis = new FBAxis(this);
            fbAxis.Name = name;
            fbAxis.PhysicalId.ID = axisID;
            configuredFBAxis.Add(fbAxis);
            return fbAxis;
        }

        /// <summary>
        /// Removes every axis with this logical id and reports whether at least one went.
        /// </summary>
        public bool RemoveFBAxis(ushort axisId)
        {
            if (configuredFBAxis.RemoveAll(axis => axis.LogicalAxisId == axisId) <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// First axis with the logical id, or null when there is none or the list is empty.
        /// </summary>
        public FBAxis GetConfiguredFBAxis(ushort axisId)
        {
            if (configuredFBAxis == null || configuredFBAxis.Count() == 0)
            {
                return null;
            }
            return configuredFBAxis.FirstOrDefault(axis => axis.LogicalAxisId == axisId);
        }

        /// <summary>
        /// Case-insensitive name match, also used by the name-based AddFBAxis for its duplicate
        /// check.
        /// </summary>
        public FBAxis GetConfiguredAxis(string name)
        {
            if (configuredFBAxis == null || configuredFBAxis.Count() == 0)
            {
                return null;
            }
            return configuredFBAxis.FirstOrDefault(axis => String.Compare(axis.Name, name, true) == 0);
        }
    }
}
