using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;

namespace TorvaZa.ServiceFramework.DataTypes
{
  /// <summary>
  /// A length of time in microseconds, a message of the same descriptor as UUID and AnyValue
  /// (index 2): one required sint64 field, microseconds.
  /// </summary>
  public sealed class Duration : pb::GeneratedMessage<Duration, Duration.Builder> {
    public Duration() { }
    private static readonly Duration defaultInstance = new Builder().BuildPartial();

    public const int MicrosecondsFieldNumber = 1;
    private bool hasMicroseconds;
    private long microseconds_;
    public bool HasMicroseconds {
      get { return hasMicroseconds; }
    }
    public long Microseconds {
      get { return microseconds_; }
    }

    public static Duration DefaultInstance {
      get { return defaultInstance; }
    }

    public override Duration DefaultInstanceForType {
      get { return defaultInstance; }
    }

    protected override Duration ThisMessage {
      get { return this; }
    }

    public static pbd::MessageDescriptor Descriptor {
      get { return global::TorvaZa.ServiceFramework.DataTypes.Message.internal__static_TorvaZa_ServiceFramework_DataTypes_Duration__Descriptor; }
    }

    protected override pb::FieldAccess.FieldAccessorTable<Duration, Duration.Builder> InternalFieldAccessors {
      get { return global::TorvaZa.ServiceFramework.DataTypes.Message.internal__static_TorvaZa_ServiceFramework_DataTypes_Duration__FieldAccessorTable; }
    }

    public override bool IsInitialized {
      get { return hasMicroseconds; }
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      if (HasMicroseconds) {
        output.WriteSInt64(1, Microseconds);
      }
      UnknownFields.WriteTo(output);
    }

    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;

        size = 0;
        if (HasMicroseconds) {
          size += pb::CodedOutputStream.ComputeSInt64Size(1, Microseconds);
        }
        size += UnknownFields.SerializedSize;
        memoizedSerializedSize = size;
        return size;
      }
    }

    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(Duration prototype) {
      return new Builder().MergeFrom(prototype);
    }

    public sealed class Builder : pb::GeneratedBuilder<Duration, Builder> {
      private Duration result = new Duration();

      protected override Builder ThisBuilder {
        get { return this; }
      }
      public Builder() {}

      protected override Duration MessageBeingBuilt {
        get { return result; }
      }

      public override Builder Clear() {
        result = new Duration();
        return this;
      }

      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override pbd::MessageDescriptor DescriptorForType {
        get { return global::TorvaZa.ServiceFramework.DataTypes.Duration.Descriptor; }
      }

      public override Duration DefaultInstanceForType {
        get { return global::TorvaZa.ServiceFramework.DataTypes.Duration.DefaultInstance; }
      }

      public override Duration BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        Duration returnMe = result;
        result = null;
        return returnMe;
      }

      public override Builder MergeFrom(pb::IMessage other) {
        if (other is Duration) {
          return MergeFrom((Duration) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      public override Builder MergeFrom(Duration other) {
        if (other == global::TorvaZa.ServiceFramework.DataTypes.Duration.DefaultInstance) return this;
        if (other.HasMicroseconds) {
          Microseconds = other.Microseconds;
        }
        this.MergeUnknownFields(other.UnknownFields);
        return this;
      }

      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }

      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          if (pb::WireFormat.IsEndGroupTag(tag)) {
            break;
          }
          // (1 << 3) | 0: microseconds as a varint.
          if (tag == 8) {
            Microseconds = input.ReadSInt64();
            continue;
          }
          if (unknownFields == null) {
            unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields);
          }
          ParseUnknownField(input, unknownFields, extensionRegistry, tag);
        }
        if (unknownFields != null) {
          this.UnknownFields = unknownFields.Build();
        }
        return this;
      }

      public bool HasMicroseconds {
        get { return result.HasMicroseconds; }
      }
      public long Microseconds {
        get { return result.Microseconds; }
        set { SetMicroseconds(value); }
      }
      public Builder SetMicroseconds(long value) {
        result.hasMicroseconds = true;
        result.microseconds_ = value;
        return this;
      }
    }
  }
}
