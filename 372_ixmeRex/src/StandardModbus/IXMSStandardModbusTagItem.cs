namespace ixmeRex.StandardModbus
{
    using ixmeRex.WorkBench;
    using ixmeRex.ZalveLia;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// A single standard Modbus register mapped to a controller tag, the standard-table sibling of
    /// IXMSEnronModbusTagItem. It encodes to a fixed 8 bytes, the item size that
    /// IXMSStandardModbusConfig reads back: Modbus address (2), tag VA (4), data type (1), modifier
    /// in the low nibble and register type in the high nibble (1). The byte length is kept in the
    /// configuration file only.
    /// </summary>
    public class IXMSStandardModbusTagItem
    {
        public const byte dataLen = 8;

        private byte[] rawData;

        private UInt16 modbusAddress;
        private UInt16 byteLength;
        private uint tagVA;
        private string tagname;
        private ZalveLiaTagDataType tagDataType;
        private IXMSModbusModifier modifier;
        private IXMS_ModbusRegisterType registerType;

        [XmlIgnore]
        public byte[] RawData { get { return rawData; } set { rawData = value; } }

        [XmlAttribute("ModbusAddress")]
        public UInt16 ModbusAddress { get { return modbusAddress; } set { modbusAddress = value; } }

        [XmlAttribute("ByteLength")]
        public UInt16 ByteLength { get { return byteLength; } set { byteLength = value; } }

        [XmlIgnore]
        public uint TagVA { get { return tagVA; } set { tagVA = value; } }

        [XmlAttribute("Tagname")]
        public string Tagname { get { return tagname; } set { tagname = value; } }

        [XmlAttribute("TagDataType")]
        public ZalveLiaTagDataType TagDataType { get { return tagDataType; } set { tagDataType = value; } }

        [XmlAttribute("Modifier")]
        public IXMSModbusModifier Modifier { get { return modifier; } set { modifier = value; } }

        [XmlAttribute("RegisterType")]
        public IXMS_ModbusRegisterType RegisterType { get { return registerType; } set { registerType = value; } }

        public IXMSStandardModbusTagItem()
        {
            modbusAddress = 0;
            byteLength = 0;
            tagVA = 0;
            tagname = "";
            tagDataType = ZalveLiaTagDataType.INT;
            modifier = IXMSModbusModifier.Direct;
            registerType = IXMS_ModbusRegisterType.HR;
        }

        /// <summary>Text that does not parse falls back to INT.</summary>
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

        /// <summary>An unknown modifier falls back to Direct.</summary>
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

        /// <summary>An unknown register range falls back to HR, the grid's default.</summary>
        public void SetRegisterType(string registerTypeString)
        {
            try
            {
                registerType = (IXMS_ModbusRegisterType)Enum.Parse(typeof(IXMS_ModbusRegisterType), registerTypeString);
            }
            catch
            {
                registerType = IXMS_ModbusRegisterType.HR;
            }
        }

        public void Encode(IsaSymbolFile isaSymbolFile)
        {
            int index = 0;
            byte[] bytes = new byte[dataLen];

            Buffer.BlockCopy(BitConverter.GetBytes(modbusAddress), 0, bytes, index, 2);
            index += 2;

            // As for the Enron items, the VA is looked up from the tag name on every encode.
            tagVA = isaSymbolFile.GetTagVAFromTagname(tagname);
            Buffer.BlockCopy(BitConverter.GetBytes(tagVA), 0, bytes, index, 4);
            index += 4;

            bytes[index] = (byte)tagDataType;
            index++;

            bytes[index] = (byte)((byte)modifier & 0x0F | (byte)registerType << 4 & 0xF0);
            index++;

            rawData = bytes;
        }

        public bool Decode(IsaSymbolFile isaSymbolFile)
        {
            if (rawData.Length < dataLen)
            {
                return false;
            }

            int index = 0;

            modbusAddress = BitConverter.ToUInt16(rawData, index);
            index += 2;

            tagVA = BitConverter.ToUInt32(rawData, index);
            index += 4;
            tagname = isaSymbolFile.GetTagnameFromTagVA(tagVA);

            tagDataType = (ZalveLiaTagDataType)rawData[index];
            index++;

            modifier = (IXMSModbusModifier)(rawData[index] & 0x0F);
            registerType = (IXMS_ModbusRegisterType)(rawData[index] >> 4);
            index++;

            return true;
        }
    }
}
