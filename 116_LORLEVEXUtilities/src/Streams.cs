using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Simply wraps a stream to make it readonly - hidding the write operations.
    /// </summary>
    /// <remarks>Write operations will still throw - so don't expect a "disabled" feel</remarks>
    public class ReadOnlyStream : Stream
    {
        private Stream m_stream;

        /// <summary>
        /// The wrapped stream is not closed or disposed by this wrapper, and a null stream is not
        /// checked.
        /// </summary>
        public ReadOnlyStream(Stream stream)
        {
            this.m_stream = stream;
        }

        public override bool CanRead
        {
            get
            {
                return this.m_stream.CanRead;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return this.m_stream.CanSeek;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return false;
            }
        }

        public override void Flush()
        {
            this.m_stream.Flush();
        }

        public override long Length
        {
            get
            {
                return this.m_stream.Length;
            }
        }

        public override long Position
        {
            get
            {
                return this.m_stream.Position;
            }
            set
            {
                this.m_stream.Position = value;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return this.m_stream.Read(buffer, offset, count);
        }

        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            return this.m_stream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            throw new InvalidOperationException("Cannot write to this stream");
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new InvalidOperationException("Cannot write to this stream");
        }
    }

    /// <summary>
    /// A simple wrapper for a string builder object that conforms it to a stream type.  This class also helps to handle 16 bit conversions
    /// so that you can just call any of the 8 bit methods and it will translate.  This therefore has byte behavior and is Little Endian
    /// using this.BitConvert.IsLittleEndian
    /// </summary>
    /// <remarks>This is available solely for internal framework interoperability</remarks>
    public class StringBuilderStream : Stream
    {
        /// <summary>
        /// Bytes are the UTF-16 code units of the builder, two per char. A byte position equals the
        /// char index times 2.
        /// </summary>
        private StringBuilder m_stringBuilder;
        private long m_position;

        public StringBuilder StringBuilder
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_stringBuilder;
            }
        }

        /// <summary>
        /// Position starts at 0.
        /// </summary>
        public StringBuilderStream()
        {
            this.m_stringBuilder = new StringBuilder();
        }

        /// <summary>
        /// The builder is shared, not copied. Position starts at its end, so the first writes
        /// append.
        /// </summary>
        public StringBuilderStream(StringBuilder builder)
        {
            this.m_stringBuilder = builder;
            this.m_position = this.Length;
        }

        public override bool CanRead
        {
            [DebuggerStepThrough]
            get
            {
                return true;
            }
        }

        public override bool CanSeek
        {
            [DebuggerStepThrough]
            get
            {
                return true;
            }
        }

        public override bool CanWrite
        {
            [DebuggerStepThrough]
            get
            {
                return true;
            }
        }

        [DebuggerStepThrough]
        public override void Flush()
        {
        }

        public override long Length
        {
            get
            {
                // For example, "abc" is 6 bytes long.
                return this.m_stringBuilder.Length * sizeof(char);
            }
        }

        public override long Position
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_position;
            }

            [DebuggerStepThrough]
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value", "value must be greather than or equal to 0");

                // An odd position would split a char.
                if ((value & 0x1) == 1)
                    throw new ArgumentException("Cannot move to an odd number byte");

                // Moving past the end extends the builder, and StringBuilder pads the new chars
                // with '\0'. With length 4, position 10 makes the builder 5 chars long.
                if (value > Length)
                    SetLength(value);

                m_position = value;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            //we cannot read part of a character - needs synchronization
            if ((count & 0x1) == 1)
                throw new ArgumentException("Cannot read an odd number of bytes");

            // The count is clamped to what remains, so a read at the end returns 0.
            if (this.Position + count > this.Length)
                count = (int)(this.Length - this.Position);

            if (count <= 0)
                return 0;

            char[] charArray = new char[count / 2];
            this.m_stringBuilder.CopyTo((int)(this.Position / sizeof(char)), charArray, 0, charArray.Length);
            // Bytes are copied in the char's memory order, low byte first on little-endian
            // machines.
            Buffer.BlockCopy(charArray, 0, buffer, offset, count);
            this.m_position += count;
            return count; //assuming all bytes!  Means that a consumer read of 0 is a full EOF
        }

        /// <summary>
        /// Unlike the Position setter, seeking past Length throws instead of extending.
        /// SeekOrigin.Begin uses a base of 0.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin)
        {
            long basePosition = 0;
            if (origin == System.IO.SeekOrigin.End)
            {
                basePosition = this.Length;
            }
            else if (origin == System.IO.SeekOrigin.Current)
            {
                basePosition = this.m_position;
            }

            long newPosition = basePosition + offset;

            if (newPosition < 0)
                throw new ArgumentException();

            if (newPosition > this.Length)
                throw new ArgumentException();

            if ((newPosition & 0x1) == 1)
                throw new ArgumentException("Cannot move to an odd number byte");

            m_position = newPosition;
            return m_position;
        }

        public override void SetLength(long value)
        {
            // An odd byte length rounds down, so 5 becomes 2 chars.
            if (value > int.MaxValue)
                throw new ArgumentOutOfRangeException();

            this.m_stringBuilder.Length = (int)(value / sizeof(char));
        }

        /// <summary>
        /// Away from the end this overwrites the chars at the position, growing the builder only
        /// past its end. Writing "X" at byte 2 of "abcd" gives "aXcd".
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            //we cannot read part of a character - needs synchronization
            if ((count & 0x1) == 1)
                throw new ArgumentException("Cannot write an odd number of bytes");

            //figure out the array range of chars we are trying to copy
            char[] charArray = new char[count / 2];

            //overlay the char array range with the strinbuilder char array range
            Buffer.BlockCopy(buffer, offset, charArray, 0, count);

            //write the char array into the string builder.  We will append even if at the end because it is optimal for the
            //  string builders behavior
            if (this.Position == this.Length)
            {
                this.m_stringBuilder.Append(charArray);
            }
            else
            {
                int index = (int)(Position / sizeof(char));
                this.m_stringBuilder.Remove(index, Math.Min(charArray.Length, this.m_stringBuilder.Length - index));
                this.m_stringBuilder.Insert(index, charArray);
            }

            // Position ends just after the written chars, so consecutive writes stay in order.
            this.m_position += count;
        }
    }
}
