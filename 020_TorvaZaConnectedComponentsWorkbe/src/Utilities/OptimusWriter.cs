using System;
using System.Collections.Generic;
using System.Text;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// A simple class for writing Optimus protocol stream buffers.  Automatically converts endianness
    /// as appropriate given target controller.
    /// </summary>
    public class OptimusWriter
    {
        /// <summary>
        /// Bytes are appended in call order; temp_ is a shared scratch buffer, so one writer must
        /// not be used from several threads.
        /// </summary>
        private List<Byte> buf_ = new List<byte>();
        private Byte[] temp_ = new byte[4];
        private readonly bool isBigEndianController;
        public OptimusWriter(bool isBigEndianController)
        {
            this.isBigEndianController = isBigEndianController;
        }

        public void Add(UInt16 data)
        {
            // The value is swapped first and then serialized in host order, so on a little-endian
            // host the bytes come out big-endian when the flag is set.
            Buffer.BlockCopy(BitConverter.GetBytes(isBigEndianController
                ? BigEndian.SwapUInt16(data) : data), 0, temp_, 0, 2);
            buf_.Add(temp_[0]);
            buf_.Add(temp_[1]);
        }

        public void Add(Byte data)
        {
            buf_.Add(data);
        }

        public void Add(UInt32 data)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(isBigEndianController
                ? BigEndian.SwapUInt32(data) : data), 0, temp_, 0, 4);
            buf_.Add(temp_[0]);
            buf_.Add(temp_[1]);
            buf_.Add(temp_[2]);
            buf_.Add(temp_[3]);
        }

        public void AddRange(byte[] buf2)
        {
            buf_.AddRange(buf2);
        }

        public byte this[int i]
        {
            get
            {
                return buf_[i];
            }
            set
            {
                buf_[i] = value;
            }
        }

        /// <summary>
        /// Overwrites a two-byte length placeholder at index with the value halved, as a word
        /// count; an odd byte count loses its last byte, for example 7 becomes 3.
        /// </summary>
        public void Fixup(int index, UInt16 littleEndianVal)
        {
            // Halve the legnth after byte order correction, since OptimusThree expects counts as Words (16 bits) not Bytes.
            // NOTE that this assumes the length has already been converted into big endian form if the byte order reversal is needed.
            if (index < buf_.Count - 1)
            {
                littleEndianVal /= 2;

                Buffer.BlockCopy(BitConverter.GetBytes(isBigEndianController
                    ? BigEndian.SwapUInt16(littleEndianVal) : littleEndianVal), 0, temp_, 0, 2);
                buf_[index] = temp_[0];
                buf_[index+1] = temp_[1];
            }
            else
            {
                throw new OverflowException();
            }
        }

        public int Count
        {
            get
            {
                return buf_.Count;
            }
        }

        public Byte[] Data
        {
            get
            {
                // Each read returns a new copy, so changing it does not affect the writer.
                return buf_.ToArray();
            }
        }
    }
}
