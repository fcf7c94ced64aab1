/*
 * Defines the descriptor registry for a set of protocol buffer messages, and the UUID message with
 * its builder. The static Message class decodes an embedded serialized file descriptor once, then
 * caches one message descriptor and one field-accessor table per message type; UUID reads its
 * entries through Descriptor and InternalFieldAccessors. A UUID is filled by its Builder, which
 * mutates a private result instance and hands it over on BuildPartial, after which the builder no
 * longer reaches it, so SerializedSize can cache its value. Parsing always runs through a fresh
 * Builder: the input is merged tag by tag and then BuildParsed is called.
 */
using System;
using System.Linq;
using pb = global::Google.ProtocolBuffers;
using pbd = global::Google.ProtocolBuffers.Descriptors;

namespace TorvaZa.ServiceFramework.DataTypes
{
  #region Message

  /// <summary>
  /// Static registry that the message classes read through their Descriptor and
  /// InternalFieldAccessors properties; C# runs the static constructor below before the first
  /// access to any static member, so every entry is filled before use.
  /// </summary>
  public static class Message {
    #region Static variables
    internal static readonly pbd::MessageDescriptor internal__static_TorvaZa_ServiceFramework_DataTypes_UUID__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::TorvaZa.ServiceFramework.DataTypes.UUID, global::TorvaZa.ServiceFramework.DataTypes.UUID.Builder> internal__static_TorvaZa_ServiceFramework_DataTypes_UUID__FieldAccessorTable;
    internal static readonly pbd::MessageDescriptor internal__static_TorvaZa_ServiceFramework_DataTypes_TimeStamp__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::TorvaZa.ServiceFramework.DataTypes.TimeStamp, global::TorvaZa.ServiceFramework.DataTypes.TimeStamp.Builder> internal__static_TorvaZa_ServiceFramework_DataTypes_TimeStamp__FieldAccessorTable;
    internal static readonly pbd::MessageDescriptor internal__static_TorvaZa_ServiceFramework_DataTypes_Duration__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::TorvaZa.ServiceFramework.DataTypes.Duration, global::TorvaZa.ServiceFramework.DataTypes.Duration.Builder> internal__static_TorvaZa_ServiceFramework_DataTypes_Duration__FieldAccessorTable;
    internal static readonly pbd::MessageDescriptor internal__static_TorvaZa_ServiceFramework_DataTypes_AnyValue__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::TorvaZa.ServiceFramework.DataTypes.AnyValue, global::TorvaZa.ServiceFramework.DataTypes.AnyValue.Builder> internal__static_TorvaZa_ServiceFramework_DataTypes_AnyValue__FieldAccessorTable;
    internal static readonly pbd::MessageDescriptor internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::TorvaZa.ServiceFramework.DataTypes.PropertyBag, global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Builder> internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag__FieldAccessorTable;
    internal static readonly pbd::MessageDescriptor internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag_Property__Descriptor;
    internal static pb::FieldAccess.FieldAccessorTable<global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property, global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property.Builder> internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag_Property__FieldAccessorTable;
    #endregion
    /// <summary>
    /// Returns the file descriptor built once in the static constructor; the message descriptors
    /// below are all taken from it.
    /// </summary>
    public static pbd::FileDescriptor Descriptor {
       get { return descriptor; }
     }
    private static readonly pbd::FileDescriptor descriptor;

    static Message() {
      // The Base64 text, split into literals and joined by string.Concat, decodes to the
      // serialized file descriptor bytes that InternalBuildGeneratedFileFrom parses.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg1NZXNzYWdlLnByb3RvEi1Sb2Nrd2VsbEF1dG9tYXRpb24uU2VydmljZUZyYW1ld29yay5EYXRhVHlwZXMiHgoEVVVJRBIKCgJoaRgBIAIoBhIKCgJsbxgCIAIoBiIhCglUaW1l",
            "U3RhbXASFAoMbWljcm9zZWNvbmRzGAEgAigSIiAKCER1cmF0aW9uEhQKDG1pY3Jvc2Vjb25kcxgBIAIoEiL/BQoIQW55VmFsdWUSTwoEdHlwZRgBIAIoDjJBLlJvY2t3",
            "ZWxsQXV0b21hdGlvbi5TZXJ2aWNlRnJhbWV3b3JrLkRhdGFUeXBlcy5BbnlWYWx1ZS5WYWx1ZVR5cGUSFQoNaW50ZWdlcl92YWx1ZRgCIAEoERIUCgxzdHJpbmdfdmFs",
            "dWUYAyABKAkSEgoKYm9vbF92YWx1ZRgEIAEoCBITCgtieXRlc192YWx1ZRgFIAEoDBISCgpsb25nX3ZhbHVlGAYgASgSEhQKDGRvdWJsZV92YWx1ZRgHIAEoARITCgtm",
            "bG9hdF92YWx1ZRgIIAEoAhIWCg51aW50ZWdlcl92YWx1ZRgJIAEoDRITCgt1bG9uZ192YWx1ZRgKIAEoBBJHCgp1dWlkX3ZhbHVlGBQgASgLMjMuUm9ja3dlbGxBdXRv",
            "bWF0aW9uLlNlcnZpY2VGcmFtZXdvcmsuRGF0YVR5cGVzLlVVSUQSUQoPdGltZXN0YW1wX3ZhbHVlGB4gASgLMjguUm9ja3dlbGxBdXRvbWF0aW9uLlNlcnZpY2VGcmFt",
            "ZXdvcmsuRGF0YVR5cGVzLlRpbWVTdGFtcBJPCg5kdXJhdGlvbl92YWx1ZRgfIAEoCzI3LlJvY2t3ZWxsQXV0b21hdGlvbi5TZXJ2aWNlRnJhbWV3b3JrLkRhdGFUeXBl",
            "cy5EdXJhdGlvbiLyAQoJVmFsdWVUeXBlEg4KClZPSURfVkFMVUUQABIQCgxET1VCTEVfVkFMVUUQARIPCgtGTE9BVF9WQUxVRRACEhEKDUlOVEVHRVJfVkFMVUUQBBIO",
            "CgpMT05HX1ZBTFVFEAUSEgoOVUlOVEVHRVJfVkFMVUUQBhIPCgtVTE9OR19WQUxVRRAHEg4KCkJPT0xfVkFMVUUQCBIQCgxTVFJJTkdfVkFMVUUQCRIPCgtCWVRFU19W",
            "QUxVRRAKEg4KClVVSURfVkFMVUUQFBITCg9USU1FU1RBTVBfVkFMVUUQHhISCg5EVVJBVElPTl9WQUxVRRAfIssBCgtQcm9wZXJ0eUJhZxJbCg5wcm9wZXJ0eVZhbHVl",
            "cxgBIAMoCzJDLlJvY2t3ZWxsQXV0b21hdGlvbi5TZXJ2aWNlRnJhbWV3b3JrLkRhdGFUeXBlcy5Qcm9wZXJ0eUJhZy5Qcm9wZXJ0eRpfCghQcm9wZXJ0eRILCgNr",
            "ZXkYASACKAkSRgoFdmFsdWUYAiABKAsyNy5Sb2Nrd2VsbEF1dG9tYXRpb24uU2VydmljZUZyYW1ld29yay5EYXRhVHlwZXMuQW55VmFsdWVCNQoxY29tLnJvY2t3ZWxs",
            "YXV0b21hdGlvbi5zZXJ2aWNlZnJhbWV3b3JrLmRhdGF0eXBlc0gB"));
      // The empty array builds the descriptor with no dependency files, so the data must not refer
      // to types defined in other files.
      descriptor = pbd::FileDescriptor.InternalBuildGeneratedFileFrom(descriptorData,
          new pbd::FileDescriptor[] {
          });
      // MessageTypes lists the top-level messages in their order inside the descriptor data, so
      // indexes 0 to 4 bind UUID, TimeStamp, Duration, AnyValue and PropertyBag; a change of order
      // in the data must be mirrored here, or a class gets another message's descriptor.
      internal__static_TorvaZa_ServiceFramework_DataTypes_UUID__Descriptor = Descriptor.MessageTypes[0];
      // The accessor table maps each field, in descriptor order, to the property of that name on
      // the message and its builder; for UUID these are Hi and Lo.
      internal__static_TorvaZa_ServiceFramework_DataTypes_UUID__FieldAccessorTable = 
        new pb::FieldAccess.FieldAccessorTable<global::TorvaZa.ServiceFramework.DataTypes.UUID, global::TorvaZa.ServiceFramework.DataTypes.UUID.Builder>(internal__static_TorvaZa_ServiceFramework_DataTypes_UUID__Descriptor,
            new string[] { "Hi", "Lo", });
      internal__static_TorvaZa_ServiceFramework_DataTypes_TimeStamp__Descriptor = Descriptor.MessageTypes[1];
      internal__static_TorvaZa_ServiceFramework_DataTypes_TimeStamp__FieldAccessorTable = 
        new pb::FieldAccess.FieldAccessorTable<global::TorvaZa.ServiceFramework.DataTypes.TimeStamp, global::TorvaZa.ServiceFramework.DataTypes.TimeStamp.Builder>(internal__static_TorvaZa_ServiceFramework_DataTypes_TimeStamp__Descriptor,
            new string[] { "Microseconds", });
      internal__static_TorvaZa_ServiceFramework_DataTypes_Duration__Descriptor = Descriptor.MessageTypes[2];
      internal__static_TorvaZa_ServiceFramework_DataTypes_Duration__FieldAccessorTable = 
        new pb::FieldAccess.FieldAccessorTable<global::TorvaZa.ServiceFramework.DataTypes.Duration, global::TorvaZa.ServiceFramework.DataTypes.Duration.Builder>(internal__static_TorvaZa_ServiceFramework_DataTypes_Duration__Descriptor,
            new string[] { "Microseconds", });
      internal__static_TorvaZa_ServiceFramework_DataTypes_AnyValue__Descriptor = Descriptor.MessageTypes[3];
      // AnyValue's thirteen names must stay aligned with its fields in descriptor order, one name
      // per field.
      internal__static_TorvaZa_ServiceFramework_DataTypes_AnyValue__FieldAccessorTable = 
        new pb::FieldAccess.FieldAccessorTable<global::TorvaZa.ServiceFramework.DataTypes.AnyValue, global::TorvaZa.ServiceFramework.DataTypes.AnyValue.Builder>(internal__static_TorvaZa_ServiceFramework_DataTypes_AnyValue__Descriptor,
            new string[] { "Type", "IntegerValue", "StringValue", "BoolValue", "BytesValue", "LongValue", "DoubleValue", "FloatValue", "UintegerValue", "UlongValue", "UuidValue", "TimestampValue", "DurationValue", });
      internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag__Descriptor = Descriptor.MessageTypes[4];
      internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag__FieldAccessorTable = 
        new pb::FieldAccess.FieldAccessorTable<global::TorvaZa.ServiceFramework.DataTypes.PropertyBag, global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Builder>(internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag__Descriptor,
            new string[] { "PropertyValues", });
      // Property is nested inside PropertyBag, so its descriptor comes from PropertyBag's
      // NestedTypes rather than the file's top-level list; PropertyBag's descriptor must therefore
      // be assigned first.
      internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag_Property__Descriptor = internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag__Descriptor.NestedTypes[0];
      internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag_Property__FieldAccessorTable = 
        new pb::FieldAccess.FieldAccessorTable<global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property, global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property.Builder>(internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag_Property__Descriptor,
            new string[] { "Key", "Value", });
    }
    
  }
  #endregion
  
  #region UUID
  /// <summary>
  /// Message holding two required unsigned 64-bit values, Hi as field 1 and Lo as field 2, each
  /// with a has-flag that tells a set zero apart from an absent field. The nested Builder is the
  /// only code here that writes the private fields.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  public sealed class UUID : pb::GeneratedMessage<UUID, UUID.Builder> {
    public UUID() { }
    /// <summary>
    /// Shared empty instance with both has-flags false and both values 0, so its IsInitialized is
    /// false; MergeFrom treats a reference to it as nothing to merge.
    /// </summary>
    private static readonly UUID defaultInstance = new Builder().BuildPartial();
    
    public const int HiFieldNumber = 1;
    private bool hasHi;
    private ulong hi_;
    public bool HasHi {
      get { return hasHi; }
    }
    public ulong Hi {
      get { return hi_; }
    }
    
    public const int LoFieldNumber = 2;
    private bool hasLo;
    private ulong lo_;
    public bool HasLo {
      get { return hasLo; }
    }
    public ulong Lo {
      get { return lo_; }
    }
    
    public static UUID DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override UUID DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override UUID ThisMessage {
      get { return this; }
    }
    
    public static pbd::MessageDescriptor Descriptor {
      get { return global::TorvaZa.ServiceFramework.DataTypes.Message.internal__static_TorvaZa_ServiceFramework_DataTypes_UUID__Descriptor; }
    }
    
    protected override pb::FieldAccess.FieldAccessorTable<UUID, UUID.Builder> InternalFieldAccessors {
      get { return global::TorvaZa.ServiceFramework.DataTypes.Message.internal__static_TorvaZa_ServiceFramework_DataTypes_UUID__FieldAccessorTable; }
    }
    
    /// <summary>
    /// Both fields are required: a UUID with only Hi set reports false, even though WriteTo would
    /// still serialize it.
    /// </summary>
    public override bool IsInitialized {
      get {
        if (!hasHi) return false;
        if (!hasLo) return false;
        return true;
      }
    }
    
    /// <summary>
    /// Fields are written in field-number order and only when their has-flag is set, followed by
    /// any unknown fields carried over by parsing or merging.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      if (HasHi) {
        output.WriteFixed64(1, Hi);
      }
      if (HasLo) {
        output.WriteFixed64(2, Lo);
      }
      UnknownFields.WriteTo(output);
    }
    /// <summary>
    /// -1 marks a size not yet computed; caching holds because a built message is no longer
    /// reachable through its builder.
    /// </summary>
    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;
        
        size = 0;
        if (HasHi) {
          // Each fixed64 field costs one tag byte plus eight value bytes, so a UUID with both
          // fields and no unknown fields has size 9 + 9 = 18.
          size += pb::CodedOutputStream.ComputeFixed64Size(1, Hi);
        }
        if (HasLo) {
          size += pb::CodedOutputStream.ComputeFixed64Size(2, Lo);
        }
        size += UnknownFields.SerializedSize;
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    #region Static methods
    public static UUID ParseFrom(pb::ByteString data) {
      // All parse overloads follow one pattern: a new builder merges the input, then BuildParsed
      // produces the message.
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static UUID ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static UUID ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }
    public static UUID ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(data, extensionRegistry)).BuildParsed();
    }
    public static UUID ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static UUID ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    /// <summary>
    /// The delimited forms first read a length prefix and merge only that many bytes, so several
    /// messages can follow one another in one stream.
    /// </summary>
    public static UUID ParseDelimitedFrom(global::System.IO.Stream input) {
      return CreateBuilder().MergeDelimitedFrom(input).BuildParsed();
    }
    public static UUID ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return CreateBuilder().MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static UUID ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder().MergeFrom(input)).BuildParsed();
    }
    public static UUID ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder().MergeFrom(input, extensionRegistry)).BuildParsed();
    }
    #endregion
    
    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    /// <summary>
    /// Copies only the fields set in the prototype, plus its unknown fields, into a fresh builder.
    /// </summary>
    public static Builder CreateBuilder(UUID prototype) {
      return new Builder().MergeFrom(prototype);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed class Builder : pb::GeneratedBuilder<UUID, Builder> {
      /// <summary>
      /// The message under construction; setters write straight into it, and BuildPartial hands
      /// this same object out and drops the reference.
      /// </summary>
      private UUID result = new UUID();
      
      protected override Builder ThisBuilder {
        get { return this; }
      }
      public Builder() {}
      
      protected override UUID MessageBeingBuilt {
        get { return result; }
      }
      
      /// <summary>
      /// Replaces the result with a fresh empty UUID, which also makes the builder usable again
      /// after BuildPartial.
      /// </summary>
      public override Builder Clear() {
        result = new UUID();
        return this;
      }
      
      /// <summary>
      /// The copy goes through MergeFrom, so the clone has its own result instance, and later
      /// changes to either builder leave the other unaffected.
      /// </summary>
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override pbd::MessageDescriptor DescriptorForType {
        get { return global::TorvaZa.ServiceFramework.DataTypes.UUID.Descriptor; }
      }
      
      public override UUID DefaultInstanceForType {
        get { return global::TorvaZa.ServiceFramework.DataTypes.UUID.DefaultInstance; }
      }
      
      /// <summary>
      /// Ownership of result passes to the caller and the field is nulled, so a second call throws
      /// here, and the property getters and setters dereference null until Clear is called.
      /// </summary>
      public override UUID BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        UUID returnMe = result;
        result = null;
        return returnMe;
      }
      
      /// <summary>
      /// Another UUID is copied field by field; any other message type goes to the base class's
      /// general merge.
      /// </summary>
      public override Builder MergeFrom(pb::IMessage other) {
        if (other is UUID) {
          return MergeFrom((UUID) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      public override Builder MergeFrom(UUID other) {
        // Reference comparison: merging the shared default instance changes nothing and returns at
        // once.
        if (other == global::TorvaZa.ServiceFramework.DataTypes.UUID.DefaultInstance) return this;
        // Only fields set in other overwrite this builder's values; for example, merging {Lo=5}
        // into {Hi=1, Lo=2} gives {Hi=1, Lo=5}.
        if (other.HasHi) {
          Hi = other.Hi;
        }
        if (other.HasLo) {
          Lo = other.Lo;
        }
        this.MergeUnknownFields(other.UnknownFields);
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        // Created only when the first unrecognized tag appears and seeded with the unknown fields
        // already held, so input with only known fields allocates nothing.
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        // ReadTag returns 0 at the end of the input, which ends the loop.
        while ((tag = input.ReadTag()) != 0) {
          // Wire type 4 in the low three bits is an end-group tag; the unknown fields gathered so
          // far are still stored before returning.
          if ((tag & 7) == 4) {
            // Abort on any end group tag.
            if (unknownFields != null) {
              this.UnknownFields = unknownFields.Build();
            }
            return this;
          }
          // A tag is the field number shifted left by three plus the wire type; fixed64 is wire
          // type 1, so field 1 gives 8 + 1 = 9 and field 2 below gives 16 + 1 = 17.
          if (tag == 9) {
            Hi = input.ReadFixed64();
            continue;
          }
          if (tag == 17) {
            Lo = input.ReadFixed64();
            continue;
          }
          // Any other tag, including a known field number with a different wire type, is handed to
          // ParseUnknownField, which records it in the unknown-field builder.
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
      
      
      public bool HasHi {
        get { return result.HasHi; }
      }
      public ulong Hi {
        get { return result.Hi; }
        set { SetHi(value); }
      }
      /// <summary>
      /// Setting a field also raises its has-flag, so a value of 0 set here is still written by
      /// WriteTo.
      /// </summary>
      public Builder SetHi(ulong value) {
        result.hasHi = true;
        result.hi_ = value;
        return this;
      }
      /// <summary>
      /// Clearing lowers the flag and restores 0, matching the default instance; WriteTo then omits
      /// the field, and IsInitialized becomes false.
      /// </summary>
      public Builder ClearHi() {
        result.hasHi = false;
        result.hi_ = 0UL;
        return this;
      }
      
      public bool HasLo {
        get { return result.HasLo; }
      }
      public ulong Lo {
        get { return result.Lo; }
        set { SetLo(value); }
      }
      public Builder SetLo(ulong value) {
        result.hasLo = true;
        result.lo_ = value;
        return this;
      }
      public Builder ClearLo() {
        result.hasLo = false;
        result.lo_ = 0UL;
        return this;
      }
    }
  }
  
  #endregion
  
}
