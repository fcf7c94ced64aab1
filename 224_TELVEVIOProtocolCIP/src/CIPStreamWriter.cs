using System;
using System.Linq;
using System.Text;

namespace TELVEVIO.Protocol.CIP
{
    public class CIPStreamWriter
    {
        /// <summary>
        /// Size in bytes of the buffer that the default constructor allocates.
        /// </summary>
        public const int DEFAULT_CAPACITY = 512;

        private int _Capacity = 0;
        private int position = 0; 
        private byte[] _internalBuffer = null;

		/// <summary>
		/// Default Ctor
		/// </summary>
        public CIPStreamWriter()
        {
            _Capacity = 0;
            position = 0;
            _internalBuffer = null;
            // The buffer never grows while writing; output that passes Capacity throws instead of
            // expanding.
            Capacity = DEFAULT_CAPACITY;
            BigEndian = false;
            StringEncoding = CIP_STRING_ENCODING.STRING2;
        }

        public CIPStreamWriter(int capacity, bool bigEndian)
        {
            // A capacity of zero is accepted and allocates no buffer, so the first write then
            // throws.
            if (capacity < 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            Capacity = capacity;
            BigEndian = bigEndian;
            StringEncoding = CIP_STRING_ENCODING.STRING2;
        }

        /// <summary>
        /// To write a Byte into the stream 
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public int Write(Byte data)
        {
            // Each Write returns the new position, which equals the bytes written so far.
            _internalBuffer[position++] = data;
            return position;
        }

        /// <summary>
        /// write byte array into the stream 
        /// </summary>
        /// <param name="data"></param>
        /// <returns>if no error occurs, it returns the current position</returns>
        public int Write(Byte[] data)
        {
            if (data == null)
            {
                // A null array writes nothing and returns -1 instead of the position.
                return -1;
            }
            if (data.Length > 0)
            {
                Buffer.BlockCopy(data, 0, _internalBuffer, position, data.Length);
                position += data.Length;
            }
            return position;
        }

        /// <summary>
        /// write UInt16 into the stream 
        /// </summary>
        /// <param name="data"></param>
        /// <returns>if no error occurs, it returns the current position</returns>
        public int Write(UInt16 data)
        {
            // BitConverter yields host-order bytes, assumed little-endian; big-endian mode
            // reverses them. Example: 0x1234 becomes 0x12 0x34.
            Byte[] temp = System.BitConverter.GetBytes(data);
            if (BigEndian)
            {
                _internalBuffer[position++] = temp[1];
                _internalBuffer[position++] = temp[0];
            }
            else
            {
                _internalBuffer[position++] = temp[0];
                _internalBuffer[position++] = temp[1];

            }
            return position;
        }

        /// <summary>
        /// write UInt32 into the stream 
        /// </summary>
        /// <param name="data"></param>
        /// <returns>if no error occurs, it returns the current position</returns>
        public int Write(UInt32 data)
        {
            Byte[] temp = System.BitConverter.GetBytes(data);
            if (BigEndian)
            {
                _internalBuffer[position++] = temp[3];
                _internalBuffer[position++] = temp[2];
                _internalBuffer[position++] = temp[1];
                _internalBuffer[position++] = temp[0];
            }
            else
            {
                _internalBuffer[position++] = temp[0];
                _internalBuffer[position++] = temp[1];
                _internalBuffer[position++] = temp[2];
                _internalBuffer[position++] = temp[3];
            }
            return position;
        }

        /// <summary>
        /// write UInt64 into the stream 
        /// </summary>
        /// <param name="data"></param>
        /// <returns>if no error occurs, it returns the current position</returns>
        public int Write(UInt64 data)
        {
            Byte[] temp = System.BitConverter.GetBytes(data);
            if (BigEndian)
            {
                _internalBuffer[position++] = temp[7];
                _internalBuffer[position++] = temp[6];
                _internalBuffer[position++] = temp[5];
                _internalBuffer[position++] = temp[4];
                _internalBuffer[position++] = temp[3];
                _internalBuffer[position++] = temp[2];
                _internalBuffer[position++] = temp[1];
                _internalBuffer[position++] = temp[0];
            }
            else
            {
                _internalBuffer[position++] = temp[0];
                _internalBuffer[position++] = temp[1];
                _internalBuffer[position++] = temp[2];
                _internalBuffer[position++] = temp[3];
                _internalBuffer[position++] = temp[4];
                _internalBuffer[position++] = temp[5];
                _internalBuffer[position++] = temp[6];
                _internalBuffer[position++] = temp[7];

            }
            return position;
        }

        /// <summary>
        /// write a string into the stream 
        /// </summary>
        /// <param name="data"></param>
        /// <returns>if no error occures, it returns 0</returns>
        public int Write(string data)
        {
            if (CIP_STRING_ENCODING.STRING2 == StringEncoding)
            {
                // The length prefix is the character count while the payload is UTF-16. Example:
                // "AB" writes 02 00 41 00 42 00. Unlike the other overloads, this returns 0 and
                // not the position.
                byte[] strdata = System.Text.Encoding.Unicode.GetBytes(data);
                this.Write((UInt16)data.Length);
                Buffer.BlockCopy(strdata, 0, _internalBuffer, position, strdata.Length);
                position += strdata.Length;
            }
            else
            {
                throw new NotImplementedException();
            }
            return 0;
        }

        /// <summary>
        /// To reset the stream read from the begining
        /// </summary>
        public void Reset()
        {
            position = 0;
        }

        /// <summary>
        /// the capacity of the stream
        /// </summary>
        public int Capacity
        {
            get
            {
                return _Capacity;
            }
            set
            {
                // Can only grow. Growing allocates a larger buffer that keeps any bytes already
                // written, and position is kept.
                if (_Capacity < value)
                {
                    _Capacity = value;
                    Array.Resize(ref _internalBuffer, value);
                }
            }
        }

        /// <summary>
        /// Length of the data in CIPStreamWriter
        /// </summary>
        public int Length
        {
            get
            {
                return position;
            }
        }

        /// <summary>
        /// To determine the endianness of be written data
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

        /// <summary>
        /// Convert the data to bytes
        /// </summary>
        /// <returns></returns>
        public byte[] ToBytes()
        {
            // An empty stream returns null, not an empty array; callers send that null as "no
            // data".
            if (Length > 0)
            {
                byte[] res = new byte[Length];
                Buffer.BlockCopy(_internalBuffer, 0, res, 0, Length);
                return res;
            }
            return null;
        }
    } // CIPStreamWriter
}
