// Stand-in for the protobuf-csharp-port 2.x runtime (namespace Google.ProtocolBuffers): reads
// fields in the protobuf wire format from a buffer. A nested message is read inside a limit set
// from its length prefix, so ReadTag returns 0 at the end of the message as at the end of input.
using System;
using System.IO;
using System.Text;

namespace Google.ProtocolBuffers
{
  public sealed class CodedInputStream
  {
    private readonly byte[] buffer;
    private int position;
    private int limit;

    private CodedInputStream(byte[] buffer, int offset, int length)
    {
      this.buffer = buffer;
      position = offset;
      limit = offset + length;
    }

    public static CodedInputStream CreateInstance(byte[] data)
    {
      return new CodedInputStream(data, 0, data.Length);
    }

    public static CodedInputStream CreateInstance(Stream input)
    {
      MemoryStream copy = new MemoryStream();
      input.CopyTo(copy);
      return CreateInstance(copy.ToArray());
    }

    internal int Position
    {
      get { return position; }
    }

    internal byte[] Buffer
    {
      get { return buffer; }
    }

    /// <summary>Returns 0 at the end of the input or of the message being read.</summary>
    public uint ReadTag()
    {
      if (position >= limit)
      {
        return 0;
      }
      uint tag = (uint)ReadRawVarint64();
      if (WireFormat.GetTagFieldNumber(tag) == 0)
      {
        throw new InvalidProtocolBufferException("Protocol message contained an invalid tag (zero).");
      }
      return tag;
    }

    public int ReadEnum()
    {
      return (int)ReadRawVarint64();
    }

    public int ReadSInt32()
    {
      uint n = (uint)ReadRawVarint64();
      return (int)(n >> 1) ^ -(int)(n & 1);
    }

    public long ReadSInt64()
    {
      ulong n = ReadRawVarint64();
      return (long)(n >> 1) ^ -(long)(n & 1);
    }

    public uint ReadUInt32()
    {
      return (uint)ReadRawVarint64();
    }

    public ulong ReadUInt64()
    {
      return ReadRawVarint64();
    }

    public bool ReadBool()
    {
      return ReadRawVarint64() != 0;
    }

    public ulong ReadFixed64()
    {
      return ReadRawLittleEndian(8);
    }

    public double ReadDouble()
    {
      return BitConverter.Int64BitsToDouble((long)ReadRawLittleEndian(8));
    }

    public float ReadFloat()
    {
      return BitConverter.ToSingle(BitConverter.GetBytes((uint)ReadRawLittleEndian(4)), 0);
    }

    public string ReadString()
    {
      int length = ReadLength();
      string value = Encoding.UTF8.GetString(buffer, position, length);
      position += length;
      return value;
    }

    public ByteString ReadBytes()
    {
      return ByteString.AttachBytes(ReadRawBytes(ReadLength()));
    }

    /// <summary>Reads a length-prefixed nested message into the given builder.</summary>
    public void ReadMessage(IBuilder builder, ExtensionRegistry extensionRegistry)
    {
      int length = ReadLength();
      int oldLimit = limit;
      limit = position + length;
      builder.WeakMergeFrom(this, extensionRegistry);
      if (position != limit)
      {
        throw new InvalidProtocolBufferException("Nested message did not end at its length.");
      }
      limit = oldLimit;
    }

    internal int ReadLength()
    {
      ulong length = ReadRawVarint64();
      if (length > (ulong)(limit - position))
      {
        throw new InvalidProtocolBufferException("While parsing a protocol message, the input ended unexpectedly in the middle of a field.");
      }
      return (int)length;
    }

    internal ulong ReadRawVarint64()
    {
      ulong result = 0;
      for (int shift = 0; shift < 64; shift += 7)
      {
        byte b = ReadRawByte();
        result |= (ulong)(b & 0x7F) << shift;
        if ((b & 0x80) == 0)
        {
          return result;
        }
      }
      throw new InvalidProtocolBufferException("Protocol message contained a malformed varint.");
    }

    internal ulong ReadRawLittleEndian(int byteCount)
    {
      ulong result = 0;
      for (int i = 0; i < byteCount; i++)
      {
        result |= (ulong)ReadRawByte() << (8 * i);
      }
      return result;
    }

    internal byte[] ReadRawBytes(int count)
    {
      if (count > limit - position)
      {
        throw new InvalidProtocolBufferException("While parsing a protocol message, the input ended unexpectedly in the middle of a field.");
      }
      byte[] bytes = new byte[count];
      Array.Copy(buffer, position, bytes, 0, count);
      position += count;
      return bytes;
    }

    private byte ReadRawByte()
    {
      if (position >= limit)
      {
        throw new InvalidProtocolBufferException("While parsing a protocol message, the input ended unexpectedly in the middle of a field.");
      }
      return buffer[position++];
    }
  }
}
