/*
 * Wraps another stream and forwards every call to it, while keeping a 16-bit CRC of the bytes that
 * pass through Read. Writes, seeks and length changes are forwarded without touching the CRC.
 * Nothing resets it, so CRC covers every byte read since construction.
 */
namespace LORLEVEX.Model.StdDrive.ControlIo
{
    using System.Diagnostics;
    using System.IO;

    internal class ControlBarStream : Stream
    {
        /// <summary>
        /// Starts at zero and is updated one byte at a time in read order.
        /// </summary>
        private ushort m_crc;
        private Stream m_stream;

        public ushort CRC { [DebuggerStepThrough]get { return m_crc; } }


        public ControlBarStream(Stream stream)
        {
            m_stream = stream;
        }

        public override bool CanRead { [DebuggerStepThrough]get { return m_stream.CanRead; } }

        public override bool CanSeek { [DebuggerStepThrough]get { return m_stream.CanSeek; } }

        public override bool CanWrite { [DebuggerStepThrough]get { return m_stream.CanWrite; } }

        [DebuggerStepThrough]
        public override void Flush()
        {
            m_stream.Flush();
        }

        public override long Length { [DebuggerStepThrough]get { return m_stream.Length; } }

        public override long Position { [DebuggerStepThrough]get { return m_stream.Position; } [DebuggerStepThrough]set { m_stream.Position = value; } }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int read = m_stream.Read(buffer, offset, count);
            // Only the bytes actually read are hashed. For offset 10 and 3 bytes read, that is
            // bytes 10 to 12. When 0 bytes are read, the end falls below the start and nothing is
            // hashed.
            UpdateCRC(buffer, offset, offset + read - 1);
            return read;
        }

        [DebuggerStepThrough]
        public override long Seek(long offset, SeekOrigin origin)
        {
            return m_stream.Seek(offset, origin);
        }

        [DebuggerStepThrough]
        public override void SetLength(long value)
        {
            m_stream.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            m_stream.Write(buffer, offset, count);
        }

        private void UpdateCRC(byte[] buffer, int start, int end)
        {
            for (int i = start; i <= end; ++i)
            {
                UpdateCRC(buffer[i]);
            }
        }

        private void UpdateCRC(byte value)
        {
            // These three lines XOR the byte into the low byte of the CRC and keep the high byte.
            // Each of the eight rounds then shifts right and applies the reflected polynomial
            // 0xA001 when the dropped bit was 1. Starting from zero, the single byte 0x01 gives
            // 0xC0C1.
            byte crcLogic = (byte)(value ^ m_crc);
            m_crc &= 0xFF00;
            m_crc |= (byte)(crcLogic);
            for (int bit = 0; bit < 8; ++bit)
            {
                if ((m_crc & 1) != 0)
                {
                    m_crc >>= 1;
                    m_crc ^= 0xa001;
                }
                else
                {
                    m_crc >>= 1;
                }
            }
        }
    }
}
