/*
 * Keeps the list of trim potentiometer settings for a Micro800 controller and converts it to and
 * from a binary file format. Each TrimPotData entry carries a 16-bit ID that packs the I/O type, a
 * one-based module slot, the trim pot type and the channel into bit fields. GetTrimPotID builds
 * that ID, and TrimPotData.GetSlotID and GetChannelID unpack it. AddNewTrimPotData,
 * RemoveTrimPotData and FindTrimPotData locate entries by slot through those IDs. ToPacket writes
 * a 16-bit count followed by 8-byte records, and FromPacket reads the same layout back, both using
 * SuperTDB's controller endianness.
 */
using System;
using System.Collections.Generic;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using System.Linq;
using System.IO;
using System.ComponentModel;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable] 
    [TypeVersion("9.0")]
    public class TrimPot : CIPFile
    {
        /// <summary>
        /// GetTrimPotID places these numeric values in bits 4–7 of a trim pot ID.
        /// </summary>
        public enum eTrimPotType 
        {
            reserved = 0,
            digital = 1,
            mechanical = 2
        };
        
        public TrimPot():this(null)
        {
        }

        /// <summary>
        /// The single collection behind TrimPots, NumberOfTrimPots and both packet methods; packets
        /// are written in its index order.
        /// </summary>
        GenericCollectionTypeDescriptor<TrimPotData> trimPots_ = new GenericCollectionTypeDescriptor<TrimPotData>();

        public TrimPot(SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo.IMicro800Data controllerData)
            : base(312, 0, controllerData)
        {

        }

        /// <summary>
        /// New entries are mechanical pots on the UP I/O type, with limits 0 to 255 and value 0. If
        /// an entry with the same ID already exists for that slot and channel, nothing is added and
        /// the existing entry keeps its settings.
        /// </summary>
        public void AddNewTrimPotData(UInt16 slot, UInt16 chan)
        {
            TrimPotData tp = new TrimPotData();
            tp.ID = GetTrimPotID(IOObjectStructureElement.eIOType.UP, slot, eTrimPotType.mechanical, chan);
            tp.LowerLimit = 0;
            tp.UpperLimit = 255;
            tp.Value = 0;

            if (TrimPots.Exists(data => data.ID == tp.ID))
            {
                return;
            }

            TrimPots.Add(tp);
        }

        /// <summary>
        /// Here slot is zero-based and is matched against GetSlotID minus one. The Where query is
        /// lazy, so each Count() reruns it against the shrinking collection. Each pass removes the
        /// first match, and the loop stops once no entry for the slot is left; with two pots in
        /// slot 0 it runs twice.
        /// </summary>
        public void RemoveTrimPotData(int slot)
        {
            IEnumerable<TrimPotData> dataToRemove = trimPots_.Where(trimPotData => TrimPotData.GetSlotID(trimPotData.ID) - 1 == slot);
            while (dataToRemove.Count() > 0)
            {
                trimPots_.Remove(dataToRemove.First());
            }
        }

        public UInt16 NumberOfTrimPots
        {
            get { return (UInt16)TrimPots.Count; }
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public GenericCollectionTypeDescriptor<TrimPotData> TrimPots
        {
            get { return trimPots_; }
        }

        /// <summary>
        /// Download is offered only when at least one trim pot exists. Any non-download request
        /// gets the upload info, and both use sequence number 17.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            if (uploadDownloadType == eUploadDownload.Download)
            {
                if (NumberOfTrimPots > 0)
                {
                    return new UploadDownloadInfo(eUploadDownload.Download, new List<Guid> { SuperTDBConstants.GUID_Download }, 17);
                }
                else // if the number of trim pots is 0 then we need do nothing.
                {
                    return null;
                }
            }
            else
            {
                return new UploadDownloadInfo(eUploadDownload.Upload, new List<Guid> { SuperTDBConstants.GUID_Upload }, 17);
            }
        }
       
        /// <summary>
        /// Null or empty data is rejected before the collection is touched. Otherwise the existing
        /// entries are cleared and replaced by as many records as the leading count states. If a
        /// read fails partway, the entries read so far stay and the earlier ones are gone.
        /// </summary>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            if (data == null || data.Count() == 0)
                throw new ArgumentException();

            using (MemoryStream stream = new MemoryStream(data))
            using (OptimusReader reader = new OptimusReader(stream, SuperTDB.Instance.IsBigEndianController))
            {
                TrimPots.Clear();
                ushort count = reader.ReadUInt16();
                for (ushort i = 0; i < count; i++)
                {
                    TrimPotData tp = new TrimPotData();
                    tp.FromPacket(reader);
                    TrimPots.Add(tp);
                }
            }
        }

        /// <summary>
        /// The layout mirrors FromPacket: a 2-byte count, then 8 bytes per pot. Three pots give 2 +
        /// 3 × 8 = 26 bytes, and that length is also stored in FileSize.
        /// </summary>
        public override byte[] ToPacket(ICIPServiceCommand cmd)
        {
            OptimusWriter writer = new OptimusWriter(SuperTDB.Instance.IsBigEndianController);
            writer.Add(NumberOfTrimPots); // Write the number of structures (2-bytes). 
            for (ushort index = 0; index < NumberOfTrimPots; ++index)
            {
                trimPots_[index].ToPacket(writer);
            }

            FileSize = (byte)writer.Count;
            return writer.Data.ToArray();
        }

        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_TrimPot;
        }

        /// <summary>
        /// Bits 13 and up hold the I/O type, bits 8–12 hold slot + 1, bits 4–7 hold the trim pot
        /// type and bits 0–3 the channel. For example, slot 0, mechanical, channel 1 gives 0x0100 |
        /// 0x0020 | 0x0001 = 0x0121, ORed with the I/O type shifted left by 13. A slot above 30 or
        /// a channel above 15 spills into the neighbouring field.
        /// </summary>
        public static UInt16 GetTrimPotID(IOObjectStructureElement.eIOType eType, UInt32 moduleSlot, eTrimPotType trimPotType, UInt32 trimPotModuleID)
        {
            return (UInt16)((int)eType << 13 | (int)(moduleSlot + 1) << 8 | (int)trimPotType << 4 | (int)trimPotModuleID);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Equal only when base equality holds and both lists have equal entries in the same order.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            bool areEqual = false;
            if (base.Equals(obj))
            {
                TrimPot other = obj as TrimPot;
                if (other != null)
                {
                    areEqual = TrimPots.SequenceEqual(other.TrimPots);
                }
            }
            return areEqual;
        }

        /// <summary>
        /// Returns how many trim pots belong to the zero-based slot, or zero if there are none.
        /// </summary>
        public int FindTrimPotData(int slot)
        {
            IEnumerable<TrimPotData> lstTrimPotData = trimPots_.Where(trimPotData => TrimPotData.GetSlotID(trimPotData.ID) - 1 == slot);
            return (lstTrimPotData == null) ? 0 : lstTrimPotData.Count();
        }
    }

    [Serializable, TypeConverter(typeof(ExpandableObjectConverter))]
    public class TrimPotData : IPacketElement
    {
        /// <summary>
        /// These masks read back the fields packed by TrimPot.GetTrimPotID: the slot mask covers
        /// bits 8–12 and the channel mask covers bits 0–3.
        /// </summary>
        private const UInt16 SLOTID_MASK = 0x1F00; //5-bits
        private const UInt16 CHANID_MASK = 0x000F; // 4-bits

        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 ID { get; set; }

        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 LowerLimit { get; set; }

        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 UpperLimit { get; set; }
        
        [TypeConverter(typeof(HexTypeConverter))]
        public UInt16 Value { get; set; }

        /// <summary>
        /// Follows the ShouldSerialize naming pattern, so Value is left out of serialization while
        /// CRC export mode is on.
        /// </summary>
        public bool ShouldSerializeValue()
        {
            return !CCWSingleton.Instance.IsCrcExportMode;
        }
        
        public TrimPotData()
        {
        }

        /// <summary>
        /// The field order (ID, lower limit, upper limit, value) must match FromPacket below.
        /// </summary>
        public void ToPacket(OptimusWriter writer)
        {
            writer.Add(ID); // Write ID field (2-bytes).
            writer.Add(LowerLimit); // Write lower limit (2-bytes).
            writer.Add(UpperLimit); // Write upper limit (2-bytes).
            writer.Add(Value); // Write value (2-bytes).
            return;
        }

        public void FromPacket(OptimusReader reader)
        {
            ID = reader.ReadUInt16();
            LowerLimit = reader.ReadUInt16();
            UpperLimit = reader.ReadUInt16();
            Value = reader.ReadUInt16();
        }

        public static byte GetChannelID(UInt16 trimPotID)
        {
            return (byte)(CHANID_MASK & (UInt16)trimPotID);
        }

        /// <summary>
        /// Returns the stored one-based slot. For ID 0x2121, (0x2121 &amp; 0x1F00) &gt;&gt; 8 = 1,
        /// which callers turn back into slot 0 by subtracting one.
        /// </summary>
        public static byte GetSlotID(UInt16 trimPotID)
        {
            return (byte)((SLOTID_MASK & (UInt16)trimPotID) >> 8) ;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Value equality over all four fields; TrimPot.Equals relies on it when comparing lists.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            TrimPotData other = obj as TrimPotData;
            if (other == null)
                return false;

            return ID == other.ID
            && LowerLimit == other.LowerLimit
            && UpperLimit == other.UpperLimit
            && Value == other.Value;
        }
    }
}
