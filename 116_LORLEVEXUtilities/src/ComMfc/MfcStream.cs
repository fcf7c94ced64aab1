/*
 * Presents a COM stream as a seekable, readable and writable .NET Stream. Length, Position, reads,
 * writes and resizing all forward to the wrapped interface, and Flush commits only if the stream
 * is current. The wrapper owns its interface and releases it on disposal. After that, members that
 * check the field throw ObjectDisposedException.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Utilities.ComMfc
{
    /// <summary>
    ///    A class wrapping an IMfcStream object as a Stream object.
    /// </summary>
    public sealed class MfcStream : Stream
    {
        internal MfcStream(IMfcStream stream)
        {
            m_stream = stream;
        }

        public override bool CanRead
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override void Flush()
        {
            // OnlyIfCurrent commits only when the stream is still current, so Flush does not
            // overwrite a commit made since the stream was opened.
            m_stream.Commit(CommitFlags.OnlyIfCurrent);
        }

        public override long Length
        {
            get
            {
                if (m_stream == null)
                {
                    throw new ObjectDisposedException("m_stream");
                }

                System.Runtime.InteropServices.ComTypes.STATSTG info;
                info = new System.Runtime.InteropServices.ComTypes.STATSTG();
                // NoName skips allocating the element name, because only cbSize, the size in
                // bytes, is needed.
                m_stream.Stat(out info, MfcStatFlags.NoName);
                return info.cbSize;
            }
        }

        public override long Position
        {
            // Reading is a zero-distance seek from the current point, which returns the absolute
            // offset; writing seeks from the start.
            get { return Seek(0, SeekOrigin.Current); }
            set { Seek(value, SeekOrigin.Begin); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (m_stream == null)
            {
                throw new ObjectDisposedException("m_Stream");
            }
            // The native read always fills the buffer from index zero, so only offset 0 is
            // accepted, and count must fit in the buffer.
            if (offset != 0)
            {
                throw new NotSupportedException("offset must be 0");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", "count cannot be negative");
            }

            uint read;
            // The result is the number of bytes actually read, which is 0 at the end of the
            // stream.
            m_stream.Read(buffer, (uint) count, out read);
            return (int) read;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            if (m_stream == null)
            {
                throw new ObjectDisposedException("m_Stream");
            }
            ulong position;
            m_stream.Seek(offset, origin, out position);
            return (long) position;
        }

        public override void SetLength(long value)
        {
            if (m_stream == null)
            {
                throw new ObjectDisposedException("m_Stream");
            }
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException("value", "Value cannot be negative");
            }

            m_stream.SetSize((ulong) value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            if (m_stream == null)
            {
                throw new ObjectDisposedException("m_Stream");
            }
            if (offset != 0)
            {
                throw new NotSupportedException("offset must be 0");
            }
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("count", "count cannot be negative");
            }

            uint written;
            m_stream.Write(buffer, (uint) count, out written);
            if (Logger.Instance.IsWarnEnabled && written != count)
            {
                Logger.Instance.Warn("Error making storage, but storage was made anyway.");
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // During runtime shutdown the COM interface is not released and the field stays set.
            if (Environment.HasShutdownStarted)
            {
                return;
            }
            if (m_stream != null)
            {
                Marshal.ReleaseComObject(m_stream);
                m_stream = null;
            }
        }

        private IMfcStream m_stream;
    }
}
