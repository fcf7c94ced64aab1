using System;
using System.Linq;
using System.Text;

namespace TELVEVIO.Protocol.CIP
{
    /// <summary>
    /// Provides convenience functions to read various data types from Micro800 Controller.
    /// </summary>
    public class CIPStreamReader
    {
        /// <summary>
        /// Shared cursor for all Read methods; every read advances it by the number of bytes
        /// consumed.
        /// </summary>
        private int position = 0;

		/// <summary>
		/// Default Ctor
		/// </summary>
        public CIPStreamReader()
        {
            // RawData must be assigned before any read, or the first read throws
            // NullReferenceException.
            RawData = null;
            position = 0;
            BigEndian = false;
            StringEncoding = CIP_STRING_ENCODING.STRING2;
        }

        /// <summary>
        /// Ctor that takes a buffer as a parameter
        /// </summary>
        /// <param name="buffer">Raw Data buffer that needs to be read</param>
        public CIPStreamReader(byte[] buffer)
        {
            RawData = buffer;
            position = 0;
            BigEndian = false;
            StringEncoding = CIP_STRING_ENCODING.STRING2;
        }

        /// <summary>
        /// Customised Ctor to allow to Endian format by one parameter
        /// </summary>
        /// <param name="buffer"> Raw Data buffer that needs to be read</param>
        /// <param name="bigendian"> Is bbigendian? True yes, False no.</param>
        public CIPStreamReader(byte[] buffer, bool bigendian)
        {
            RawData = buffer;
            position = 0;
            BigEndian = bigendian;
            StringEncoding = CIP_STRING_ENCODING.STRING2;
        }

        /// <summary>
        /// Read Byte
        /// </summary>
        /// <returns>Byte</returns>
        public byte ReadByte() {
            // Throws IndexOutOfRangeException once position has reached RawData.Length.
            byte temp = RawData[position];
            position ++;
            return temp;
        }

        /// <summary>
        /// Read Bytes
        /// </summary>
        /// <param name="count">The length of bytes value to be read from Micro800</param>
        /// <returns></returns>
        public byte[] ReadBytes(int count)
        {
            byte[] readB = null;
            // Returns only the bytes that remain, so the result can be shorter than count.
            // Example: 10 bytes, position 7, count 5 gives 3 bytes. Throws when nothing is left.
            if (RawData.Length > position)
            {
                byte[] temp = null;
                if (count > (RawData.Length - position))
                {
                    count = RawData.Length - position;
                }
                temp = new byte[count];
                Buffer.BlockCopy(RawData, position, temp, 0, count);
                readB = temp;
                position += count;
            }
            else
            {
                throw new IndexOutOfRangeException();
            }
            return readB;
        }

        /// <summary>
        /// To read an UInt16 (2 bytes length) value from Micro800
        /// </summary>
        /// <returns>UInt16 Variable</returns>
        public UInt16 ReadUInt16()
        {
            // Bytes are placed in little-endian order for BitConverter, which assumes a
            // little-endian host. Example: bytes 0x34 0x12 read as 0x1234 in little-endian mode,
            // or 0x3412 in big-endian mode.
            byte[] temp = new byte[2];
            if (BigEndian)
            {
                temp[1] = RawData[position];
                temp[0] = RawData[position + 1];
            }
            else
            {
                temp[0] = RawData[position];
                temp[1] = RawData[position + 1];
            }
            ushort ret = System.BitConverter.ToUInt16(temp, 0);
            // Position moves only after both bytes are read, so a short buffer throws without
            // advancing.
            position += 2;
            return ret;
        }

        /// <summary>
        /// To read an UInt32 (4 bytes length) value from Micro800
        /// </summary>
        /// <returns>UInt32 Variable</returns>
        public UInt32 ReadUInt32()
        {
            byte[] temp = new byte[4];
            if (BigEndian)
            {
                temp[3] = RawData[position];
                temp[2] = RawData[position + 1];
                temp[1] = RawData[position + 2];
                temp[0] = RawData[position + 3];
            }
            else
            {
                temp[0] = RawData[position];
                temp[1] = RawData[position + 1];
                temp[2] = RawData[position + 2];
                temp[3] = RawData[position + 3];
            }
            uint ret = System.BitConverter.ToUInt32(temp, 0);
            position += 4;
            return ret;
        }

        /// <summary>
        /// To read an UInt64 (8 bytes length) value from Micro800
        /// </summary>
        /// <returns>UInt64 Variable</returns>
        public UInt64 ReadUInt64()
        {
            byte[] temp = new byte[8];
            if (BigEndian)
            {
                temp[7] = RawData[position];
                temp[6] = RawData[position + 1];
                temp[5] = RawData[position + 2];
                temp[4] = RawData[position + 3];
                temp[3] = RawData[position + 4];
                temp[2] = RawData[position + 5];
                temp[1] = RawData[position + 6];
                temp[0] = RawData[position + 7];
            }
            else
            {
                temp[0] = RawData[position];
                temp[1] = RawData[position + 1];
                temp[2] = RawData[position + 2];
                temp[3] = RawData[position + 3];
                temp[4] = RawData[position + 4];
                temp[5] = RawData[position + 5];
                temp[6] = RawData[position + 6];
                temp[7] = RawData[position + 7];
            }
            ulong ret = System.BitConverter.ToUInt64(temp, 0);
            position += 8;
            return ret;
        }

        /// <summary>
        /// To read an UInt64 (8 bytes length) value from Micro800
        /// </summary>
        /// <returns>UInt64 Variable</returns>
        public virtual UInt64 ReadUInt64(int startPosition)
        {
            byte[] temp = new byte[8];
            // Moves the shared cursor to startPosition; later reads continue from startPosition +
            // 8.
            position = startPosition;
            if (BigEndian)
            {
                temp[7] = RawData[position];
                temp[6] = RawData[position + 1];
                temp[5] = RawData[position + 2];
                temp[4] = RawData[position + 3];
                temp[3] = RawData[position + 4];
                temp[2] = RawData[position + 5];
                temp[1] = RawData[position + 6];
                temp[0] = RawData[position + 7];
            }
            else
            {
                temp[0] = RawData[position];
                temp[1] = RawData[position + 1];
                temp[2] = RawData[position + 2];
                temp[3] = RawData[position + 3];
                temp[4] = RawData[position + 4];
                temp[5] = RawData[position + 5];
                temp[6] = RawData[position + 6];
                temp[7] = RawData[position + 7];
            }
            ulong ret = System.BitConverter.ToUInt64(temp, 0);
            position += 8;
            return ret;
        }

        /// <summary>
        /// To read a string value
        /// </summary>
        /// <returns></returns>
        public string ReadString()
        {
            string data = null;
            if (StringEncoding == CIP_STRING_ENCODING.STRING2)
            {
                // The STRING2 length counts UTF-16 characters, not bytes. Example: length 3
                // consumes 2 + 6 = 8 bytes.
                ushort length = ReadUInt16();
                // A zero length is returned as empty, as the writer produces for an empty string.
                if (length == 0)
                {
                    return string.Empty;
                }
                Encoding enc = Encoding.Unicode;
                byte[] temp = new byte[length * 2];
                // Throws ArgumentException if fewer than length * 2 bytes remain after the length
                // field.
                Buffer.BlockCopy(RawData, position, temp, 0, length * 2);
                data = enc.GetString(temp);
                position += length * 2;
            }
            else
            {
                throw new NotImplementedException();
            }  
            return data;
        }

        /// <summary>
        /// To reset the stream read from the beginning
        /// </summary>
        public void Reset()
        {
            // Leaves RawData and BigEndian unchanged; only the cursor goes back to zero.
            position = 0;
        }

        public byte[] RawData
        {
            get;
            set;
        }
        /// <summary>
        /// To determine the endianness of be read data
        /// </summary>
        /// <value></value>
        public bool BigEndian
        {
            get;
            set;
        }

        /// <summary>
        /// The string encoding type
        /// Note: in DesignStation, we are support the STRING2 encoding type only
        /// There are three popular encoding types. For example, the normal string, 
        /// it is Big-Endian and encoding is 8bits.
        /// </summary>
        public CIP_STRING_ENCODING StringEncoding
        {
            get;
            set;
        }
    } // CIPStreamReader
}
