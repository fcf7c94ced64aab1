/*
 * Describes one map entry that links a register address to a tag and converts it to and from a
 * fixed 12-byte record. Encode resolves the tag name to an address and a word size through
 * IsaSymbolFile. It also derives a register type from the address range and writes everything to
 * RawData. Decode reads back the address, byte length, tag address, data type and modifier, and
 * resolves the tag name through the same symbol file. The string setters parse enum names with
 * fixed fallbacks.
 */
namespace ixmeRex.EnronModbusIXMS
{
    using ixmeRex.ZalveLia;
    using ixmeRex.StandardModbus;
    using ixmeRex.WorkBench;
    using telvoTor.Utility;
    using System;
    using System.Xml.Serialization;

    public class IXMSEnronModbusTagItem
    {
        /// <summary>
        /// Record size used by Encode and by IXMSEnronModbusConfig when slicing a map block into
        /// items.
        /// </summary>
        public const byte dataLen = 12;

        private const UInt16 EMB_EVENT_REG = 32;
        private const UInt16 EMB_HIST_REG_START = 701;
        private const UInt16 EMB_HIST_REG_END = 999;
        private const UInt16 EMB_BOOL_REG_START = 1001;
        private const UInt16 EMB_BOOL_REG_END = 1999;
        private const UInt16 EMB_SINT_REG_START = 3001;
        private const UInt16 EMB_SINT_REG_END = 3999;
        private const UInt16 EMB_DINT_REG_START = 5001;
        private const UInt16 EMB_DINT_REG_END = 5999;
        private const UInt16 EMB_FLOAT_REG_START = 7001;
        private const UInt16 EMB_FLOAT_REG_END = 7999;


        private byte[] rawData;

        private UInt16 enronAddress;
        private UInt16 byteLength;
        private string description;

        private uint tagVA;
        private string tagname;
        private ZalveLiaTagDataType tagDataType;
        private IXMSModbusModifier modifier;

        #region public properties

        [XmlIgnore]
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        [XmlAttribute("EnronAddress")]
        public UInt16 EnronAddress
        {
            get { return enronAddress; }
            set { enronAddress = value; }
        }

        [XmlAttribute("ByteLength")]
        public UInt16 ByteLength
        {
            get { return byteLength; }
            set { byteLength = value; }
        }

        [XmlAttribute("Description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [XmlIgnore]
        public uint TagVA
        {
            get { return tagVA; }
            set { tagVA = value; }
        }

        [XmlAttribute("Tagname")]
        public string Tagname
        {
            get { return tagname; }
            set { tagname = value; }
        }

        [XmlAttribute("TagDataType")]
        public ZalveLiaTagDataType TagDataType
        {
            get { return tagDataType; }
            set { tagDataType = value; }
        }

        [XmlAttribute("Modifier")]
        public IXMSModbusModifier Modifier
        {
            get { return modifier; }
            set { modifier = value; }
        } 
        #endregion

        public IXMSEnronModbusTagItem()
        {
            enronAddress = 0;
            byteLength = 0;
            description = "";

            tagVA = 0;
            tagname = "";
        }

        /// <summary>
        /// Enum.Parse is case-sensitive here. Any unknown name or null input falls back to INT.
        /// </summary>
        public void SetDataType(string datatypeString)
        {
            try
            {
                tagDataType = (ZalveLiaTagDataType)Enum.Parse(typeof(ZalveLiaTagDataType), datatypeString);
            }
            catch
            {
                tagDataType = ZalveLiaTagDataType.INT;
            }
        }

        /// <summary>
        /// Unknown or null text falls back to Direct.
        /// </summary>
        public void SetModifier(string modifierString)
        {
            try
            {
                modifier = (IXMSModbusModifier)Enum.Parse(typeof(IXMSModbusModifier), modifierString);
            }
            catch
            {
                modifier = IXMSModbusModifier.Direct;
            }
        }

        /// <summary>
        /// Layout: address (2 bytes), byte length (2), tag address (4), data type (1), modifier and
        /// register type packed in one byte, then internal word size (2). That totals dataLen.
        /// </summary>
        public void Encode(IsaSymbolFile isaSymbolFile)
        {
            int index = 0;

            byte[] bytes = new byte[dataLen];

            Buffer.BlockCopy(BitConverter.GetBytes(enronAddress), 0, bytes, index, 2);
            index += 2;

            Buffer.BlockCopy(BitConverter.GetBytes(byteLength), 0, bytes, index, 2);
            index += 2;

            // Overwrites TagVA with the address looked up for the current Tagname, so a stale
            // TagVA never reaches the record.
            tagVA = isaSymbolFile.GetTagVAFromTagname(tagname);
            Buffer.BlockCopy(BitConverter.GetBytes(tagVA), 0, bytes, index, 4);
            index += 4;

            bytes[index] = (byte)tagDataType;
            index++;


            // Addresses outside every range keep INVALID. The modifier fills the low four bits and
            // the register type the high four. For example, a modifier of value 1 and a register
            // type of value 3 pack to 0x31.
            IXMS_ModbusRegisterType modBusRegisterType = IXMS_ModbusRegisterType.INVALID;

            if ((enronAddress >= EMB_BOOL_REG_START) && (enronAddress <= EMB_BOOL_REG_END))
            {
                modBusRegisterType = IXMS_ModbusRegisterType.En_BOOL;
            }

            // The boolean range lies outside the other three, so a boolean address falls through
            // this chain unchanged. For example, 3005 gives En_SHORT and 1500 stays En_BOOL.
            if ((enronAddress >= EMB_SINT_REG_START) && (enronAddress <= EMB_SINT_REG_END))
            {
                modBusRegisterType = IXMS_ModbusRegisterType.En_SHORT;
            }
            else if ((enronAddress >= EMB_DINT_REG_START) && (enronAddress <= EMB_DINT_REG_END))
            {
                modBusRegisterType = IXMS_ModbusRegisterType.En_LONG;
            }
            else if ((enronAddress >= EMB_FLOAT_REG_START) && (enronAddress <= EMB_FLOAT_REG_END))
            {
                modBusRegisterType = IXMS_ModbusRegisterType.En_FLOAT;
            }

            //low nibble = modifier, high nibble = datatype
            bytes[index] = (byte)((byte)(modifier) & 0x0F | (byte)(modBusRegisterType) << 4 & 0xF0);
            index++;


            // Stays 0 when the tag name is not found in the symbol file.
            UInt16 internalTagWordSize = 0;
            ZalveLiaTag tag = isaSymbolFile.GetTagFromTagname(this.Tagname);
            if (tag != null)
            {
                internalTagWordSize = isaSymbolFile.GetTagDataTypeSize(tag);
            }

            Buffer.BlockCopy(BitConverter.GetBytes(internalTagWordSize), 0, bytes, index, 2);
            index += 2;

            rawData = bytes;
        }

        /// <summary>
        /// Reads only the first ten bytes. The byte length, register type and word size written by
        /// Encode are not restored into properties by this method.
        /// </summary>
        public bool Decode(IsaSymbolFile isaSymbolFile)
        {
            if (rawData.Length < dataLen)
            {
                return false;
            }

            int index = 0;

            enronAddress = BitConverter.ToUInt16(rawData, index);
            index += 2;

            byteLength = BitConverter.ToUInt16(rawData, index);
            index += 2;

            tagVA = BitConverter.ToUInt32(rawData, index);
            index += 4;

            // The tag name is looked up from the stored address, so it depends on the same symbol
            // file used at encode time.
            tagname = isaSymbolFile.GetTagnameFromTagVA(tagVA);

            // A data type byte above 0x0F falls back to INT instead of being cast.
            if (rawData[index] > 0x0F)
            {
                tagDataType = ZalveLiaTagDataType.INT;
            }
            else
            {
                tagDataType = (ZalveLiaTagDataType)rawData[index];
            }
            index++;

            // Only the low four bits hold the modifier. Values above 2 fall back to Direct.
            byte modifierRaw = (byte)(rawData[index] & 0x0F);
            if (modifierRaw > 2)
            {
                modifier = IXMSModbusModifier.Direct;
            }
            else
            {
                modifier = (IXMSModbusModifier)modifierRaw;
            }
            index++;

            return true;
        }
    }
}
