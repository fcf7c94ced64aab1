// Stand-in for the protobuf-csharp-port 2.x runtime (namespaces Google.ProtocolBuffers.Descriptors,
// .FieldAccess, .Collections). The file descriptor that generated code embeds is read for its
// message types and their nested types, which is what the generated classes look up.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Google.ProtocolBuffers.Descriptors;

namespace Google.ProtocolBuffers.Descriptors
{
  public sealed class FileDescriptor
  {
    private FileDescriptor()
    {
    }

    public IList<MessageDescriptor> MessageTypes { get; private set; }

    /// <summary>
    /// Reads a serialized FileDescriptorProto, whose field 4 holds each message type.
    /// </summary>
    public static FileDescriptor InternalBuildGeneratedFileFrom(byte[] descriptorData, FileDescriptor[] dependencies)
    {
      List<byte[]> messages = new List<byte[]>();
      CodedInputStream input = CodedInputStream.CreateInstance(descriptorData);
      UnknownFieldSet.Builder skipped = new UnknownFieldSet.Builder();
      uint tag;
      while ((tag = input.ReadTag()) != 0)
      {
        if (tag == WireFormat.MakeTag(4, WireFormat.LengthDelimited)) messages.Add(input.ReadBytes().Bytes);
        else skipped.MergeFieldFrom(tag, input);
      }
      List<MessageDescriptor> types = new List<MessageDescriptor>();
      foreach (byte[] message in messages)
      {
        types.Add(MessageDescriptor.Parse(message));
      }
      return new FileDescriptor { MessageTypes = types.AsReadOnly() };
    }
  }

  public sealed class MessageDescriptor
  {
    private MessageDescriptor()
    {
    }

    public string Name { get; private set; }
    public IList<MessageDescriptor> NestedTypes { get; private set; }

    /// <summary>Reads a DescriptorProto: field 1 is the name, field 3 each nested type.</summary>
    internal static MessageDescriptor Parse(byte[] data)
    {
      MessageDescriptor descriptor = new MessageDescriptor();
      List<byte[]> nested = new List<byte[]>();
      CodedInputStream input = CodedInputStream.CreateInstance(data);
      UnknownFieldSet.Builder skipped = new UnknownFieldSet.Builder();
      uint tag;
      while ((tag = input.ReadTag()) != 0)
      {
        if (tag == WireFormat.MakeTag(1, WireFormat.LengthDelimited)) descriptor.Name = input.ReadString();
        else if (tag == WireFormat.MakeTag(3, WireFormat.LengthDelimited)) nested.Add(input.ReadBytes().Bytes);
        else skipped.MergeFieldFrom(tag, input);
      }
      List<MessageDescriptor> nestedTypes = new List<MessageDescriptor>();
      foreach (byte[] type in nested)
      {
        nestedTypes.Add(Parse(type));
      }
      descriptor.NestedTypes = nestedTypes.AsReadOnly();
      return descriptor;
    }
  }
}

namespace Google.ProtocolBuffers.FieldAccess
{
  /// <summary>
  /// Ties a generated message class to its descriptor. The property names are kept as given; the
  /// reflective field access they name is not needed by this program.
  /// </summary>
  public sealed class FieldAccessorTable<TMessage, TBuilder>
      where TMessage : IMessage
  {
    public FieldAccessorTable(MessageDescriptor descriptor, string[] propertyNames)
    {
      Descriptor = descriptor;
    }

    public MessageDescriptor Descriptor { get; private set; }
  }
}

namespace Google.ProtocolBuffers.Collections
{
  /// <summary>
  /// The list behind a repeated field: changeable while its message is being built, read-only
  /// after MakeReadOnly.
  /// </summary>
  public sealed class PopsicleList<T> : Collection<T>
  {
    private bool readOnly;

    public void MakeReadOnly()
    {
      readOnly = true;
    }

    protected override void InsertItem(int index, T item)
    {
      ThrowIfReadOnly();
      base.InsertItem(index, item);
    }

    protected override void SetItem(int index, T item)
    {
      ThrowIfReadOnly();
      base.SetItem(index, item);
    }

    protected override void RemoveItem(int index)
    {
      ThrowIfReadOnly();
      base.RemoveItem(index);
    }

    protected override void ClearItems()
    {
      ThrowIfReadOnly();
      base.ClearItems();
    }

    private void ThrowIfReadOnly()
    {
      if (readOnly)
      {
        throw new System.NotSupportedException("List is read-only");
      }
    }
  }
}
