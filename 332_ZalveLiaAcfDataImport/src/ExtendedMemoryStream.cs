/*
 * Wraps the byte content of an IAcfExtendedFileInfo in a memory stream and writes changes back to
 * it. Write and WriteByte set a dirty flag. Flush and Close copy the whole buffer into Content
 * only while that flag is set, then clear it.
 */
namespace ZalveLia.Acf.DataImport
{
    using System.Diagnostics;
    using System.IO;

    /// <summary>
    /// A memory stream that notifies the IAcfExtendedFileInfo with its content, when desallocated.
    /// </summary>
    [DebuggerDisplay("{_fInfo}")]
    internal class ExtendedMemoryStream : MemoryStream
    {
        readonly IAcfExtendedFileInfo _fInfo;
        bool _needToGetContent = false;
        public ExtendedMemoryStream(IAcfExtendedFileInfo fInfo)
        {
            _fInfo = fInfo;
            // Loading the initial content goes through the Write override and sets the flag, so
            // the flag is cleared afterwards and a new stream starts clean. The position is reset
            // so reads start at the first byte.
            Write(fInfo.Content, 0, fInfo.Content.Length);
            Seek(0, SeekOrigin.Begin);
            _needToGetContent = false;
        }

        public sealed override void Write(byte[] buffer, int offset, int count)
        {
            _needToGetContent = true;
            base.Write(buffer, offset, count);
        }

        public override void WriteByte(byte value)
        {
            _needToGetContent = true;
            base.WriteByte(value);
        }

        public sealed override long Seek(long offset, SeekOrigin loc)
        {
            return base.Seek(offset, loc);
        }

        public override void Flush()
        {
            base.Flush();
            // Position is saved and restored so a flush does not move the caller's cursor.
            long position = Position;
            Seek(0, SeekOrigin.Begin);
            if (_needToGetContent)
            {
                // Content is replaced by a new array of exactly Length bytes, not by the stream's
                // larger internal buffer.
                _fInfo.Content = new byte[this.Length];
                this.Read(_fInfo.Content, 0, (int)this.Length);
                _needToGetContent = false;
            }
            Seek(position, SeekOrigin.Begin);
        }

        public override void Close()
        {
            // CanRead becomes false once the stream is closed, so a second Close skips the copy.
            if (_needToGetContent && CanRead)
            {
                Seek(0, SeekOrigin.Begin);
                _fInfo.Content = new byte[this.Length];
                this.Read(_fInfo.Content, 0, (int)this.Length);
                _needToGetContent = false;
            }
            base.Close();
        }
    }
}
