/*
 * Holds one Modbus map entry, made of an address and a byte length, and converts it to and from a
 * 4-byte block in RawData. Encode writes the address into bytes 0–1 and the length into bytes 2–3.
 * Decode reads them back from the same offsets. Both use BitConverter, so the byte order is the
 * host's.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace ixmeRex.WMP
{
    public class WMPModbusMapItem
    {
        private byte[] rawData;       
        private ushort modbusAddress;        
        private ushort byteLength;

        [XmlIgnore]
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        [XmlAttribute("ModbusAddress")]
        public ushort ModbusAddress
        {
            get { return modbusAddress; }
            set { modbusAddress = value; }
        }

        [XmlAttribute("ByteLength")]
        public ushort ByteLength
        {
            get { return byteLength; }
            set { byteLength = value; }
        }

        public WMPModbusMapItem()
        {
            modbusAddress = 0;
            byteLength = 0;
        }

        public void Encode()
        {
            int cpt = 0;
            // Two ushorts at two bytes each make four bytes. For example, address 100 and length 8
            // on a little-endian host encode as 64 00 08 00.
            int cnt = 2 + 2;

            byte[] data = new byte[cnt];

            

            System.Buffer.BlockCopy(BitConverter.GetBytes(modbusAddress), 0, data, cpt, sizeof(UInt16));
            cpt += sizeof(UInt16);

            System.Buffer.BlockCopy(BitConverter.GetBytes(byteLength), 0, data, cpt, sizeof(UInt16));
            cpt += sizeof(UInt16);


            rawData = data;
        }

        public bool Decode()
        {
            // RawData must be set before the call. A block shorter than four bytes returns false
            // and leaves both fields unchanged, and bytes past the fourth are ignored.
            if (rawData.Length < (2 + 2)) return false;

            int cpt = 0;           

            modbusAddress = BitConverter.ToUInt16(rawData, cpt);
            cpt += sizeof(UInt16);

            byteLength = BitConverter.ToUInt16(rawData, cpt);
            cpt += sizeof(UInt16);

            return true;
        }

    }
}
