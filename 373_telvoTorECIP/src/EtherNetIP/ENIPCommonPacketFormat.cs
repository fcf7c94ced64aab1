/*
 * Builds and parses a list of typed items, whose byte form is a 16-bit item count followed by each
 * item's own encoding. The AddCPFItem overloads add an item with data, with a 2-byte sequence
 * number in front of the data, or with no data. Encode has each item encode itself before joining
 * them, and Decode walks the buffer item by item, using each parsed item's Data length to find the
 * next one. ReturnDataFromMatchingItem looks up data by item type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace telvoTor.ECIP.EtherNetIP
{
    public class ENIPCommonPacketFormat
    {
        private byte[] rawData;
        private List<ENIPDataAddressItem> cPFItems;
        public byte[] RawData { get { return this.rawData; } set { this.rawData = value; } }

        public List<ENIPDataAddressItem> CPFItems { get { return this.cPFItems; } set { this.cPFItems = value; } }

        public ENIPCommonPacketFormat()
        {
            this.cPFItems = new List<ENIPDataAddressItem>();
        }

        public void AddCPFItem(ENIPDataAddressItem.ENIPCommonPacketFormatItem typeID, byte[] data)
        {
            ENIPDataAddressItem dataAddressItem = new ENIPDataAddressItem();
            dataAddressItem.TypeID = typeID;
            dataAddressItem.Data = data;
            this.cPFItems.Add(dataAddressItem);
        }

        /// <summary>
        /// The sequence number fills the first two bytes of the item data, so 3 data bytes become a
        /// 5-byte item payload.
        /// </summary>
        public void AddCPFItem(ENIPDataAddressItem.ENIPCommonPacketFormatItem typeID, ushort sequenceNumber, byte[] data)
        {
            ENIPDataAddressItem dataAddressItem = new ENIPDataAddressItem();
            dataAddressItem.TypeID = typeID;
            byte[] bytes = BitConverter.GetBytes(sequenceNumber);
            byte[] dst = new byte[data.Length + 2];
            Buffer.BlockCopy((Array)bytes, 0, (Array)dst, 0, 2);
            Buffer.BlockCopy((Array)data, 0, (Array)dst, 2, data.Length);
            dataAddressItem.Data = dst;
            this.cPFItems.Add(dataAddressItem);
        }

        public void AddCPFItem(ENIPDataAddressItem.ENIPCommonPacketFormatItem typeID)
        {
            ENIPDataAddressItem dataAddressItem = new ENIPDataAddressItem();
            dataAddressItem.TypeID = typeID;
            dataAddressItem.Data = new byte[0];
            this.cPFItems.Add(dataAddressItem);
        }

        /// <summary>
        /// Returns the data of the first item with the given type; if none matches, it returns
        /// false and leaves data as passed in.
        /// </summary>
        public bool ReturnDataFromMatchingItem(ENIPDataAddressItem.ENIPCommonPacketFormatItem typeID, ref byte[] data)
        {
            foreach (ENIPDataAddressItem dataAddressItem in this.cPFItems)
            {
                if (dataAddressItem.TypeID == typeID)
                {
                    data = dataAddressItem.Data;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Works in two passes: the first encodes each item and adds up the sizes, the second
        /// copies the items after the count. For example, items of 4 and 10 encoded bytes give 2 +
        /// 4 + 10 = 16 bytes.
        /// </summary>
        public void Encode()
        {
            int size = 2;
            foreach (ENIPDataAddressItem cpfItem in this.cPFItems)
            {
                cpfItem.Encode();
                int itemEnd = size + cpfItem.RawData.Length;
                size = itemEnd < 0 ? 0 : itemEnd;
            }
            byte[] buffer = new byte[size < 0 ? 0 : size];
            int countOffset = 0;
            Buffer.BlockCopy((Array)BitConverter.GetBytes((ushort)this.cPFItems.Count), 0, (Array)buffer, countOffset, 2);
            int itemOffset = countOffset + 2;
            foreach (ENIPDataAddressItem cpfItem in this.cPFItems)
            {
                Buffer.BlockCopy((Array)cpfItem.RawData, 0, (Array)buffer, itemOffset, cpfItem.RawData.Length);
                int itemEnd = itemOffset + cpfItem.RawData.Length;
                itemOffset = itemEnd < 0 ? 0 : itemEnd;
            }
            this.rawData = buffer;
        }

        public bool Decode()
        {
            // The list is replaced at the start, so even a failed Decode leaves only the items
            // parsed in this call.
            this.cPFItems = new List<ENIPDataAddressItem>();
            if (this.rawData.Length < 2)
                return false;
            int countOffset = 0;
            int itemCount = (int)BitConverter.ToUInt16(this.rawData, countOffset);
            int itemOffset = countOffset + 2;
            int itemIndex = 0;
            // A count of 0 skips the loop and returns true with an empty list.
            while (itemIndex < itemCount)
            {
                // Each item gets the whole rest of the buffer and reads its own extent from it.
                int length = this.rawData.Length - itemOffset;
                byte[] dst = new byte[length < 0 ? 0 : length];
                int copyStart = itemOffset < 0 ? 0 : itemOffset;
                Buffer.BlockCopy((Array)this.rawData, copyStart, (Array)dst, 0, this.rawData.Length - itemOffset);
                ENIPDataAddressItem dataAddressItem = new ENIPDataAddressItem();
                dataAddressItem.RawData = dst;
                // A failing item stops parsing with false, and the items parsed before it stay in
                // the list.
                if (!dataAddressItem.Decode())
                    return false;
                // Moves ahead by a 4-byte item header plus the parsed data length, which is the
                // space each item is taken to occupy.
                int itemEnd = itemOffset + 4 + dataAddressItem.Data.Length;
                itemOffset = itemEnd < 0 ? 0 : itemEnd;
                this.cPFItems.Add(dataAddressItem);
                ++itemIndex;
            }
            return true;
        }
    }
}
