using System;
using System.Text;
using telvoTor.ECIP.CIP;
using System.Xml.Serialization;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// Ethernet port settings, packed into a fixed 13-byte block that sits inside the general
    /// configuration.
    /// </summary>
    public class IXMSEthernetPort
    {
        /// <summary>
        /// The 13 bytes are 4 for the IP address, 5 single-byte flags and type, and 2 ports of 2
        /// bytes each. IXMSGeneralConfig copies exactly this many bytes.
        /// </summary>
        public const byte numberOfByte = 13;
        
        private byte[] rawData;

        private bool enronModbus;      //Enron Modbus port true, disabled false
        private bool standardMobus;         //Standard modbus port true, disabled false
        private bool dnp3;             //Port 0x14, true, disabled false
        bool enableUDPBrowse;
        IXMSDNP3Type dnp3Type;
        ushort enronTCPPort;               // TCP port for the enron port.
        ushort modbusTCPPort;              // TCP port for the Standard modbus port.
        

        private string ipAddress;	     // Users ip address

        /// <summary>
        /// Default IXMSEthenetPort contstructor
        /// </summary>
        public IXMSEthernetPort()
        {
            this.dnp3 = false;
            this.enronModbus = false;
            this.standardMobus = false;
            this.enableUDPBrowse = false;
            this.dnp3Type = IXMSDNP3Type.EthernetTCP;
            this.ipAddress = "0.0.0.0";
            // The default ports are 504 for Enron Modbus and 502 for standard Modbus.
            this.enronTCPPort = 504;
            this.modbusTCPPort = 502;
        }

        /// <summary>
        /// Get or set the raw data for unmanaged code operation
        /// </summary>
        [XmlIgnore]
        public byte[] RawData { get { return this.rawData; } set { this.rawData = value; } }
        /// <summary>
        /// Get or set configutation for DNP3 on the Ethernet Port
        /// </summary>
        [XmlAttribute("Dnp3")]
        public bool Dnp3 { get { return this.dnp3; } set { this.dnp3 = value; } }
        /// <summary>
        /// Get or set configutation for EnronModbus on the Ethernet Port
        /// </summary>
        [XmlAttribute("EnronModbus")]
        public bool EnronModbus { get { return this.enronModbus; } set { this.enronModbus = value; } }
        /// <summary>
        /// Get or set configutation for Standard Modbus on the Ethernet Port
        /// </summary>
        [XmlAttribute("StandardModbus")]
        public bool StandardModbus { get { return this.standardMobus; } set { this.standardMobus = value; } }
        /// <summary>
        /// Get or set the IPAddress.
        /// </summary>
        [XmlAttribute("IpAddress")]
        public string IpAddress { get { return this.ipAddress; } set { this.ipAddress = value; } }
        /// <summary>
        /// Set or get the DNP3 type on the Ethernet Port.
        /// </summary>
        [XmlAttribute("Dnp3Type")]
        public IXMSDNP3Type Dnp3Type { get { return this.dnp3Type; } set { this.dnp3Type = value; } }
        /// <summary>
        /// Enable UDP browsing on this ip address.
        /// </summary>
        [XmlAttribute("EnableUDPBrowse")]
        public bool EnableUDPBrowse { get { return this.enableUDPBrowse; } set { this.enableUDPBrowse = value; } }
        /// <summary>
        /// Get or set the TCP port number for the enron protocol.
        /// </summary>
        [XmlAttribute("EnronTCPPort")]
        public ushort EnronTCPPort { get { return this.enronTCPPort; } set { this.enronTCPPort = value; } }
        /// <summary>
        /// Get or set the TCP port number for the normal modbus protocol.
        /// </summary>
        [XmlAttribute("ModbusTCPPort")]
        public ushort ModbusTCPPort { get { return this.modbusTCPPort; } set { this.modbusTCPPort = value; } }
        

       
        /// <summary>
        /// Encode class to a raw data byte array suitable for unmanaged code processing
        /// Based on sizeof(TEnetConfig) compiler directive in vConnectEngine.h
        /// </summary>
        public void Encode()
        {
            int offset = 0;
            byte[] raw = new byte[IXMSEthernetPort.numberOfByte];

            // Exactly 4 bytes are copied from the converted address, so the conversion has to
            // return at least 4 bytes.
            byte[] ipArray = telvoTor.ECIP.CIP.CIPDefinitions.IPAddressArrayFromPath(this.ipAddress);
            Buffer.BlockCopy(ipArray, 0, raw, offset, 4);
            offset += 4;

            raw[offset] = (byte)(this.enronModbus ? 1 : 0);
            offset += 1;

            raw[offset] = (byte)(this.standardMobus ? 1 : 0);
            offset += 1;

            raw[offset] = (byte)(this.dnp3 ? 1 : 0);
            offset += 1;


            // The DNP3 type is stored as one byte, so its enum values must fit in 0 to 255.
            raw[offset] = (byte)(this.dnp3Type);
            offset += 1;

            raw[offset] = (byte)(this.enableUDPBrowse ? 1 : 0);
            offset += 1;

            // Both ports are written in host byte order, low byte first on Windows, which is the
            // same order Decode reads them back.
            Buffer.BlockCopy(BitConverter.GetBytes(this.enronTCPPort), 0, raw, offset, 2);
            offset += 2;
            Buffer.BlockCopy(BitConverter.GetBytes(this.modbusTCPPort), 0, raw, offset, 2);
            offset += 2;

            this.rawData = raw;
        }
        /// <summary>
        /// Based on sizeof(TEnetConfig) compiler directive in vConnectEngine.h
        /// </summary>
        public bool Decode()
        {
            // A null RawData throws here. A buffer shorter than 13 bytes leaves every field
            // unchanged.
            if (this.rawData.Length < 13)
            {
                return false;
            }

            int offset = 0;

            this.ipAddress = this.rawData[offset].ToString()
                + "." + this.rawData[offset + 1].ToString()
                + "." + this.rawData[offset + 2].ToString()
                + "." + this.rawData[offset + 3].ToString();
            offset += 4;

            // Only the value 1 counts as true. Any other byte reads as false.
            this.enronModbus = (this.rawData[offset] == 1) ? true : false;
            offset += 1;

            this.standardMobus = (this.rawData[offset] == 1) ? true : false;
            offset += 1;

            this.dnp3 = (this.rawData[offset] == 1) ? true : false;
            offset += 1;

            // Any byte value is cast, even one that is not a defined enum member.
            this.dnp3Type = (IXMSDNP3Type)this.rawData[offset];
            offset += 1;

            this.enableUDPBrowse = (this.rawData[offset] == 1) ? true : false;
            offset += 1;

            this.enronTCPPort = BitConverter.ToUInt16(rawData, offset);
            offset += 2;
            this.modbusTCPPort = BitConverter.ToUInt16(rawData, offset);
            offset += 2;

            return true;
        }
    }
}
