namespace COMWrapperDT
{
  using System;
  using System.IO;
  using System.Runtime.InteropServices;
  using IStream = System.Runtime.InteropServices.ComTypes.IStream;

  /// <summary>
  /// A read-write .NET stream over a COM IStream that the drive servers hand out.
  /// </summary>
  public class ComStream : Stream
  {
    private IStream m_stream;

    public ComStream(IStream stream)
    {
      if (stream == null)
        throw new ArgumentNullException("stream");
      m_stream = stream;
    }

    public override bool CanRead { get { return true; } }
    public override bool CanSeek { get { return true; } }
    public override bool CanWrite { get { return true; } }

    public override long Length
    {
      get
      {
        System.Runtime.InteropServices.ComTypes.STATSTG stat;
        m_stream.Stat(out stat, 1); // STATFLAG_NONAME
        return stat.cbSize;
      }
    }

    public override long Position
    {
      get { return Seek(0, SeekOrigin.Current); }
      set { Seek(value, SeekOrigin.Begin); }
    }

    public override int Read(byte[] buffer, int offset, int count)
    {
      byte[] data = offset == 0 ? buffer : new byte[count];
      IntPtr read = Marshal.AllocHGlobal(4);
      try
      {
        m_stream.Read(data, count, read);
        int n = Marshal.ReadInt32(read);
        if (data != buffer)
          Array.Copy(data, 0, buffer, offset, n);
        return n;
      }
      finally
      {
        Marshal.FreeHGlobal(read);
      }
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
      byte[] data = buffer;
      if (offset != 0)
      {
        data = new byte[count];
        Array.Copy(buffer, offset, data, 0, count);
      }
      m_stream.Write(data, count, IntPtr.Zero);
    }

    public override long Seek(long offset, SeekOrigin origin)
    {
      IntPtr position = Marshal.AllocHGlobal(8);
      try
      {
        // SeekOrigin's Begin, Current and End are STREAM_SEEK_SET, CUR and END.
        m_stream.Seek(offset, (int)origin, position);
        return Marshal.ReadInt64(position);
      }
      finally
      {
        Marshal.FreeHGlobal(position);
      }
    }

    public override void SetLength(long value)
    {
      m_stream.SetSize(value);
    }

    public override void Flush()
    {
      m_stream.Commit(0);
    }

    protected override void Dispose(bool disposing)
    {
      m_stream = null;
      base.Dispose(disposing);
    }
  }
}
