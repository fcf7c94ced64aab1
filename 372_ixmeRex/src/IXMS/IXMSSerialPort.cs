/*
 * Holds a serial port's protocol flags, baud rate and parity, and converts them both ways between
 * properties and a seven-byte block. Encode packs the current values into a new RawData array, and
 * Decode unpacks RawData back into the properties. The XmlAttribute markings let XmlSerializer
 * store the settings as attributes, while XmlIgnore keeps RawData out of the XML.
 */
using System.Xml.Serialization;

namespace ixmeRex.IXMS
{
    public class IXMSSerialPort
    {
        /// <summary>
        /// Size of the block Encode writes and Decode needs: five flag bytes, then one baud byte
        /// and one parity byte.
        /// </summary>
        public const byte numberOfByte = 7;

        private byte[] rawData;

        private bool enronModbus;

        private bool standardMobus;

        private bool dnp3;

        private bool modbusMaster;

        private bool conduit;

        private IXMSSerialBaud comBaud;

        private IXMSSerialParity comParity;

        /// <summary>
        /// ModbusMaster and Conduit are not set here and start at the bool default, false.
        /// </summary>
        public IXMSSerialPort()
        {
            this.comBaud = IXMSSerialBaud.Baud19200;
            this.comParity = IXMSSerialParity.None;
            this.enronModbus = false;
            this.dnp3 = false;
            this.standardMobus = false;
        }

        [XmlIgnore]
        public byte[] RawData
        {
            get { return this.rawData; }
            set { this.rawData = value; }
        }

        [XmlAttribute("Dnp3")]
        public bool Dnp3
        {
            get { return this.dnp3; }
            set { this.dnp3 = value; }
        }

        [XmlAttribute("ModbusMaster")]
        public bool ModbusMaster
        {
            get { return this.modbusMaster; }
            set { this.modbusMaster = value; }
        }

        [XmlAttribute("EnronModbus")]
        public bool EnronModbus
        {
            get { return this.enronModbus; }
            set { this.enronModbus = value; }
        }

        [XmlAttribute("StandardModbus")]
        public bool StandardModbus
        {
            get { return this.standardMobus; }
            set { this.standardMobus = value; }
        }

        [XmlAttribute("ComBaud")]
        public IXMSSerialBaud ComBaud
        {
            get { return this.comBaud; }
            set { this.comBaud = value; }
        }

        [XmlAttribute("ComParity")]
        public IXMSSerialParity ComParity
        {
            get { return this.comParity; }
            set { this.comParity = value; }
        }

        [XmlAttribute("Conduit")]
        public bool Conduit
        {
            get { return this.conduit; }
            set { this.conduit = value; }
        }

        /// <summary>
        /// Byte layout: 0 Enron Modbus, 1 standard Modbus, 2 DNP3, 3 Modbus master, 4 conduit, each
        /// written as 1 or 0, then 5 baud and 6 parity as their enum values cast to byte. RawData
        /// is replaced by the new array, so an array given earlier through the setter is not
        /// modified.
        /// </summary>
        public void Encode()
        {
            int c = 0;
            byte[] bData = new byte[7];
            bData[c] = (byte)(this.enronModbus ? 1 : 0);
            ++c;
            bData[c] = (byte)(this.standardMobus ? 1 : 0);
            ++c;
            bData[c] = (byte)(this.dnp3 ? 1 : 0);
            ++c;
            bData[c] = (byte)(this.modbusMaster ? 1 : 0);
            ++c;
            bData[c] = (byte)(this.conduit ? 1 : 0);
            ++c;
            bData[c] = (byte)this.comBaud;
            ++c;
            bData[c] = (byte)this.comParity;
            ++c;
            this.rawData = bData;
        }

        /// <summary>
        /// Reads the layout Encode writes; fewer than seven bytes returns false with nothing
        /// changed. A flag is true only when its byte equals 1, so 2 reads as false. The baud and
        /// parity bytes are cast to the enums as they are.
        /// </summary>
        public bool Decode()
        {
            if (this.rawData.Length < 7)
            {
                return false;
            }
            int c = 0;
            this.enronModbus = (this.rawData[c] == 1);
            ++c;
            this.standardMobus = (this.rawData[c] == 1);
            ++c;
            this.dnp3 = (this.rawData[c] == 1);
            ++c;
            this.modbusMaster = (this.rawData[c] == 1);
            ++c;
            this.conduit = (this.rawData[c] == 1);
            ++c;
            this.comBaud = (IXMSSerialBaud)this.rawData[c];
            ++c;
            this.comParity = (IXMSSerialParity)this.rawData[c];
            return true;
        }
    }
}
