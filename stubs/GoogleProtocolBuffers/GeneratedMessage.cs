// Stand-in for the protobuf-csharp-port 2.x runtime (namespace Google.ProtocolBuffers): the
// message and builder interfaces and the base classes that generated messages derive from.
// Generated code writes and reads its own fields; these bases add serialization to bytes and
// streams, length-delimited framing, unknown fields and the required-field checks of Build.
using System;
using System.IO;
using Google.ProtocolBuffers.Descriptors;
using Google.ProtocolBuffers.FieldAccess;

namespace Google.ProtocolBuffers
{
  public interface IMessage
  {
    MessageDescriptor DescriptorForType { get; }
    bool IsInitialized { get; }
    int SerializedSize { get; }
    void WriteTo(CodedOutputStream output);
    byte[] ToByteArray();
    ByteString ToByteString();
    IBuilder WeakCreateBuilderForType();
  }

  public interface IBuilder
  {
    IBuilder WeakMergeFrom(CodedInputStream input, ExtensionRegistry extensionRegistry);
    IBuilder WeakMergeFrom(ByteString data);
    IMessage WeakBuild();
  }

  public abstract class GeneratedMessage<TMessage, TBuilder> : IMessage
      where TMessage : GeneratedMessage<TMessage, TBuilder>
      where TBuilder : GeneratedBuilder<TMessage, TBuilder>, new()
  {
    private UnknownFieldSet unknownFields = UnknownFieldSet.DefaultInstance;

    public UnknownFieldSet UnknownFields
    {
      get { return unknownFields; }
      internal set { unknownFields = value; }
    }

    public abstract TMessage DefaultInstanceForType { get; }
    protected abstract TMessage ThisMessage { get; }
    protected abstract FieldAccessorTable<TMessage, TBuilder> InternalFieldAccessors { get; }
    public abstract bool IsInitialized { get; }
    public abstract int SerializedSize { get; }
    public abstract void WriteTo(CodedOutputStream output);
    public abstract TBuilder ToBuilder();
    public abstract TBuilder CreateBuilderForType();

    public MessageDescriptor DescriptorForType
    {
      get { return InternalFieldAccessors.Descriptor; }
    }

    public byte[] ToByteArray()
    {
      MemoryStream bytes = new MemoryStream(SerializedSize);
      WriteTo(CodedOutputStream.CreateInstance(bytes));
      return bytes.ToArray();
    }

    public ByteString ToByteString()
    {
      return ByteString.AttachBytes(ToByteArray());
    }

    public IBuilder WeakCreateBuilderForType()
    {
      return CreateBuilderForType();
    }
  }

  public abstract class GeneratedBuilder<TMessage, TBuilder> : IBuilder
      where TMessage : GeneratedMessage<TMessage, TBuilder>
      where TBuilder : GeneratedBuilder<TMessage, TBuilder>, new()
  {
    protected abstract TBuilder ThisBuilder { get; }
    protected abstract TMessage MessageBeingBuilt { get; }
    public abstract MessageDescriptor DescriptorForType { get; }
    public abstract TMessage DefaultInstanceForType { get; }
    public abstract TBuilder Clear();
    public abstract TBuilder Clone();
    public abstract TMessage BuildPartial();
    public abstract TBuilder MergeFrom(TMessage other);
    public abstract TBuilder MergeFrom(CodedInputStream input);
    public abstract TBuilder MergeFrom(CodedInputStream input, ExtensionRegistry extensionRegistry);

    public bool IsInitialized
    {
      get { return MessageBeingBuilt.IsInitialized; }
    }

    public UnknownFieldSet UnknownFields
    {
      get { return MessageBeingBuilt.UnknownFields; }
      set { MessageBeingBuilt.UnknownFields = value; }
    }

    /// <summary>
    /// A message of another generated class but the same type is merged through its encoding,
    /// which gives the same result as merging it field by field.
    /// </summary>
    public virtual TBuilder MergeFrom(IMessage other)
    {
      if (other.DescriptorForType != DescriptorForType)
      {
        throw new ArgumentException("MergeFrom(IMessage) can only merge messages of the same type.");
      }
      return MergeFrom(other.ToByteString());
    }

    public TBuilder MergeFrom(ByteString data)
    {
      return MergeFrom(data, ExtensionRegistry.Empty);
    }

    public TBuilder MergeFrom(ByteString data, ExtensionRegistry extensionRegistry)
    {
      return MergeFrom(data.Bytes, extensionRegistry);
    }

    public TBuilder MergeFrom(byte[] data)
    {
      return MergeFrom(data, ExtensionRegistry.Empty);
    }

    public TBuilder MergeFrom(byte[] data, ExtensionRegistry extensionRegistry)
    {
      return MergeFrom(CodedInputStream.CreateInstance(data), extensionRegistry);
    }

    public TBuilder MergeFrom(Stream input)
    {
      return MergeFrom(input, ExtensionRegistry.Empty);
    }

    public TBuilder MergeFrom(Stream input, ExtensionRegistry extensionRegistry)
    {
      return MergeFrom(CodedInputStream.CreateInstance(input), extensionRegistry);
    }

    public TBuilder MergeDelimitedFrom(Stream input)
    {
      return MergeDelimitedFrom(input, ExtensionRegistry.Empty);
    }

    /// <summary>Reads a varint length, then exactly that many bytes as the message.</summary>
    public TBuilder MergeDelimitedFrom(Stream input, ExtensionRegistry extensionRegistry)
    {
      ulong length = 0;
      for (int shift = 0; ; shift += 7)
      {
        int b = input.ReadByte();
        if (b < 0 || shift >= 64)
        {
          throw new InvalidProtocolBufferException("Delimited message length is missing or malformed.");
        }
        length |= (ulong)(b & 0x7F) << shift;
        if ((b & 0x80) == 0)
        {
          break;
        }
      }
      byte[] data = new byte[length];
      int read = 0;
      while (read < data.Length)
      {
        int n = input.Read(data, read, data.Length - read);
        if (n <= 0)
        {
          throw new InvalidProtocolBufferException("While parsing a protocol message, the input ended unexpectedly in the middle of a field.");
        }
        read += n;
      }
      return MergeFrom(data, extensionRegistry);
    }

    public TBuilder MergeUnknownFields(UnknownFieldSet unknownFields)
    {
      UnknownFields = UnknownFieldSet.CreateBuilder(UnknownFields).MergeFrom(unknownFields).Build();
      return ThisBuilder;
    }

    protected bool ParseUnknownField(CodedInputStream input, UnknownFieldSet.Builder unknownFields, ExtensionRegistry extensionRegistry, uint tag)
    {
      return unknownFields.MergeFieldFrom(tag, input);
    }

    public TMessage Build()
    {
      if (!IsInitialized)
      {
        throw new InvalidOperationException("Message " + DescriptorForType.Name + " is missing required fields.");
      }
      return BuildPartial();
    }

    /// <summary>Like Build, for parsed input: missing required fields make the input invalid.</summary>
    public TMessage BuildParsed()
    {
      if (!IsInitialized)
      {
        throw new InvalidProtocolBufferException("Message " + DescriptorForType.Name + " is missing required fields.");
      }
      return BuildPartial();
    }

    IBuilder IBuilder.WeakMergeFrom(CodedInputStream input, ExtensionRegistry extensionRegistry)
    {
      return MergeFrom(input, extensionRegistry);
    }

    IBuilder IBuilder.WeakMergeFrom(ByteString data)
    {
      return MergeFrom(data);
    }

    IMessage IBuilder.WeakBuild()
    {
      return Build();
    }
  }
}
