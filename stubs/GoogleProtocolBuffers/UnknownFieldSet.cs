// Stand-in for the protobuf-csharp-port 2.x runtime (namespace Google.ProtocolBuffers): the fields
// a message does not know, kept in their encoded form so that they are written back unchanged.
using System;
using System.Collections.Generic;
using System.IO;

namespace Google.ProtocolBuffers
{
  public sealed class UnknownFieldSet
  {
    private readonly List<byte[]> encodedFields;

    private UnknownFieldSet(List<byte[]> encodedFields)
    {
      this.encodedFields = encodedFields;
    }

    public static UnknownFieldSet DefaultInstance { get; } = new UnknownFieldSet(new List<byte[]>());

    public int SerializedSize
    {
      get
      {
        int size = 0;
        foreach (byte[] encoded in encodedFields)
        {
          size += encoded.Length;
        }
        return size;
      }
    }

    public void WriteTo(CodedOutputStream output)
    {
      foreach (byte[] field in encodedFields)
      {
        output.WriteRawBytes(field);
      }
    }

    public static Builder CreateBuilder(UnknownFieldSet original)
    {
      return new Builder().MergeFrom(original);
    }

    public sealed class Builder
    {
      private readonly List<byte[]> fields = new List<byte[]>();

      public Builder MergeFrom(UnknownFieldSet other)
      {
        fields.AddRange(other.encodedFields);
        return this;
      }

      public Builder MergeVarintField(int number, ulong value)
      {
        MemoryStream bytes = new MemoryStream();
        CodedOutputStream output = CodedOutputStream.CreateInstance(bytes);
        output.WriteTag(number, WireFormat.Varint);
        output.WriteRawVarint64(value);
        fields.Add(bytes.ToArray());
        return this;
      }

      /// <summary>
      /// Keeps the field whose tag has just been read. Returns false for an end-group tag, which
      /// ends the group being read.
      /// </summary>
      public bool MergeFieldFrom(uint tag, CodedInputStream input)
      {
        if (WireFormat.IsEndGroupTag(tag))
        {
          return false;
        }
        int start = input.Position;
        SkipField(tag, input);
        MemoryStream bytes = new MemoryStream();
        CodedOutputStream.CreateInstance(bytes).WriteRawVarint64(tag);
        bytes.Write(input.Buffer, start, input.Position - start);
        fields.Add(bytes.ToArray());
        return true;
      }

      private static void SkipField(uint tag, CodedInputStream input)
      {
        switch (WireFormat.GetTagWireType(tag))
        {
          case WireFormat.Varint:
            input.ReadRawVarint64();
            break;
          case WireFormat.Fixed64:
            input.ReadRawLittleEndian(8);
            break;
          case WireFormat.LengthDelimited:
            input.ReadRawBytes(input.ReadLength());
            break;
          case WireFormat.Fixed32:
            input.ReadRawLittleEndian(4);
            break;
          case WireFormat.StartGroup:
            uint endTag = WireFormat.MakeTag(WireFormat.GetTagFieldNumber(tag), WireFormat.EndGroup);
            uint inner;
            while ((inner = input.ReadTag()) != endTag)
            {
              if (inner == 0 || WireFormat.IsEndGroupTag(inner))
              {
                throw new InvalidProtocolBufferException("Protocol message end-group tag did not match expected tag.");
              }
              SkipField(inner, input);
            }
            break;
          default:
            throw new InvalidProtocolBufferException("Protocol message tag had invalid wire type.");
        }
      }

      public UnknownFieldSet Build()
      {
        return fields.Count == 0 ? DefaultInstance : new UnknownFieldSet(new List<byte[]>(fields));
      }
    }
  }
}
