// Stand-in for the protobuf-csharp-port 2.x runtime (namespace Google.ProtocolBuffers): writes
// fields in the protobuf wire format (varints, zigzag, little-endian fixed widths,
// length-delimited strings, bytes and messages) and computes their encoded sizes.
using System;
using System.IO;
using System.Text;

namespace Google.ProtocolBuffers
{
  public sealed class CodedOutputStream
  {
    private readonly Stream output;

    private CodedOutputStream(Stream output)
    {
      this.output = output;
    }

    public static CodedOutputStream CreateInstance(Stream output)
    {
      return new CodedOutputStream(output);
    }

    #region Writing fields
    public void WriteEnum(int fieldNumber, int value)
    {
      WriteTag(fieldNumber, WireFormat.Varint);
      // Negative enum values are sign-extended to 64 bits, as for int32.
      WriteRawVarint64((ulong)(long)value);
    }

    public void WriteSInt32(int fieldNumber, int value)
    {
      WriteTag(fieldNumber, WireFormat.Varint);
      WriteRawVarint64(EncodeZigZag32(value));
    }

    public void WriteSInt64(int fieldNumber, long value)
    {
      WriteTag(fieldNumber, WireFormat.Varint);
      WriteRawVarint64(EncodeZigZag64(value));
    }

    public void WriteUInt32(int fieldNumber, uint value)
    {
      WriteTag(fieldNumber, WireFormat.Varint);
      WriteRawVarint64(value);
    }

    public void WriteUInt64(int fieldNumber, ulong value)
    {
      WriteTag(fieldNumber, WireFormat.Varint);
      WriteRawVarint64(value);
    }

    public void WriteBool(int fieldNumber, bool value)
    {
      WriteTag(fieldNumber, WireFormat.Varint);
      output.WriteByte(value ? (byte)1 : (byte)0);
    }

    public void WriteFixed64(int fieldNumber, ulong value)
    {
      WriteTag(fieldNumber, WireFormat.Fixed64);
      WriteRawLittleEndian(value, 8);
    }

    public void WriteDouble(int fieldNumber, double value)
    {
      WriteTag(fieldNumber, WireFormat.Fixed64);
      WriteRawLittleEndian((ulong)BitConverter.DoubleToInt64Bits(value), 8);
    }

    public void WriteFloat(int fieldNumber, float value)
    {
      WriteTag(fieldNumber, WireFormat.Fixed32);
      WriteRawLittleEndian(BitConverter.ToUInt32(BitConverter.GetBytes(value), 0), 4);
    }

    public void WriteString(int fieldNumber, string value)
    {
      WriteTag(fieldNumber, WireFormat.LengthDelimited);
      byte[] bytes = Encoding.UTF8.GetBytes(value);
      WriteRawVarint64((ulong)bytes.Length);
      output.Write(bytes, 0, bytes.Length);
    }

    public void WriteBytes(int fieldNumber, ByteString value)
    {
      WriteTag(fieldNumber, WireFormat.LengthDelimited);
      WriteRawVarint64((ulong)value.Length);
      output.Write(value.Bytes, 0, value.Length);
    }

    public void WriteMessage(int fieldNumber, IMessage value)
    {
      WriteTag(fieldNumber, WireFormat.LengthDelimited);
      WriteRawVarint64((ulong)value.SerializedSize);
      value.WriteTo(this);
    }
    #endregion

    #region Raw writing
    internal void WriteTag(int fieldNumber, int wireType)
    {
      WriteRawVarint64(WireFormat.MakeTag(fieldNumber, wireType));
    }

    internal void WriteRawVarint64(ulong value)
    {
      while (value >= 0x80)
      {
        output.WriteByte((byte)(value | 0x80));
        value >>= 7;
      }
      output.WriteByte((byte)value);
    }

    internal void WriteRawLittleEndian(ulong value, int byteCount)
    {
      for (int i = 0; i < byteCount; i++)
      {
        output.WriteByte((byte)(value >> (8 * i)));
      }
    }

    internal void WriteRawBytes(byte[] bytes)
    {
      output.Write(bytes, 0, bytes.Length);
    }
    #endregion

    #region Sizes
    public static int ComputeEnumSize(int fieldNumber, int value)
    {
      return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong)(long)value);
    }

    public static int ComputeSInt32Size(int fieldNumber, int value)
    {
      return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size(EncodeZigZag32(value));
    }

    public static int ComputeSInt64Size(int fieldNumber, long value)
    {
      return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size(EncodeZigZag64(value));
    }

    public static int ComputeUInt32Size(int fieldNumber, uint value)
    {
      return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size(value);
    }

    public static int ComputeUInt64Size(int fieldNumber, ulong value)
    {
      return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size(value);
    }

    public static int ComputeBoolSize(int fieldNumber, bool value)
    {
      return ComputeTagSize(fieldNumber) + 1;
    }

    public static int ComputeFixed64Size(int fieldNumber, ulong value)
    {
      return ComputeTagSize(fieldNumber) + 8;
    }

    public static int ComputeDoubleSize(int fieldNumber, double value)
    {
      return ComputeTagSize(fieldNumber) + 8;
    }

    public static int ComputeFloatSize(int fieldNumber, float value)
    {
      return ComputeTagSize(fieldNumber) + 4;
    }

    public static int ComputeStringSize(int fieldNumber, string value)
    {
      int length = Encoding.UTF8.GetByteCount(value);
      return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong)length) + length;
    }

    public static int ComputeBytesSize(int fieldNumber, ByteString value)
    {
      return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong)value.Length) + value.Length;
    }

    public static int ComputeMessageSize(int fieldNumber, IMessage value)
    {
      int length = value.SerializedSize;
      return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong)length) + length;
    }

    internal static int ComputeTagSize(int fieldNumber)
    {
      return ComputeRawVarint64Size(WireFormat.MakeTag(fieldNumber, 0));
    }

    internal static int ComputeRawVarint64Size(ulong value)
    {
      int size = 1;
      while (value >= 0x80)
      {
        value >>= 7;
        size++;
      }
      return size;
    }
    #endregion

    internal static ulong EncodeZigZag32(int n)
    {
      return (uint)((n << 1) ^ (n >> 31));
    }

    internal static ulong EncodeZigZag64(long n)
    {
      return (ulong)((n << 1) ^ (n >> 63));
    }
  }
}
