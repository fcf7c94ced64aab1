/*
 * Encodes values into a fixed internal byte array, appending at a cursor that each integer or
 * array Write advances and returns. Integers are split with BitConverter and emitted low byte
 * first or, when BigEndian is set, high byte first, which mirrors CipStreamReader. Writes never
 * grow the array, so the caller must size Capacity beforehand; FileManager relies on the 512-byte
 * default. ToBytes copies out the bytes written so far, to be handed to a transport.
 */
using System;
using System.Text;

namespace TELVEVIO.Protocol.CIP
{
    public class CipStreamWriter
    {
        /// <summary>
        /// Every FileManager request fits in this size; a full 300-byte chunk write needs 4 + 2 +
        /// 300 = 306 bytes.
        /// </summary>
        public const int DefaultCapacity = 512;
        private int capacity;
        /// <summary>
        /// Count of bytes written so far, which is also the index of the next free byte and is
        /// exposed as Length.
        /// </summary>
        private int position;
        private byte[] internalBuffer;

        public CipStreamWriter()
        {
            capacity = 0;
            position = 0;
            internalBuffer = null;
            Capacity = DefaultCapacity;
            BigEndian = false;
            StringEncoding = CipStringEncoding.String2;
        }
        public CipStreamWriter(int capacity, bool bigEndian)
        {
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            Capacity = capacity;
            BigEndian = bigEndian;
            StringEncoding = CipStringEncoding.String2;
        }

        /// <summary>
        /// Writing past Capacity throws IndexOutOfRangeException, because the buffer is not
        /// enlarged.
        /// </summary>
        public int Write(byte data)
        {
            internalBuffer[position++] = data;
            return position;
        }
        /// <summary>
        /// A null array writes nothing and returns -1; an empty array returns the unchanged
        /// position.
        /// </summary>
        public int Write(byte[] data)
        {
            if (data == null)
            {
                return -1;
            }
            if (data.Length > 0)
            {
                System.Buffer.BlockCopy(data, 0, internalBuffer, position, data.Length);
                position += data.Length;
            }
            return position;
        }

        public int Write(UInt16 data)
        {
            byte[] v = BitConverter.GetBytes(data);
            // Example: 0x1234 is emitted as 0x12 0x34 when BigEndian is set and as 0x34 0x12
            // otherwise.
            if (BigEndian)
            {
                internalBuffer[position++] = v[1];
                internalBuffer[position++] = v[0];
            }
            else
            {
                internalBuffer[position++] = v[0];
                internalBuffer[position++] = v[1];
            }
            return position;
        }
        public int Write(UInt32 data)
        {
            byte[] v = BitConverter.GetBytes(data);
            if (BigEndian)
            {
                internalBuffer[position++] = v[3];
                internalBuffer[position++] = v[2];
                internalBuffer[position++] = v[1];
                internalBuffer[position++] = v[0];
            }
            else
            {
                internalBuffer[position++] = v[0];
                internalBuffer[position++] = v[1];
                internalBuffer[position++] = v[2];
                internalBuffer[position++] = v[3];
            }
            return position;
        }
        public int Write(UInt64 data)
        {
            byte[] v = BitConverter.GetBytes(data);
            if (BigEndian)
            {
                internalBuffer[position++] = v[7];
                internalBuffer[position++] = v[6];
                internalBuffer[position++] = v[5];
                internalBuffer[position++] = v[4];
                internalBuffer[position++] = v[3];
                internalBuffer[position++] = v[2];
                internalBuffer[position++] = v[1];
                internalBuffer[position++] = v[0];
            }
            else
            {
                internalBuffer[position++] = v[0];
                internalBuffer[position++] = v[1];
                internalBuffer[position++] = v[2];
                internalBuffer[position++] = v[3];
                internalBuffer[position++] = v[4];
                internalBuffer[position++] = v[5];
                internalBuffer[position++] = v[6];
                internalBuffer[position++] = v[7];
            }
            return position;
        }

        /// <summary>
        /// Writes the String2 layout: a UInt16 character count that follows BigEndian, then two
        /// UTF-16 little-endian bytes per character, so "abc" takes 2 + 6 = 8 bytes.
        /// </summary>
        public int Write(string data)
        {
            if (StringEncoding == CipStringEncoding.String2)
            {
                byte[] v = System.Text.Encoding.Unicode.GetBytes(data);
                Write((UInt16)data.Length);
                System.Buffer.BlockCopy(v, 0, internalBuffer, position, v.Length);
                position += v.Length;
            }
            else
            {
                throw new NotImplementedException();
            }
            return 0;
        }
        /// <summary>
        /// Rewinds the cursor so the buffer can be reused; the old bytes stay until overwritten,
        /// but Length and ToBytes ignore them.
        /// </summary>
        public void Reset()
        {
            position = 0;
        }

        /// <summary>
        /// The capacity only grows. Growing moves the bytes already written into a larger array,
        /// and the position is not reset.
        /// </summary>
        public int Capacity
        {
            get
            {
                return capacity;
            }
            set
            {
                // Example: on a 512-byte writer, setting 256 is ignored and setting 1024 enlarges
                // the array to 1024.
                if (this.capacity < value)
                {
                    capacity = value;
                    Array.Resize(ref internalBuffer, value);
                }
            }
        }
        public int Length
        {
            get
            {
                return position;
            }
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

        /// <summary>
        /// Returns a copy of the first Length bytes, or null when nothing has been written, so a
        /// request with no arguments reaches the transport as null data.
        /// </summary>
        public byte[] ToBytes()
        {
            if (Length > 0)
            {
                byte[] b = new byte[this.Length];
                Buffer.BlockCopy(internalBuffer, 0, b, 0, this.Length);
                return b;
            }
            return null;
        }
    }
}
