/*
 * Holds one configuration and converts it to and from a flat byte image. Encode asks each map item
 * and report to encode itself, then packs a fixed header and two length-prefixed blocks into
 * RawData. Decode reverses that from RawData and hands each item's and report's slice to a new
 * object's own Decode. The IsaSymbolFile passed in lets those items translate between tag names
 * and tag addresses. The description converters translate the address offset enum to and from its
 * DescriptionAttribute text.
 */
namespace ixmeRex.EnronModbusIXMS
{
    using ixmeRex.ZalveLia;
    using ixmeRex.StandardModbus;
    using ixmeRex.WorkBench;
    using telvoTor.Utility;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using System.Xml.Serialization;

    public class IXMSEnronModbusConfig
    {
        /// <summary>
        /// Exposed read-only through MapMaxItems, which is hidden from property grids and from XML.
        /// </summary>
        private int mapMaxItems = 1000;
        /// <summary>
        /// Written by Encode and read by Decode. It is XmlIgnore, so it never appears in saved XML.
        /// </summary>
        private byte[] rawData;

        private bool enabled;
        private bool acknowledgeLogReq;
        private IXMSModbusAddressOffsetType addressOffsetType;
        private byte nodeAddress;
        private List<IXMSEnronModbusTagItem> mapItems;
        private ushort eventRegister;
        private ushort defaultChangeMap;
        private string eventTable;

        private List<IXMSEnronReport> reports;

        #region public properties

        [XmlIgnore]
        public byte[] RawData
        {
            get { return rawData; }
            set { rawData = value; }
        }

        [XmlAttribute("Enabled")]
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        [XmlAttribute("AckgeLogReq")]
        public bool AcknowledgeLogReq
        {
            get { return acknowledgeLogReq; }
            set { acknowledgeLogReq = value; }
        }

        [XmlAttribute("AddressOffsetType")]
        public IXMSModbusAddressOffsetType AddressOffsetType
        {
            get { return addressOffsetType; }
            set { addressOffsetType = value; }
        }

        [XmlAttribute("NodeAddress")]
        public byte NodeAddress
        {
            get { return nodeAddress; }
            set { nodeAddress = value; }
        }

        public List<IXMSEnronModbusTagItem> MapItems
        {
            get { return mapItems; }
            set { mapItems = value; }
        }

        [XmlAttribute("EventRegister")]
        public ushort EventRegister
        {
            get { return eventRegister; }
            set { eventRegister = value; }
        }

        [XmlAttribute("DefaultChangeMap")]
        public ushort DefaultChangeMap
        {
            get { return defaultChangeMap; }
            set { defaultChangeMap = value; }
        }

        [XmlAttribute("EventTable")]
        public string EventTable
        {
            get { return eventTable; }
            set { eventTable = value; }
        }

        public List<IXMSEnronReport> Reports
        {
            get { return reports; }
            set { reports = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public int MapMaxItems
        {
            get { return mapMaxItems; }
        } 
        #endregion

        public IXMSEnronModbusConfig()
        {
            enabled = false;
            addressOffsetType = IXMSModbusAddressOffsetType.PLC;
            nodeAddress = 2;
            mapItems = new List<IXMSEnronModbusTagItem>();
            eventRegister = 0;
            defaultChangeMap = 0;
            eventTable = "";

            reports = new List<IXMSEnronReport>();
        }
        /// <summary>
        /// Returns the first report whose RegisterReference equals the register. It returns null
        /// when there are no reports or none match.
        /// </summary>
        public IXMSEnronReport GetReportFromRegister(ushort register)
        {
            if (reports == null)
            {
                return null;
            }

            for (int r = 0; r < reports.Count; r++)
            {
                if (reports[r].RegisterReference == register)
                {
                    return reports[r];
                }
            }

            return null;
        }

        /// <summary>
        /// Layout: enabled, acknowledge flag, node address and offset type use one byte each, the
        /// event register uses two, and the event table gets a 33-byte slot. The map block and then
        /// the report block follow. Each block starts with a two-byte count and a two-byte data
        /// length.
        /// </summary>
        public void Encode(IsaSymbolFile isaSymbolFile)
        {
            int dataIndex = 0;

            byte[] mapBytes = EncodeEnronMapItems(isaSymbolFile);
            byte[] reportBytes = EncodeEnronReports(isaSymbolFile);
            // The fixed part is 39 bytes. For example, two 12-byte map items and no reports give
            // map and report blocks of 28 and 4 bytes, for 71 bytes in all.
            int length = 1 + 1 + 1 + 1 + 2 + 33 + mapBytes.Length + reportBytes.Length;
            byte[] bytes = new byte[length];

            bytes[dataIndex] = (byte)(this.enabled ? 1 : 0);
            dataIndex++;

            bytes[dataIndex] = (byte)(this.acknowledgeLogReq ? 1 : 0);
            dataIndex++;

            bytes[dataIndex] = nodeAddress;
            dataIndex++;

            bytes[dataIndex] = (byte)addressOffsetType;
            dataIndex++;


            // BitConverter uses the machine's byte order, so Decode must run with the same byte
            // order to read these values back.
            Buffer.BlockCopy(BitConverter.GetBytes(eventRegister), 0, bytes, dataIndex, 2);
            dataIndex += 2;


            byte[] eventTableBytes = ArrayHelper.ShortStringToArray(eventTable);
            Buffer.BlockCopy(eventTableBytes, 0, bytes, dataIndex, eventTableBytes.Length);
            // Advances by the full 33-byte slot whatever the string's length. The gap is left zero
            // by the new array, and the map block always starts at offset 39.
            dataIndex += 33;

            Buffer.BlockCopy(mapBytes, 0, bytes, dataIndex, mapBytes.Length);
            dataIndex += mapBytes.Length;

            Buffer.BlockCopy(reportBytes, 0, bytes, dataIndex, reportBytes.Length);
            dataIndex += reportBytes.Length;


            rawData = bytes;
        }

        public bool Decode(IsaSymbolFile isaSymbolFile)
        {
            // Checks only a minimum length before reading fields in order. Each block is
            // bounds-checked again before it is copied.
            if (rawData.Length < 11)
            {
                return false;
            }

            int dataIndex = 0;

            enabled = (rawData[dataIndex] == 1);
            dataIndex++;

            acknowledgeLogReq = (rawData[dataIndex] == 1);
            dataIndex++;

            nodeAddress = rawData[dataIndex];
            dataIndex++;

            addressOffsetType = (IXMSModbusAddressOffsetType)rawData[dataIndex];
            dataIndex++;


            eventRegister = BitConverter.ToUInt16(rawData, dataIndex);
            dataIndex += 2;

            // The helper advances dataIndex itself through the ref argument, so the block headers
            // are read from wherever it stops.
            eventTable = ArrayHelper.ShortStringFromArray(rawData, ref dataIndex, 32);


            // Count and length are read as signed 16-bit values. A length above 32767 comes back
            // negative.
            int countMapItems = BitConverter.ToInt16(rawData, dataIndex);
            dataIndex += 2;

            int lengthMapItems = BitConverter.ToInt16(rawData, dataIndex);
            dataIndex += 2;

            byte[] mapData = new byte[lengthMapItems];
            // Rejects a map block that claims more bytes than remain, before copying.
            if (rawData.Length < (lengthMapItems + dataIndex))
            {
                Console.WriteLine("TagMapItems Insufficent data");
                return false;
            }

            Buffer.BlockCopy(rawData, dataIndex, mapData, 0, lengthMapItems);
            dataIndex += lengthMapItems;
            // Decoded items are appended to mapItems, and it is not cleared first. Decoding into
            // an object that already has items keeps the old ones before the new.
            if (!DecodeEnronMapItems(mapData, (int)countMapItems, isaSymbolFile))
            {
                Console.WriteLine("DecodeEnronMapItems failed.");
                return false;
            }


            // The report block header follows right after the map data, matching the order Encode
            // wrote.
            int countReport = BitConverter.ToInt16(rawData, dataIndex);
            dataIndex += 2;

            int lengthReport = BitConverter.ToInt16(rawData, dataIndex);
            dataIndex += 2;

            byte[] reportData = new byte[lengthReport];
            if (rawData.Length < (lengthReport + dataIndex))
            {
                Console.WriteLine("Report Insufficent data");
                return false;
            }

            Buffer.BlockCopy(rawData, dataIndex, reportData, 0, lengthReport);
            dataIndex += lengthReport;


            if (!DecodeEnronReports(reportData, (int)countReport, isaSymbolFile))
            {
                Console.WriteLine("DecodeEnronReports failed.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares each enum member's DescriptionAttribute text with the trimmed input,
        /// case-sensitively. The first match wins. Every member must carry a DescriptionAttribute,
        /// because its Description is read without a null check.
        /// </summary>
        public IXMSModbusAddressOffsetType ConvertTextToAddressOffsetType(string offsetText)
        {
            foreach (IXMSModbusAddressOffsetType offsetType in Enum.GetValues(typeof(IXMSModbusAddressOffsetType)))
            {
                FieldInfo fi = typeof(IXMSModbusAddressOffsetType).GetField(offsetType.ToString());

                DescriptionAttribute attributes = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
                if (attributes.Description == offsetText.Trim())
                {
                    return offsetType;
                }
            }

            // Text that matches no description maps to Normal, not to the constructor default PLC.
            return IXMSModbusAddressOffsetType.Normal;
        }

        /// <summary>
        /// The inverse of ConvertTextToAddressOffsetType, with the same requirement that the
        /// value's member carry a DescriptionAttribute.
        /// </summary>
        public string ConvertAddressOffsetTypeToText(IXMSModbusAddressOffsetType offsetType)
        {
            FieldInfo fi = typeof(IXMSModbusAddressOffsetType).GetField(offsetType.ToString());

            DescriptionAttribute attributes = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

            return attributes.Description;
        }
        private byte[] EncodeEnronMapItems(IsaSymbolFile isaSymbolFile)
        {
            // The first four bytes are reserved for the count and the total length. The length is
            // filled in only after all items are appended, once it is known.
            byte[] bytes = new byte[4];
            short totalDataLength = 0;

            short countItems = (short)mapItems.Count;
            byte[] countItemBytes = BitConverter.GetBytes(countItems);
            Buffer.BlockCopy(countItemBytes, 0, bytes, 0, 2);

            for (int i = 0; i < countItems; i++)
            {
                IXMSEnronModbusTagItem mapItem = mapItems[i];
                Console.WriteLine("Encoding IXMSEnronModbusTagItem instance " + mapItem.ToString());
                mapItem.Encode(isaSymbolFile);
                // Each item's own Encode must run first, so RawData is current before its length
                // is added.
                totalDataLength += (short)mapItem.RawData.Length;
                ArrayHelper.AppendToArray(ref bytes, mapItem.RawData);
            }

            // Total data length excludes the 4-byte header. For three 12-byte items it is 36, and
            // the block is 40 bytes.
            byte[] totalDataLengthBytes = BitConverter.GetBytes(totalDataLength);
            Buffer.BlockCopy(totalDataLengthBytes, 0, bytes, 2, 2);

            return bytes;
        }
        private byte[] EncodeEnronReports(IsaSymbolFile isaSymbolFile)
        {
            byte[] bytes = new byte[4];
            short totalDataLength = 0;

            short countItems = (short)reports.Count;
            byte[] countItemBytes = BitConverter.GetBytes(countItems);
            Buffer.BlockCopy(countItemBytes, 0, bytes, 0, 2);

            for (int i = 0; i < countItems; i++)
            {
                IXMSEnronReport report = reports[i];
                Console.WriteLine("Encoding IXMSEnronReport instance " + report.ToString());
                report.Encode(isaSymbolFile);
                totalDataLength += (short)report.RawData.Length;
                ArrayHelper.AppendToArray(ref bytes, report.RawData);
            }

            byte[] totalDataLengthBytes = BitConverter.GetBytes(totalDataLength);
            Buffer.BlockCopy(totalDataLengthBytes, 0, bytes, 2, 2);

            return bytes;
        }
        /// <summary>
        /// Every map item takes the same fixed size, IXMSEnronModbusTagItem.dataLen. The data is
        /// cut into equal slices of that size.
        /// </summary>
        private bool DecodeEnronMapItems(byte[] data, int count, IsaSymbolFile isaSymbolFile)
        {
            int index = 0;

            for (int p = 0; p < count; p++)
            {
                int itemSize = IXMSEnronModbusTagItem.dataLen;
                byte[] itemdata = new byte[itemSize];
                // Stops with failure if the declared count needs more bytes than the block holds.
                if (data.Length < index + itemSize)
                {
                    return false;
                }

                Buffer.BlockCopy(data, index, itemdata, 0, itemSize);
                index += itemSize;

                IXMSEnronModbusTagItem newItem = new IXMSEnronModbusTagItem();
                newItem.RawData = itemdata;

                // One item that fails to decode aborts the whole decode. Items already added stay
                // in mapItems.
                if (newItem.Decode(isaSymbolFile))
                {
                    mapItems.Add(newItem);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Reports vary in size, so each one's length is read from its own header before its slice
        /// is cut.
        /// </summary>
        private bool DecodeEnronReports(byte[] data, int count, IsaSymbolFile isaSymbolFile)
        {
            int index = 0;

            for (int c = 0; c < count; c++)
            {
                if (data.Length < index + 20)
                {
                    return false;
                }

                // At least 20 bytes must be present before this read, which is why the check above
                // comes first.
                int n = BitConverter.ToInt16(data, index + 18);//offset 18 = number of registers; 20 byte header + 4 bytes per register

                // For example, a report with 3 registers occupies 20 + 3 × 4 = 32 bytes, and the
                // next report starts 32 bytes later.
                int rptSize = 20 + (n * 4);
                byte[] rptData = new byte[rptSize];
                if (data.Length < index + rptSize)
                {
                    return false;
                }

                Buffer.BlockCopy(data, index, rptData, 0, rptSize);
                index += rptSize;

                IXMSEnronReport newReport = new IXMSEnronReport();
                newReport.RawData = rptData;

                if (newReport.Decode(isaSymbolFile))
                {
                    reports.Add(newReport);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }
    }
}
