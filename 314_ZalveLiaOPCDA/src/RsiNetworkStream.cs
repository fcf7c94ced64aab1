namespace ZalveLia.OPC.DA
{
    using System.IO;
    using System.IO.Ports;

    /// <summary>
    /// The stream of an RSI serial link: the serial port's stream, with the port (the lock that
    /// serialises the exchanges sharing the link) and the RSI address of the controller at the
    /// other end, which each RSI frame header carries.
    /// </summary>
    internal class RsiNetworkStream : Stream
    {
        private readonly Stream baseStream;

        public RsiNetworkStream(Stream baseStream)
        {
            this.baseStream = baseStream;
        }

        public SerialPort SerialHandler { get; set; }

        public ushort RemoteRsiAddress { get; set; }

        public override bool CanRead
        {
            get { return baseStream.CanRead; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return baseStream.CanWrite; }
        }

        public override long Length
        {
            get { throw new System.NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new System.NotSupportedException(); }
            set { throw new System.NotSupportedException(); }
        }

        public override int ReadTimeout
        {
            get { return baseStream.ReadTimeout; }
            set { baseStream.ReadTimeout = value; }
        }

        public override int WriteTimeout
        {
            get { return baseStream.WriteTimeout; }
            set { baseStream.WriteTimeout = value; }
        }

        public override void Flush()
        {
            baseStream.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return baseStream.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            baseStream.Write(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new System.NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new System.NotSupportedException();
        }
    }
}
