using System;
using System.Collections.Generic;
using System.Text;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
	/// <summary>
	/// Wire format: a 4-byte little-endian length that leaves out itself, then repeated [4-byte key
	/// length][UTF-16 key][4-byte value length][value]. The value under the key "data" is raw bytes
	/// and goes into DataAttachment. Every other value is UTF-16 text.
	/// </summary>
	internal class Packet
	{
		private Dictionary<string, string> packetDictionary = new Dictionary<string, string>();
		private byte[] dataAttachment = new byte[] { };

		public byte[] DataAttachment
		{
			get { return dataAttachment; }
			set
			{
				if ( null == value )
				{
					dataAttachment = new byte[]{};
					return;
				}
				dataAttachment = value;
			}
		}

		/// <summary>
		/// An all-zero 4-byte buffer, which is a packet with an embedded length of 0 and no
		/// entries.
		/// </summary>
		public Packet()
			: this(new byte[4])
		{
		}

		

		public Dictionary<string, string> PacketDictionary
		{
			// Return a copy, so we can freely copy this class.
			get { return new Dictionary<string, string>(packetDictionary); }
		}

		public Packet(Byte[] initData)
			: this(initData, initData.Length)
		{
		}
		
		public Packet(Byte[] initData, int initLength)
			: this(initData, initLength, 0)
		{
		}

		public Packet(Byte [] initData, int initLength, int initOffset)
		{
			// Build a packet from some input data.

			// Sanity Checks.
			if (null == initData)
			{
				throw new System.NullReferenceException();
			}

			try
			{

				// We need initLength so we know what value to start our cursor at.
				if (4 > initLength) {
					throw new ArgumentException("Packet length must be at least 4 bytes.");
				}

				// Sanity check to see if the data is good.  We could throw/catch null refs, but critically important
				// that we realize the data is not what we expect here
				if (BitConverter.ToInt32(initData, initOffset) + 4 != initLength) {
					throw new ArgumentException("Embedded packet length doesn't correlate to actual packet length.");
				}

				// Domain tests on the length.
				if (0 > initOffset) {
					throw new ArgumentException("Negative offset into packet not allowed.");
				}
	
				if (initLength + initOffset > initData.Length) {
					throw new ArgumentException("Offset plus length would index past the end of the buffer.");
				}

				// I'll call index #0 of the packet to be "the four bytes corresponding to the length of the entire
				// packet".
				int packetDataIndex = 4 + initOffset;
			
				while (packetDataIndex < initOffset + initLength)
				{
					int thisKeyLength = BitConverter.ToInt32(initData, packetDataIndex);
					packetDataIndex += 4;

					if (packetDataIndex + thisKeyLength > initOffset + initLength)
					{
						throw new ArgumentException("Key length is too long and would index past the end of the packet.");
					}

					// Lengths are in bytes. An odd length cuts off the last UTF-16 character. A
					// duplicate key keeps its last value.
					string thisKey = System.Text.Encoding.Unicode.GetString(initData, packetDataIndex, thisKeyLength);
					packetDataIndex += thisKeyLength;

					// No check that 4 bytes remain for the value length. A short tail throws here
					// and is rethrown below as ArgumentException.
					int thisValueLength = BitConverter.ToInt32(initData, packetDataIndex);
					packetDataIndex += 4;

					if (packetDataIndex + thisValueLength > initOffset + initLength)
					{
						throw new System.ArgumentException("Value length is too long and would index past the end of the packet.");
					}

					// The data attachment is a raw byte array
					if ("data" == thisKey)
					{
						dataAttachment = new Byte[thisValueLength];

						for (int d = 0; d < thisValueLength; d++)
						{
							dataAttachment[d] = initData[packetDataIndex + d];
						}

					}
					else
					{
						string thisValue = System.Text.Encoding.Unicode.GetString(initData, packetDataIndex, thisValueLength);
						packetDictionary[thisKey] = thisValue;
					}

					packetDataIndex += thisValueLength;

				}
			}
			catch (Exception e)
			{
				throw new ArgumentException("Invalid data for Packet initialization.", e);
			}

		}

		/// <summary>
		/// Example: one entry {"a":"b"} gives a key of 2 bytes and a value of 2 bytes, so the
		/// length field is 4+2+4+2 = 12 and the array is 16 bytes.
		/// </summary>
		public byte[] GetBytes()
		{
			// Serialize packet into packet structure:
			// size (includes only payload and DATA chunk) + K/V Data + 4 bytes for data.length
			// Size excludes the 4 byte size field itself.

			// List of bytes to generically accept whatever the K/V nuggets need.
			List<Byte> bytes = new List<Byte>(500 + dataAttachment.Length);

			// length not included in nugget sizes or overall package size.
			int thisPacketLength = 0;
			bytes.AddRange(BitConverter.GetBytes(thisPacketLength));

			foreach (string key in packetDictionary.Keys)
			{
				Byte[] thisKey = Encoding.Unicode.GetBytes(key);
				Int32 thisKeyLength = thisKey.Length;

				bytes.AddRange(BitConverter.GetBytes(thisKeyLength));
				bytes.AddRange(thisKey);

				thisPacketLength += 4 + thisKeyLength;

				Byte[] thisValue = Encoding.Unicode.GetBytes(packetDictionary[key]);
				Int32 thisValueLength = thisValue.Length;

				bytes.AddRange(BitConverter.GetBytes(thisValueLength));
				bytes.AddRange(thisValue);

				thisPacketLength += 4 + thisValueLength;
			}

			// When data attachments are empty, just leave them out.
			if (dataAttachment.Length != 0)
			{
				// store the "data" keyword
				Byte[] thisKey = Encoding.Unicode.GetBytes("data");
				Int32 thisKeyLength = thisKey.Length;

				bytes.AddRange(BitConverter.GetBytes(thisKeyLength));
				bytes.AddRange(thisKey);

				thisPacketLength += 4 + thisKeyLength;

				int thisValueLength = dataAttachment.Length;
				bytes.AddRange(BitConverter.GetBytes(thisValueLength));
				bytes.AddRange(dataAttachment);
				thisPacketLength += 4 + thisValueLength;
			}
			

			// Now that the size is known, write it into the leading length field.
			byte[] thisPacketLengthBytes = BitConverter.GetBytes(thisPacketLength);
			bytes[0] = thisPacketLengthBytes[0];
			bytes[1] = thisPacketLengthBytes[1];
			bytes[2] = thisPacketLengthBytes[2];
			bytes[3] = thisPacketLengthBytes[3];

			return bytes.ToArray();
		}

		public string this[string index]
		{
			get
			{
				if (packetDictionary.ContainsKey(index))
				{
					return packetDictionary[index];
				}
				else
				{
					return null;
				}
			}
			set
			{
				// "data" is kept for the attachment. If it were stored as text, it would collide
				// with the raw bytes when parsing.
				if ("data" == index) {
					throw new ArgumentException("'data' is a reserved key.");
				}
					
				packetDictionary[index] = value;
			}
		}
	}
}
