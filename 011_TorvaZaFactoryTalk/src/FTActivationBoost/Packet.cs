/*
 * Key/value message with an optional raw byte attachment, converted to and from a length-prefixed
 * byte layout. Text entries are kept as strings in a private dictionary, and the reserved key
 * "data" carries the attachment instead. The parsing constructor validates lengths and rebuilds
 * the dictionary, and GetBytes writes the same layout back, so a packet round-trips through its
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    class Packet
    {
        // Packet is a Dictionary< string, string > with
        //   1) an optional binary blob with key "data", and
        //   2) convenience GetBytes() and from-bytes constructor methods.

        private Dictionary<string, string> packetDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Never null: the setter swaps null for an empty array, and an empty attachment is left
        /// out of GetBytes entirely.
        /// </summary>
        private byte[] dataAttachment = new byte[0];

        public byte[] DataAttachment
        {
            get { return dataAttachment; }
            set
            {
                if (value == null)
                    dataAttachment = new byte[0];
                else
                    dataAttachment = value;
            }
        }

        /// <summary>
        /// Four zero bytes encode an embedded length of 0, which passes the length check and yields
        /// an empty packet.
        /// </summary>
        public Packet()
            : this(new byte[4])
        {
        }

        public Dictionary<string, string> PacketDictionary
        {
            // Returns a copy, so callers editing it do not change the packet; it never holds
            // "data".
            get { return new Dictionary<string, string>(packetDictionary); }
        }

        public Packet(byte[] initData)
            : this(initData, initData.Length)
        {
        }

        public Packet(byte[] initData, int initLength)
            : this(initData, initLength, 0)
        {
        }

        public Packet(byte[] initData, int initLength, int initOffset)
        {
            if (initData == null)
            {
                throw new NullReferenceException();
            }

            // Any failure inside, including a read past the buffer by BitConverter, is rethrown as
            // ArgumentException with the original as the inner exception.
            try
            {
                // Layout: a 4-byte Int32 holding the byte count that follows it, then repeated
                // entries of Int32 key length, UTF-16 key bytes, Int32 value length and value
                // bytes. Example: key "id" (4 bytes) and value "7" (2 bytes) make a 14-byte entry,
                // so the header reads 14 and initLength must be 18.
                if (initLength < 4)
                    throw new ArgumentException("Packet length must be at least 4 bytes.");

                if (BitConverter.ToInt32(initData, initOffset) + 4 != initLength)
                    throw new ArgumentException("Embedded packet length doesn't correlate to actual packet length.");

                if (initOffset < 0)
                    throw new ArgumentException("Negative offset into packet not allowed.");

                if ((initLength + initOffset) > initData.Length)
                    throw new ArgumentException("Offset plus length would index past the end of the buffer.");

                int index = 4 + initOffset;

                // Each pass consumes one entry; each length is checked against the packet end
                // before the bytes it covers are read.
                while (index < initOffset + initLength)
                {
                    int keyLength = BitConverter.ToInt32(initData, index);
                    index += 4;

                    if ((index + keyLength) > initOffset + initLength)
                        throw new ArgumentException("Key length is too long and would index past the end of the packet.");

                    string key = System.Text.Encoding.Unicode.GetString(initData, index, keyLength);
                    index += keyLength;

                    int valueLength = BitConverter.ToInt32(initData, index);
                    index += 4;

                    if ((index + valueLength) > initOffset + initLength)
                        throw new ArgumentException("Value length is too long and would index past the end of the packet.");

                    // The attachment keeps raw bytes rather than decoded text; a key repeated in
                    // the input overwrites the earlier value.
                    if (key == "data")
                    {
                        dataAttachment = new byte[valueLength];
                        for (int i = 0; i < valueLength; ++i)
                            dataAttachment[i] = initData[index + i]; 
                    }
                    else
                    {
                         string valueString = System.Text.Encoding.Unicode.GetString(initData, index, valueLength);
                        packetDictionary[key] = valueString;
                    }
                    index += valueLength;
                }
            }
            catch (Exception e)
            {
                throw new ArgumentException("Invalid data for Packet initialization.", e);
            }
        }

        public byte[] GetBytes()
        {
            List<byte> byteList = new List<byte>(500 + dataAttachment.Length);

            // Counts only the bytes after the header, matching the parser's rule that the header
            // value plus 4 equals the total length.
            int runningPacketLength = 0;

            // ultimately I will overwrite the first four bytes with packet length,
            // but this is just a placeholder to reserve the space
            byteList.AddRange(BitConverter.GetBytes(runningPacketLength));

            foreach (var key in packetDictionary.Keys)
            {
                var keyBytes = System.Text.Encoding.Unicode.GetBytes(key);
                int keyLength = keyBytes.Length;
                byteList.AddRange(BitConverter.GetBytes(keyLength));
                byteList.AddRange(keyBytes);
                runningPacketLength += 4 + keyLength;

                var valueBytes = System.Text.Encoding.Unicode.GetBytes(packetDictionary[key]);
                int valueLength = valueBytes.Length;
                byteList.AddRange(BitConverter.GetBytes(valueLength));
                byteList.AddRange(valueBytes);
                runningPacketLength += 4 + valueLength;
            }

            // Written last under the reserved key so that the parser routes it back into
            // DataAttachment.
            if (dataAttachment.Length > 0)
            {
                var dataSlotKeyBytes = System.Text.Encoding.Unicode.GetBytes("data");
                int dataSlotKeyLength = dataSlotKeyBytes.Length;
                byteList.AddRange(BitConverter.GetBytes(dataSlotKeyLength));
                byteList.AddRange(dataSlotKeyBytes);
                runningPacketLength += 4 + dataSlotKeyLength;

                int attachmentLength = dataAttachment.Length;
                byteList.AddRange(BitConverter.GetBytes(attachmentLength));
                byteList.AddRange(dataAttachment);
                runningPacketLength += 4 + attachmentLength;
            }

            // BitConverter uses machine byte order, the same order the parsing constructor reads
            // with.
            byte[] sizeBytes = BitConverter.GetBytes(runningPacketLength);
            byteList[0] = sizeBytes[0];
            byteList[1] = sizeBytes[1];
            byteList[2] = sizeBytes[2];
            byteList[3] = sizeBytes[3];

            return byteList.ToArray();
        }

        public string this[string index]
        {
            get
            {
                // Missing keys read as null rather than throwing.
                if (packetDictionary.ContainsKey(index))
                    return packetDictionary[index];
                else
                    return null;
            }
            set
            {
                // Blocks text under "data" so it cannot clash with the attachment entry that
                // GetBytes writes.
                if (index == "data")
                    throw new ArgumentException("'data' is a reserved key.");

                packetDictionary[index] = value;
            }
        }

    }
}
