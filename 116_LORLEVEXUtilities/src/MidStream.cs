using System;
using System.Diagnostics;
using System.Linq;
using System.IO;

namespace LORLEVEX.Utilities {
    /// <summary>
    /// A stream that offsets results by a given amount
    /// </summary>
    public sealed class MidStream : Stream {

        /// <summary>
        /// Creates a new MidStream along a given stream
        /// </summary>
        /// <param name="stream">The base stream</param>
        [DebuggerStepThrough]
        public MidStream(Stream stream) {
            // The current position of the base stream becomes position 0 of this view, so the base
            // stream must be seekable or at least report Position.
            m_stream = stream;
            m_startPosition = m_stream.Position;
        }

        private Stream m_stream;
        private long m_startPosition;

        /// <summary>
        /// Disposes the MidStream
        /// </summary>
        [DebuggerStepThrough]
        protected override void Dispose(bool disposing) {
            // Disposing this view also disposes the wrapped stream, so the caller must not keep
            // using that stream afterwards.
            base.Dispose(disposing);
            if (disposing) {
                //Dispose the underlying stream
                m_stream.Dispose();
            }
        }

        /// <summary>
        /// Gets wether or not the stream can be read
        /// </summary>
        public override bool CanRead {
            [DebuggerStepThrough]
            get { return m_stream.CanRead; }
        }

        /// <summary>
        /// Gets wether or not the stream can be seeked
        /// </summary>
        public override bool CanSeek {
            [DebuggerStepThrough]
            get { return m_stream.CanSeek; }
        }

        /// <summary>
        /// Gets wether or not the stream can be written to
        /// </summary>
        public override bool CanWrite {
            [DebuggerStepThrough]
            get { return m_stream.CanWrite; }
        }

        /// <summary>
        /// Flushes the stream
        /// </summary>
        [DebuggerStepThrough]
        public override void Flush() {
            m_stream.Flush();
        }

        /// <summary>
        /// Gets the length of the stream
        /// </summary>
        public override long Length {
            // Length and Position are shifted by the start offset. For example a start of 100 on a
            // 500-byte stream gives a length of 400.
            get { return m_stream.Length - m_startPosition; }
        }

        /// <summary>
        /// Gets or Sets the postion of the stream
        /// </summary>
        public override long Position {
            get {
                return m_stream.Position - m_startPosition;
            }
            set {
                // A negative value is not checked here, so it would land before the start of the
                // view in the base stream.
                m_stream.Position = value + m_startPosition;
            }
        }

        /// <summary>
        /// Reads a block of bytes from the stream
        /// </summary>
        /// <param name="buffer">Destination buffer</param>
        /// <param name="offset">Offset within the buffer to write to</param>
        /// <param name="count">Number of bytes to read</param>
        [DebuggerStepThrough]
        public override int Read(byte[] buffer, int offset, int count) {
            // Reads and writes go straight through at the base stream's current position and are
            // not limited to the view.
            return m_stream.Read(buffer, offset, count);
        }


        /// <summary>
        /// Seeks the reader to the specified position
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="origin"></param>
        /// <returns></returns>
        public override long Seek(long offset, SeekOrigin origin) {
            switch (origin) {
                case SeekOrigin.Begin:
                    if (offset < 0)
                        throw new System.IO.IOException("An attempt was made to move the position before the beginning of the stream");
                    // Begin is moved to absolute terms, while Current and End are passed through
                    // unchanged because they are relative already.
                    offset += m_startPosition;
                    break;

                case SeekOrigin.Current:
                    // This stops a relative seek from moving before the view's start, checked
                    // against the view-relative position.
                    if (-offset > Position)
                        throw new System.IO.IOException("An attempt was made to move the position before the beginning of the stream");
                    break;

                case SeekOrigin.End:
                    if (-offset > Length)
                        throw new System.IO.IOException("An attempt was made to move the position before the beginning of the stream");
                    break;

                default:
                    throw new ArgumentException("Invalid seek origin");
            }

            // The absolute result from the base stream is turned back into a position relative to
            // the view.
            return (m_stream.Seek(offset, origin) - m_startPosition);
        }

        /// <summary>
        /// Sets the length of the stream.
        /// </summary>
        /// <param name="value">The length to set the stream</param>
        public override void SetLength(long value) {
            // The view's length is turned into an absolute length for the base stream.
            m_stream.SetLength(value + m_startPosition);
        }


        /// <summary>
        /// Writes a block of bytes to the stream.
        /// </summary>
        /// <param name="buffer">Source buffer</param>
        /// <param name="offset">Offset within the buffer to read from</param>
        /// <param name="count">Number of bytes to write</param>
        [DebuggerStepThrough]
        public override void Write(byte[] buffer, int offset, int count) {
            m_stream.Write(buffer, offset, count);
        }

    }
}
