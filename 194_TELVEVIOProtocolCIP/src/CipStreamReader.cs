/*
 * Decodes values in sequence from a byte array, keeping a cursor that each read advances by the
 * size of the value it consumed. Multi-byte integers have their bytes arranged according to
 * BigEndian and are then converted with BitConverter, so the swap assumes a little-endian host.
 * Strings use the String2 layout that CipStreamWriter produces: a UInt16 character count followed
 * by that many UTF-16 little-endian characters. FileManager builds one reader per response and
 * reads the fields in the exact order the service lays them out.
 */
using System;
using System.Text;

namespace TELVEVIO.Protocol.CIP
{
    public class CipStreamReader
    {
        /// <summary>
        /// Index of the next unread byte in RawData; only the Read methods and Reset move it.
        /// </summary>
        private int position;

        public CipStreamReader()
        {
            RawData = null;
            position = 0;
            BigEndian = false;
            StringEncoding = CipStringEncoding.String2;
        }

        public CipStreamReader(byte[] buffer)
        {
            RawData = buffer;
            position = 0;
            BigEndian = false;
            StringEncoding = CipStringEncoding.String2;
        }
        /// <summary>
        /// bigendian sets the byte order for every later integer read, including a string's length
        /// prefix.
        /// </summary>
        public CipStreamReader(byte[] buffer, bool bigendian)
        {
            RawData = buffer;
            position = 0;
            BigEndian = bigendian;
            StringEncoding = CipStringEncoding.String2;
        }

        public byte ReadByte()
        {
            byte rb = RawData[position];
            position++;
            return rb;
        }

        /// <summary>
        /// Copies up to count bytes and advances by the number actually copied, so the result is
        /// shorter than count when fewer bytes remain. Once the cursor is at or past the end, it
        /// throws IndexOutOfRangeException instead of returning an empty array.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            byte[] rawData;

            if (RawData.Length > position)
            {
                if (count > (RawData.Length - position))
                {
                    count = RawData.Length - position;
                }
                rawData = new byte[count];
                System.Buffer.BlockCopy(RawData, position, rawData, 0, count);
                position += count;
            }
            else
            {
                throw new IndexOutOfRangeException();
            }
            return rawData;
        }

        public UInt16 ReadUInt16()
        {
            byte[] v = new byte[2];

            // Example on a little-endian host: the bytes 0x12 0x34 give 0x1234 when BigEndian is
            // set and 0x3412 otherwise.
            if (BigEndian)
            {
                v[1] = RawData[position];
                v[0] = RawData[position + 1];
            }
            else
            {
                v[0] = RawData[position];
                v[1] = RawData[position + 1];
            }
            UInt16 rd = BitConverter.ToUInt16(v, 0);
            position += 2;
            return rd;
        }
        public UInt32 ReadUInt32()
        {
            byte[] v = new byte[4];
            if (BigEndian)
            {
                v[3] = RawData[position];
                v[2] = RawData[position + 1];
                v[1] = RawData[position + 2];
                v[0] = RawData[position + 3];
            }
            else
            {
                v[0] = RawData[position];
                v[1] = RawData[position + 1];
                v[2] = RawData[position + 2];
                v[3] = RawData[position + 3];
            }
            UInt32 rd = BitConverter.ToUInt32(v, 0);
            position += 4;
            return rd;
        }
        public UInt64 ReadUInt64()
        {
            byte[] v = new byte[8];

            if (BigEndian)
            {
                v[7] = RawData[position];
                v[6] = RawData[position + 1];
                v[5] = RawData[position + 2];
                v[4] = RawData[position + 3];
                v[3] = RawData[position + 4];
                v[2] = RawData[position + 5];
                v[1] = RawData[position + 6];
                v[0] = RawData[position + 7];
            }
            else
            {
                v[0] = RawData[position];
                v[1] = RawData[position + 1];
                v[2] = RawData[position + 2];
                v[3] = RawData[position + 3];
                v[4] = RawData[position + 4];
                v[5] = RawData[position + 5];
                v[6] = RawData[position + 6];
                v[7] = RawData[position + 7];
            }
            UInt64 rd = BitConverter.ToUInt64(v, 0);
            position += 8;
            return rd;
        }

        public string ReadString()
        {
            string s;

            if (StringEncoding == CipStringEncoding.String2)
            {
                UInt16 len = ReadUInt16();
                // A zero-length string is returned as empty.
                if (len == 0)
                {
                    return string.Empty;
                }
                // The characters are always decoded as UTF-16 little-endian; BigEndian affects
                // only the length prefix.
                Encoding enc = Encoding.Unicode;
                // len counts characters, so the byte size is len shifted left by one: a prefix of
                // 3 reads 6 bytes.
                byte[] sbuffer = new byte[len << 1];
                System.Buffer.BlockCopy(RawData, position, sbuffer, 0, len << 1);
                s = enc.GetString(sbuffer);
                position += len << 1;
            }
            else
            {
                throw new NotImplementedException();
            }
            return s;
        }
        /// <summary>
        /// Rewinds to the start of the same RawData so it can be read again.
        /// </summary>
        public void Reset()
        {
            position = 0;
        }

        /// <summary>
        /// Setting RawData does not move the cursor, so call Reset after swapping buffers.
        /// </summary>
        public byte[] RawData
        {
            get;
            set;
        }
        public bool BigEndian
        {
            get;
            set;
        }
        public CipStringEncoding StringEncoding
        {
            get;
            set;
        }
    }
}
