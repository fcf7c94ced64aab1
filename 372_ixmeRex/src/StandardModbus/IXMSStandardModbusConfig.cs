/*
 * Holds standard Modbus settings: an enabled flag, a node address, an address offset type and a
 * list of tag map items. Encode fills RawData with three header bytes followed by the block built
 * by EncodeModbusMapItems. That block holds a two-byte item count, a two-byte total length, then
 * each item's own bytes. Decode reads the same layout back, cutting items into fixed eight-byte
 * records and appending each one to MapItems. Both directions take the symbol file because every
 * item encodes and decodes through it. The XML attributes let the same object serve as serialized
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using telvoTor;
using telvoTor.Utility;
using ixmeRex.EnronModbusIXMS;
using ixmeRex.IXMS;

using ixmeRex.WorkBench;
using System.Reflection;

namespace ixmeRex.StandardModbus
{
	//------------------------------------------------------
	public class IXMSStandardModbusConfig
	{
		private	byte[]	rawData;

		private bool							enabled;
		private byte							nodeAddress;
		private IXMSModbusAddressOffsetType		addressOffsetType;

		private List<IXMSStandardModbusTagItem>	mapItems;

        public const byte minDatalength = 3; // enabled(1)+node address(1)+address offset type(1)

        private int mapMaxItems = 1000;

		public IXMSStandardModbusConfig()
		{
			//set defaults
			this.enabled					= false;
			this.addressOffsetType			= IXMSModbusAddressOffsetType.PLC;
			this.nodeAddress				= 1;

			this.mapItems = new List<IXMSStandardModbusTagItem>();
		}

		[XmlIgnore]
		public byte[] RawData { get { return this.rawData; } set { this.rawData = value; } }

		[XmlAttribute("Enabled")]
		public bool		Enabled { get { return this.enabled; } set { this.enabled = value; } }

		[XmlAttribute("AddressOffsetType")]
		public IXMSModbusAddressOffsetType		AddressOffsetType		
		{ get { return this.addressOffsetType; } set { this.addressOffsetType = value; } }

		[XmlAttribute("NodeAddress")]
		public byte	NodeAddress				
		{ get { return this.nodeAddress; } set { this.nodeAddress = value; } }

		public List<IXMSStandardModbusTagItem>	MapItems				
		{ get { return this.mapItems; } set { this.mapItems = value; } }

		[Browsable(false)]
		[XmlIgnore]
		public int MapMaxItems { get { return this.mapMaxItems; } }

		/// <summary>
		/// Layout example: two items of 8 bytes each give 3 header bytes, 2 count bytes, 2 length
		/// bytes and 16 item bytes, 23 bytes in all. Each item's Encode replaces that item's
		/// RawData along the way.
		/// </summary>
		public void	Encode(IsaSymbolFile isaSymbolFile)
		{
			//----------------------------------------------

			int offset = 0;

			byte[]	modbusMapItemsData = this.EncodeModbusMapItems(isaSymbolFile);

			int datalength = IXMSStandardModbusConfig.minDatalength + modbusMapItemsData.Length;
			byte[] data = new byte[datalength];

			data[offset] = (byte)(this.enabled == true ? 1 : 0);
			offset++;

			data[offset] = this.nodeAddress;
			offset++;

			// The offset type is stored in a single byte, so the enum value is cut to its low
			// eight bits.
			data[offset] = (byte)(this.addressOffsetType);
			offset++;

			//----------------------------------------------

			//----------------------------------------------
			//copy resultant data to destination array
			Buffer.BlockCopy(modbusMapItemsData, 0, data, offset, modbusMapItemsData.Length);
			//----------------------------------------------
			this.rawData = data;
		}

		/// <summary>
		/// Decoded items are appended to the existing MapItems without clearing it first, so
		/// decoding into an object that already holds items keeps both sets.
		/// </summary>
		public bool Decode(IsaSymbolFile isaSymbolFile)
		{
            if (this.rawData.Length < IXMSStandardModbusConfig.minDatalength)
                return false;
			//----------------------------------------------

			int offset = 0;

			// Any byte other than 1 decodes as disabled.
			this.enabled = this.rawData[offset] == 1 ? true : false;
			offset++;

			this.nodeAddress = this.rawData[offset];
			offset++;

			this.addressOffsetType =(IXMSModbusAddressOffsetType)(this.rawData[offset]);
			offset++;

			//----------------------------------------------
			//tag map items
			//----------------------------------------------
			int count = BitConverter.ToInt16(this.rawData, offset);
			offset += 2;

			// The count comes from bytes 3 and 4 and the total length from bytes 5 and 6, so the
			// item records start at offset 7.
			int totalLength = BitConverter.ToInt16(this.rawData, offset);
			offset += 2;

			byte[] data = new byte[totalLength];

            // A block shorter than its declared length returns false before any copy takes place.
            if (this.rawData.Length < totalLength + offset)
			{
                Console.WriteLine("TagMapItems Insufficent data");
                return false;
			}
			Buffer.BlockCopy(this.rawData, offset, data, 0, totalLength);
			offset += totalLength;

			// The count, not totalLength, decides how many item records are read.
			if (this.DecodeModbusMapItems(data, count, isaSymbolFile) == false)
			{
				Console.WriteLine("DecodeModbusMapItems failed.");
				return false;
			}
			//----------------------------------------------

			

			return true;
		}

		/// <summary>
		/// Returns the DescriptionAttribute text of the given member. For a member without a
		/// description attr is null, and the last line throws.
		/// </summary>
		public string ConvertAddressOffsetTypeToText(IXMSModbusAddressOffsetType offsetType)
		{
			FieldInfo fi = typeof(IXMSModbusAddressOffsetType).GetField(offsetType.ToString());

			DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));

			return attr.Description;
		}

		/// <summary>
		/// Compares the trimmed text exactly, case included, with each member's description. Text
		/// that matches no description falls back to Normal.
		/// </summary>
		public IXMSModbusAddressOffsetType ConvertTextToAddressOffsetType(string offsetText)
		{

			foreach (IXMSModbusAddressOffsetType protocolType in Enum.GetValues(typeof(IXMSModbusAddressOffsetType)))
			{
				FieldInfo fi = typeof(IXMSModbusAddressOffsetType).GetField(protocolType.ToString());

				DescriptionAttribute attr = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
				if (attr.Description == offsetText.Trim())
				{
					return protocolType;
				}
			}

			return IXMSModbusAddressOffsetType.Normal;
		}

		private byte[] EncodeModbusMapItems(IsaSymbolFile isaSymbolFile)
		{
			// The first four bytes hold the count and a placeholder for the total length. The
			// length is written after the loop, once every item has been encoded.
			byte[] data = new byte[4];

			short length = 0;
			short count = (short)this.mapItems.Count;
			byte[] countData = BitConverter.GetBytes(count);
			Buffer.BlockCopy(countData, 0, data, 0, 2);

			for (int index = 0; index < count; index++)
			{
				IXMSStandardModbusTagItem mapItem = this.mapItems[index];
				Console.WriteLine("Encoding IXMSStandardModbusTagItem instance " + mapItem.ToString());
				mapItem.Encode(isaSymbolFile);

				// The total length is summed as a short, so item bytes totalling more than 32767
				// wrap to a negative value.
				length += (short)mapItem.RawData.Length;

				// data is passed by ref so AppendToArray can replace it with a larger array.
				ArrayHelper.AppendToArray(ref data, mapItem.RawData);
			}

			byte[] lengthData = BitConverter.GetBytes(length);
			Buffer.BlockCopy(lengthData, 0, data, 2, 2);

			return data;
		}

		private bool DecodeModbusMapItems(byte[] data, int count, IsaSymbolFile isaSymbolFile)
		{
			int offset = 0;

			for (int index = 0; index < count; index++)
			{
				// Each item takes exactly eight bytes. With a count of 3, the items are read from
				// offsets 0, 8 and 16.
				int structSize = 8;
				byte[] structData = new byte[structSize];
				
				if (data.Length < offset + structSize)
	                return false;

				Buffer.BlockCopy(data, offset, structData, 0, structSize);
				offset += structSize;

				IXMSStandardModbusTagItem mapItem = new IXMSStandardModbusTagItem();
				mapItem.RawData = structData;
				// One item that fails to decode stops the loop and returns false, but items added
				// before it stay in MapItems.
				if (mapItem.Decode(isaSymbolFile) == true)
				{
					this.mapItems.Add(mapItem);
				}
				else
					return false;
			}

			return true;
		}
	}
	//------------------------------------------------------
}
