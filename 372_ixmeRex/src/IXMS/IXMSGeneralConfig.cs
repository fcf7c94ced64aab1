using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ixmeRex.Utility;
using telvoTor.Utility;
using System.Reflection;
using System.ComponentModel;
using ixmeRex.WorkBench;
using telvoTor.ECIP.CIP;
using System.Xml.Serialization;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// General configuration of the IXMS64Net product
    /// </summary>
    public class IXMSGeneralConfig
    {
        #region private fields
        private byte[] rawData;             // Raw data used in unmanaged code.

        private string tagDefinitionPath;	// Unused

        private string instanceName;	// User decription of the product
        /// <summary>
        /// This is here solely for the convenience of interpreting in the IXMS's language.
        /// </summary>
        private byte majorRevision;			// A program defined Major revision number

        private IXMSSerialPort com1;
        private IXMSSerialPort rs485Master;
        private IXMSSerialPort rs485Slave;
        private IXMSSerialPort rs232;
        private IXMSEthernetPort ethernetPort;
        private UInt32 zalveLiaSignature;         // CRC of ZalveLia processor's tag definitions file
        private UInt32 zalveLiaResourceVersion;   // Version information of ZalveLia processor resource
        List<IXMSAssemblyMapItem> assemblyMaps;  // Array of assembly mappings
        #endregion

        #region Properties
        /// <summary>
        /// Get or set the byte representation of this object.
        /// </summary>
        [XmlIgnore]
        public byte[] RawData { get { return this.rawData; } set { this.rawData = value; } }
        /// <summary>
        /// Get or set the user description of the device.
        /// </summary>
        [XmlAttribute("InstanceName")]
        public string InstanceName { get { return this.instanceName; } set { this.instanceName = telvoTor.Utility.StringHelper.CleanControlCharactersAndLimitLength(value, 16); } }
        /// <summary>
        /// Get or set the Major revision tracking attribute of the product.
        /// </summary>
        [XmlAttribute("MajorRevision")]
        public byte MajorRevision { get { return this.majorRevision; } set { this.majorRevision = value; } }
        /// <summary>
        /// Get or set COM1, serial port, configuration.
        /// </summary>
        public IXMSSerialPort Com1 { get { return this.com1; } set { this.com1 = value; } }
        /// <summary>
        /// Get or set RS485 Master, serial port, configuration.
        /// </summary>
        public IXMSSerialPort Rs485Master { get { return rs485Master; } set { rs485Master = value; } }
        /// <summary>
        /// Get or set RS485 Slave, serial port, configuration.
        /// </summary>
        public IXMSSerialPort Rs485Slave { get { return rs485Slave; } set { rs485Slave = value; } }
        /// <summary>
        /// Get or set RS232, serial port, configuration.
        /// </summary>
        public IXMSSerialPort Rs232 { get { return this.rs232; } set { this.rs232 = value; } }
        /// <summary>
        /// Unused
        /// </summary>
        [XmlAttribute("TagDefinitionPath")]
        public string TagDefinitionPath { get { return this.tagDefinitionPath; } set { this.tagDefinitionPath = value; } }
        /// <summary>
        /// Get or set the ZalveLia processor's tag CRC
        /// </summary>
        [XmlAttribute("ZalveLiaSignature")]
        public UInt32 ZalveLiaSignature { get { return this.zalveLiaSignature; } set { this.zalveLiaSignature = value; } }
        /// <summary>
        /// Unused
        /// </summary>
        [XmlAttribute("ZalveLiaResourceVersion")]
        public UInt32 ZalveLiaResourceVersion { get { return this.zalveLiaResourceVersion; } set { this.zalveLiaResourceVersion = value; } }
        /// <summary>
        /// Get or set the Ethernet configuration.
        /// </summary>
        public IXMSEthernetPort EthenetPort { get { return this.ethernetPort; } set { this.ethernetPort = value; } }
        /// <summary>
        /// Get or set the array of assembly map items.
        /// </summary>
        public List<IXMSAssemblyMapItem> AssemblyMaps { get { return this.assemblyMaps; } set { this.assemblyMaps = value; } }
        /// <summary>
        /// Get the maximum allowable assembly maps.  Maximum number of assembly maps supported by IXMS library
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public int AssemblyMaxItems { get { return this.assemblyMaxItems; } }
        /// <summary>
        /// Get the maximum allowable assembly maps.  Maximum number of assembly maps total supported by IXMS library
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public int AssemblyMaxMapItems { get { return this.assemblyMaxMapItems; } }
        /// <summary>
        /// Get the maximum size of input100.  Maximum size of input instance supported by the IXMS library.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public int AssemblyInput100Size { get { return this.assemblyInput100Size; } }
        /// <summary>
        /// Get the maximum size of output100.  Maximum size of output instance supported by the IXMS library.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public int AssemblyOutput101Size { get { return this.assemblyOutput101Size; } }
        #endregion

        #region private Members
        /// <summary>
        /// These limits are fixed and only read through properties. Encode and Decode do not
        /// enforce them.
        /// </summary>
        private int assemblyInput100Size = 300;
        private int assemblyOutput101Size = 300;
        private int assemblyMaxItems = 5;
        private int assemblyMaxMapItems = 20;
        #endregion
        #region public Methods
        /// <summary>
        /// Default contstructor.
        /// </summary>
        public IXMSGeneralConfig()
        {
            this.instanceName = "";
            this.majorRevision = 1;
            this.com1 = new IXMSSerialPort();
            this.rs232 = new IXMSSerialPort();
            // Of the four serial ports, only RS232 gets an explicit default baud rate here.
            this.rs232.ComBaud = IXMSSerialBaud.Baud9600;
            this.rs485Master = new IXMSSerialPort();
            this.rs485Slave = new IXMSSerialPort();
            this.ethernetPort = new IXMSEthernetPort();
            this.zalveLiaSignature = 0;
            this.zalveLiaResourceVersion = 0;
            this.assemblyMaps = new List<IXMSAssemblyMapItem>();
        }
        /// <summary>
        /// Convert test to IXMSSerialBaud value
        /// </summary>
        /// <param name="baudText">1200, 2400, 4800, 9600, 19200, 38400, 56000, 115200</param>
        /// <returns>IXMSSerialBaud</returns>
        public IXMSSerialBaud ConvertTextToBaud(string baudText)
        {
            FieldInfo fi;
            DescriptionAttribute attr;
            foreach (IXMSSerialBaud baud in Enum.GetValues(typeof(IXMSSerialBaud)))
            {
                fi = typeof(IXMSSerialBaud).GetField(baud.ToString());
                attr = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
                // Matching is done on the Description attribute of each enum member, compared with
                // the trimmed input. Any member without a Description throws a
                // NullReferenceException here.
                if(attr.Description == baudText.Trim())
                {
                    return baud;
                }
            }
            //if not found return default
            return IXMSSerialBaud.Baud1200;
        }
        /// <summary>
        /// Convert IXMSSerialBaud to text for UI display
        /// </summary>
        /// <param name="baud"></param>
        /// <returns>1200, 2400, 4800, 9600, 19200, 38400, 56000, 115200</returns>
        public string ConvertBaudToText(IXMSSerialBaud baud)
        {
            // A value that is not a named enum member makes GetField return null, and the next
            // line then throws.
            FieldInfo fi = typeof(IXMSSerialBaud).GetField(baud.ToString());
            DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
            return attr.Description;
        }
        /// <summary>
        /// Convert text to a IXMSAssemblyInstanceType
        /// </summary>
        /// <param name="assemblyText"></param>
        /// <returns></returns>
        public IXMSAssemblyInstanceType ConvertTextToAssemblyInstance(string assemblyText)
        {
            FieldInfo fi;
            DescriptionAttribute attr;
            foreach (IXMSAssemblyInstanceType baud in Enum.GetValues(typeof(IXMSAssemblyInstanceType)))
            {
                fi = typeof(IXMSAssemblyInstanceType).GetField(baud.ToString());
                attr = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
                if(attr.Description == assemblyText.Trim())
                {
                    return baud;
                }
            }
            //if not found return default
            return IXMSAssemblyInstanceType.Input100;
        }
        /// <summary>
        /// Convert IXMSAssembyInstanceType to text for UI display.
        /// </summary>
        /// <param name="assemblyInstance"></param>
        /// <returns></returns>
        public string ConvertBaudToText(IXMSAssemblyInstanceType assemblyInstance)
        {
            FieldInfo fi = typeof(IXMSAssemblyInstanceType).GetField(assemblyInstance.ToString());
            DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
            return attr.Description;
        }

        /// <summary>
        /// Encode the rawData array from knowm values.
        /// </summary>
        /// <param name="isaSymbolFile">IsaSymbolFIle created from the ZalveLia TAG-DB.CSV file.</param>
        public void Encode(IsaSymbolFile isaSymbolFile)
        {
            // The layout written here is the fixed 102-byte header followed by the assembly map
            // block. Decode reads it back in the same order and with the same sizes.
            int offset = 0;

            if (this.instanceName == null)
            {
                this.instanceName = "";
            }

            // The map block is encoded first because the total buffer size depends on its length.
            byte[] assemblyMapItems = EncodeAssemblyMapItems(isaSymbolFile);
            //base on sizeof(TDeviceConfig) + assemblyMapItems length in vConnectEngine.h
            int dataLength = 102 + assemblyMapItems.Length;

            byte[] raw = new byte[dataLength];

            //string name  - DeviceConfig.szInstanceName
            byte[] descript = ArrayHelper.ShortStringToArray(this.instanceName);
            // The short string can be shorter than 17 bytes, but the offset always advances by the
            // full 17-byte field. Unused bytes stay zero.
            Buffer.BlockCopy(descript, 0, raw, offset, descript.Length);
            offset += 17;// alignment is 1 for this struct

            raw[offset] = (byte)this.majorRevision;
            offset += 1;

            // Each port is re-encoded before it is copied so its RawData is current. The serial
            // blocks are 7 bytes and the Ethernet block is 13 bytes.
            this.com1.Encode();
            Buffer.BlockCopy(this.com1.RawData, 0, raw, offset, 7);
            offset += 7;

            this.rs485Master.Encode();
            Buffer.BlockCopy(this.rs485Master.RawData, 0, raw, offset, 7);
            offset += 7;

            this.rs485Slave.Encode();
            Buffer.BlockCopy(this.rs485Slave.RawData, 0, raw, offset, 7);
            offset += 7;

            this.rs232.Encode();
            Buffer.BlockCopy(this.rs232.RawData, 0, raw, offset, 7);
            offset += 7;

            this.ethernetPort.Encode();
            Buffer.BlockCopy(this.ethernetPort.RawData, 0, raw, offset, 13);
            offset += 13;

            // Encoding copies the signature and resource version from the symbol file into this
            // object, so these values are overwritten with every encode.
            this.zalveLiaSignature = isaSymbolFile.Signature;
            Buffer.BlockCopy(BitConverter.GetBytes(this.zalveLiaSignature), 0, raw, offset, 4);
            offset += 4;

            this.zalveLiaResourceVersion = isaSymbolFile.ResourceVersion;
            Buffer.BlockCopy(BitConverter.GetBytes(this.zalveLiaResourceVersion), 0, raw, offset, 4);
            offset += 4;

            // 35 unused bytes for alignment purposes
            offset += 35;

            Buffer.BlockCopy(assemblyMapItems, 0, raw, offset, assemblyMapItems.Length);
            offset += assemblyMapItems.Length;

            this.rawData = raw;
        }
        /// <summary>
        /// Decode the raw data byte array and assign the values to our object.
        /// </summary>
        /// <param name="isaSymbolFile">IsaSymbolFIle created from the ZalveLia TAG-DB.CSV file.</param>
        public bool Decode(IsaSymbolFile isaSymbolFile)
        {
            // A null RawData throws. A buffer shorter than the fixed header is rejected before any
            // field changes.
            if (this.rawData.Length < 102)
            {
                return false;
            }
            int offset = 0;
            int length = this.rawData[offset];
            // The offset passed in as ref is then advanced by 17 as well. If the helper also moves
            // the offset, the later fields are read from the wrong position.
            this.instanceName = ArrayHelper.ShortStringFromArray(this.rawData, ref offset);
            offset += 17;                           // 17 - alignment

            this.majorRevision = this.rawData[offset];
            offset += 1;

            // Each port's existing RawData must be at least the block size. Decode overwrites it
            // in place, so a port that was never encoded has a null buffer and the copy throws.
            System.Buffer.BlockCopy(this.rawData, offset, this.com1.RawData, 0, 7);
            this.com1.Decode();
            offset += 7;

            System.Buffer.BlockCopy(this.rawData, offset, this.rs485Master.RawData, 0, 7);
            this.rs485Master.Decode();
            offset += 7;

            System.Buffer.BlockCopy(this.rawData, offset, this.rs485Slave.RawData, 0, 7);
            this.rs485Slave.Decode();
            offset += 7;

            System.Buffer.BlockCopy(this.rawData, offset, this.rs232.RawData, 0, 7);
            this.rs232.Decode();
            offset += 7;

            System.Buffer.BlockCopy(this.rawData, offset, this.ethernetPort.RawData, 0, 13);
            this.ethernetPort.Decode();
            offset += 13;

            this.zalveLiaSignature = BitConverter.ToUInt32(this.rawData, offset);
            offset += 4;

            this.zalveLiaResourceVersion = BitConverter.ToUInt32(this.rawData, offset);
            offset += 4;

            // 35 unused bytes for alignment purposes
            offset += 35;

            // The map block begins with two signed 16-bit values, the item count and then the byte
            // size, matching what EncodeAssemblyMapItems writes.
            int assemblyMapItemsCount = BitConverter.ToInt16(this.rawData, offset);
            offset += 2;
            int assemblyMapItemsSize = BitConverter.ToInt16(this.rawData, offset);
            offset += 2;

            // A negative size read from the data makes this allocation throw before the length
            // check runs.
            byte[] assemblyMapItems = new byte[assemblyMapItemsSize];

            if (this.rawData.Length < (assemblyMapItemsSize + offset))
            {
                System.Console.WriteLine("AssemblyMapItems Insufficent data");
                return false;
            }
            Buffer.BlockCopy(this.rawData, offset, assemblyMapItems, 0, assemblyMapItemsSize);
            offset += assemblyMapItemsSize;

            // Decoded items are appended to the existing list, which is not cleared first.
            // Decoding twice duplicates the maps.
            if (!DecodeAssemblyMapItems(assemblyMapItems, assemblyMapItemsCount, isaSymbolFile))
            {
                System.Console.WriteLine("DecodeAssemblyMapItems failed.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Encode the AssemblyMap array into a byte array
        /// </summary>
        /// <param name="isaSymbolFile">IsaSymbolFIle created from the ZalveLia TAG-DB.CSV file.</param>
        /// <returns></returns>
        private byte[] EncodeAssemblyMapItems(IsaSymbolFile isaSymbolFile)
        {
            // The first 4 bytes hold the item count and the total byte size. The size is filled in
            // after the loop, once all items have been encoded.
            byte[] rawAssemblyItems = new byte[4];
            Int16 encodedByteCount = 0;
            // The count and size are Int16, so more than 32767 items or bytes wrap around.
            Int16 numberOfMapItems = (Int16)this.AssemblyMaps.Count;
            byte[] count0 = BitConverter.GetBytes(numberOfMapItems);

            // 2 bytes for the count of AssemblyMapItems in the Assembly array
            System.Buffer.BlockCopy(count0, 0, rawAssemblyItems, 0, 2);

            //for each AssemblyMapItem in the Assembly Array
            for (int i = 0; i < numberOfMapItems; i++)
            {
                IXMSAssemblyMapItem mapItem = this.assemblyMaps[i];
                Console.WriteLine("Encoding IXMSAssemblyMapItem instance " + mapItem.ToString());

                mapItem.Encode(isaSymbolFile);
                // Each item's encoded length is added here. DecodeAssemblyMapItems assumes every
                // item is 10 bytes.
                encodedByteCount += (Int16)mapItem.RawData.Length;
                ArrayHelper.AppendToArray(ref rawAssemblyItems, mapItem.RawData);
            }

            
            // 2 bytes the size of the assembly map items in bytes.
            byte[] rawByteCount = BitConverter.GetBytes(encodedByteCount);
            Buffer.BlockCopy(rawByteCount, 0, rawAssemblyItems, 2, 2);

            return rawAssemblyItems;
        }//end private byte[] EncodeAssemblyMapItems(IsaSymbolFile isaSymbolFile)
        /// <summary>
        /// Decode the raw byte data into our object using this method
        /// </summary>
        /// <param name="data"></param>
        /// <param name="count"></param>
        /// <param name="isaSymbolFile">IsaSymbolFIle created from the ZalveLia TAG-DB.CSV file.</param>
        /// <returns></returns>
        private bool DecodeAssemblyMapItems(byte[] data, int count, IsaSymbolFile isaSymbolFile)
        {
            //parse each IXMSAssemblyItem
            int offset = 0;
            for (int i = 0; i < count; i++)
            {
                // Every item is read as a fixed 10-byte record.
                int itemLength = 10;        // sizeof(assemblyMapItem) 
                byte[] item = new byte[itemLength];

                // If the data runs out before all the items are read, the call fails. Items
                // already added stay in assemblyMaps.
                if (data.Length < (offset + itemLength))
                {
                    return false;
                }
                Buffer.BlockCopy(data, offset, item, 0, itemLength);
                offset += itemLength;

                IXMSAssemblyMapItem newItem = new IXMSAssemblyMapItem();
                newItem.RawData = item;

                if (newItem.Decode(isaSymbolFile))
                {
                    this.assemblyMaps.Add(newItem);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }//end private bool DecodeAssemblyMapItems(byte[] data, int count, IsaSymbolFile isaSymbolFile)
        #endregion
    }
}
