/*
 * Holds one tagged value of several possible kinds: an enum Type field plus optional integer,
 * string, bool, bytes, long, double, float, unsigned and nested UUID, TimeStamp and Duration
 * fields, each tracked by its own has-flag. Messages are read-only once built; all changes go
 * through the nested Builder, which fills a private AnyValue and hands it over in BuildPartial.
 * Parsing and merging run through Builder.MergeFrom, which maps protobuf wire tags onto the
 * setters. WriteTo, SerializedSize, MergeFrom and the tag switch must list the same fields with
 * the same numbers and encodings, or round trips lose or corrupt data.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;
namespace TorvaZa.ServiceFramework.DataTypes {
  #region Messages
  public sealed partial class AnyValue : pb::GeneratedMessage<AnyValue, AnyValue.Builder> {
    public AnyValue() { }
    /// <summary>
    /// Shared empty message built from a fresh builder, so every has-flag is false and it does not
    /// pass IsInitialized, since Type is unset; DefaultInstance, DefaultInstanceForType and the
    /// merge short-circuit all use this one object.
    /// </summary>
    private static readonly AnyValue defaultInstance = new Builder().BuildPartial();
    
    /// <summary>
    /// Each FieldNumber constant is the protobuf field number for the field declared under it;
    /// WriteTo, SerializedSize and the parse switch use the same numbers as literals, so a change
    /// here must be made in all of them.
    /// </summary>
    public const int TypeFieldNumber = 1;
    private bool hasType;
    /// <summary>
    /// Left at its zero value, VOID_VALUE, until a builder sets it; hasType, not the value, tells
    /// whether the field was present.
    /// </summary>
    private global::TorvaZa.ServiceFramework.DataTypes.AnyValue.Types.ValueType type_;
    
    public const int IntegerValueFieldNumber = 2;
    private bool hasIntegerValue;
    private int integerValue_;
    
    public const int StringValueFieldNumber = 3;
    private bool hasStringValue;
    /// <summary>
    /// Starts as the empty string rather than null, so StringValue never returns null even when
    /// HasStringValue is false.
    /// </summary>
    private string stringValue_ = "";
    
    public const int BoolValueFieldNumber = 4;
    private bool hasBoolValue;
    private bool boolValue_;
    
    public const int BytesValueFieldNumber = 5;
    private bool hasBytesValue;
    /// <summary>
    /// Starts as ByteString.Empty so BytesValue is never null when the field is absent.
    /// </summary>
    private pb::ByteString bytesValue_ = pb::ByteString.Empty;
    
    public const int LongValueFieldNumber = 6;
    private bool hasLongValue;
    private long longValue_;
    
    public const int DoubleValueFieldNumber = 7;
    private bool hasDoubleValue;
    private double doubleValue_;
    
    public const int FloatValueFieldNumber = 8;
    private bool hasFloatValue;
    private float floatValue_;
    
    public const int UintegerValueFieldNumber = 9;
    private bool hasUintegerValue;
    private uint uintegerValue_;
    
    public const int UlongValueFieldNumber = 10;
    private bool hasUlongValue;
    private ulong ulongValue_;
    
    public const int UuidValueFieldNumber = 20;
    private bool hasUuidValue;
    /// <summary>
    /// Unset nested fields point at the nested type's shared default instance instead of null, so
    /// getters always return a usable message; the three Merge methods compare against that
    /// instance.
    /// </summary>
    private global::TorvaZa.ServiceFramework.DataTypes.UUID uuidValue_ = global::TorvaZa.ServiceFramework.DataTypes.UUID.DefaultInstance;
    
    public const int TimestampValueFieldNumber = 30;
    private bool hasTimestampValue;
    private global::TorvaZa.ServiceFramework.DataTypes.TimeStamp timestampValue_ = global::TorvaZa.ServiceFramework.DataTypes.TimeStamp.DefaultInstance;
    
    public const int DurationValueFieldNumber = 31;
    private bool hasDurationValue;
    private global::TorvaZa.ServiceFramework.DataTypes.Duration durationValue_ = global::TorvaZa.ServiceFramework.DataTypes.Duration.DefaultInstance;
    
    /// <summary>
    /// Cache for SerializedSize, with -1 meaning not yet computed; it is never reset, so it depends
    /// on the fields not changing after the size is first read.
    /// </summary>
    private int memoizedSerializedSize = -1;
    
    public static AnyValue DefaultInstance {
      get { return defaultInstance; }
    }
    
    public override AnyValue DefaultInstanceForType {
      get { return defaultInstance; }
    }
    
    protected override AnyValue ThisMessage {
      get { return this; }
    }
    
    /// <summary>
    /// Descriptor and accessor table come from static fields on Message and give the library's
    /// reflection-based code the field layout of this type.
    /// </summary>
    public static pbd::MessageDescriptor Descriptor {
      get { return global::TorvaZa.ServiceFramework.DataTypes.Message.internal__static_TorvaZa_ServiceFramework_DataTypes_AnyValue__Descriptor; }
    }
    
    protected override pb::FieldAccess.FieldAccessorTable<AnyValue, AnyValue.Builder> InternalFieldAccessors {
      get { return global::TorvaZa.ServiceFramework.DataTypes.Message.internal__static_TorvaZa_ServiceFramework_DataTypes_AnyValue__FieldAccessorTable; }
    }
    
    /// <summary>
    /// Each Has property reports presence separately from the value, because an absent field and a
    /// field explicitly set to its default (for example IntegerValue 0) read the same through the
    /// value getter.
    /// </summary>
    public bool HasType {
      get { return hasType; }
    }
    /// <summary>
    /// Returns VOID_VALUE both when Type is absent and when it was set to VOID_VALUE; check HasType
    /// to tell them apart.
    /// </summary>
    public global::TorvaZa.ServiceFramework.DataTypes.AnyValue.Types.ValueType Type {
      get { return type_; }
    }
    
    public bool HasIntegerValue {
      get { return hasIntegerValue; }
    }
    public int IntegerValue {
      get { return integerValue_; }
    }
    
    public bool HasStringValue {
      get { return hasStringValue; }
    }
    public string StringValue {
      get { return stringValue_; }
    }
    
    public bool HasBoolValue {
      get { return hasBoolValue; }
    }
    public bool BoolValue {
      get { return boolValue_; }
    }
    
    public bool HasBytesValue {
      get { return hasBytesValue; }
    }
    public pb::ByteString BytesValue {
      get { return bytesValue_; }
    }
    
    public bool HasLongValue {
      get { return hasLongValue; }
    }
    public long LongValue {
      get { return longValue_; }
    }
    
    public bool HasDoubleValue {
      get { return hasDoubleValue; }
    }
    public double DoubleValue {
      get { return doubleValue_; }
    }
    
    public bool HasFloatValue {
      get { return hasFloatValue; }
    }
    public float FloatValue {
      get { return floatValue_; }
    }
    
    public bool HasUintegerValue {
      get { return hasUintegerValue; }
    }
    public uint UintegerValue {
      get { return uintegerValue_; }
    }
    
    public bool HasUlongValue {
      get { return hasUlongValue; }
    }
    public ulong UlongValue {
      get { return ulongValue_; }
    }
    
    public bool HasUuidValue {
      get { return hasUuidValue; }
    }
    /// <summary>
    /// Returns UUID.DefaultInstance when the field is absent, never null.
    /// </summary>
    public global::TorvaZa.ServiceFramework.DataTypes.UUID UuidValue {
      get { return uuidValue_; }
    }
    
    public bool HasTimestampValue {
      get { return hasTimestampValue; }
    }
    public global::TorvaZa.ServiceFramework.DataTypes.TimeStamp TimestampValue {
      get { return timestampValue_; }
    }
    
    public bool HasDurationValue {
      get { return hasDurationValue; }
    }
    public global::TorvaZa.ServiceFramework.DataTypes.Duration DurationValue {
      get { return durationValue_; }
    }
    
    /// <summary>
    /// Type is the only field that must be present; nested messages are checked only when their
    /// has-flag is set, so an absent UUID, TimeStamp or Duration never fails this check.
    /// </summary>
    public override bool IsInitialized {
      get {
        // A message lacking Type, including the default instance, is reported as not initialized
        // whatever else it holds.
        if (!hasType) return false;
        if (HasUuidValue) {
          if (!UuidValue.IsInitialized) return false;
        }
        if (HasTimestampValue) {
          if (!TimestampValue.IsInitialized) return false;
        }
        if (HasDurationValue) {
          if (!DurationValue.IsInitialized) return false;
        }
        return true;
      }
    }
    
    /// <summary>
    /// Writes only present fields, in ascending field-number order, then any unknown fields kept
    /// from parsing; the sizes summed in SerializedSize must match these calls exactly.
    /// </summary>
    public override void WriteTo(pb::CodedOutputStream output) {
      if (HasType) {
        // The enum goes out as its numeric value, which is also how the parse switch reads it back
        // in case 8.
        output.WriteEnum(1, (int) Type);
      }
      if (HasIntegerValue) {
        // SInt32 uses zigzag varint encoding, so small negatives stay short: -1 becomes 1 and 1
        // becomes 2 before varint encoding; the reader must use ReadSInt32 to match.
        output.WriteSInt32(2, IntegerValue);
      }
      if (HasStringValue) {
        output.WriteString(3, StringValue);
      }
      if (HasBoolValue) {
        output.WriteBool(4, BoolValue);
      }
      if (HasBytesValue) {
        output.WriteBytes(5, BytesValue);
      }
      if (HasLongValue) {
        // Zigzag encoding again, paired with ReadSInt64 in case 48.
        output.WriteSInt64(6, LongValue);
      }
      if (HasDoubleValue) {
        // Doubles take a fixed eight bytes and floats a fixed four, which is why their tags end in
        // wire types 1 and 5 in the parse switch.
        output.WriteDouble(7, DoubleValue);
      }
      if (HasFloatValue) {
        output.WriteFloat(8, FloatValue);
      }
      if (HasUintegerValue) {
        // Unsigned fields use plain varints, not zigzag, matching ReadUInt32 and ReadUInt64.
        output.WriteUInt32(9, UintegerValue);
      }
      if (HasUlongValue) {
        output.WriteUInt64(10, UlongValue);
      }
      if (HasUuidValue) {
        // Nested messages are written length-prefixed, so the reader can find where each one ends.
        output.WriteMessage(20, UuidValue);
      }
      if (HasTimestampValue) {
        output.WriteMessage(30, TimestampValue);
      }
      if (HasDurationValue) {
        output.WriteMessage(31, DurationValue);
      }
      // Unknown fields are written last so data kept from a newer or different schema survives a
      // parse and re-serialize.
      UnknownFields.WriteTo(output);
    }
    
    /// <summary>
    /// Sums the same per-field sizes that WriteTo produces, plus the unknown fields, and stores the
    /// total in memoizedSerializedSize.
    /// </summary>
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        // A cached value other than -1 is returned at once; a size of 0 is still a valid cached
        // result, since only -1 marks it as not computed.
        if (size != -1) return size;
        
        size = 0;
        if (HasType) {
          size += pb::CodedOutputStream.ComputeEnumSize(1, (int) Type);
        }
        if (HasIntegerValue) {
          size += pb::CodedOutputStream.ComputeSInt32Size(2, IntegerValue);
        }
        if (HasStringValue) {
          size += pb::CodedOutputStream.ComputeStringSize(3, StringValue);
        }
        if (HasBoolValue) {
          size += pb::CodedOutputStream.ComputeBoolSize(4, BoolValue);
        }
        if (HasBytesValue) {
          size += pb::CodedOutputStream.ComputeBytesSize(5, BytesValue);
        }
        if (HasLongValue) {
          size += pb::CodedOutputStream.ComputeSInt64Size(6, LongValue);
        }
        if (HasDoubleValue) {
          size += pb::CodedOutputStream.ComputeDoubleSize(7, DoubleValue);
        }
        if (HasFloatValue) {
          size += pb::CodedOutputStream.ComputeFloatSize(8, FloatValue);
        }
        if (HasUintegerValue) {
          size += pb::CodedOutputStream.ComputeUInt32Size(9, UintegerValue);
        }
        if (HasUlongValue) {
          size += pb::CodedOutputStream.ComputeUInt64Size(10, UlongValue);
        }
        if (HasUuidValue) {
          size += pb::CodedOutputStream.ComputeMessageSize(20, UuidValue);
        }
        if (HasTimestampValue) {
          size += pb::CodedOutputStream.ComputeMessageSize(30, TimestampValue);
        }
        if (HasDurationValue) {
          size += pb::CodedOutputStream.ComputeMessageSize(31, DurationValue);
        }
        // Unknown fields count toward the size because WriteTo emits them too; leaving them out
        // would make a length prefix disagree with the bytes written.
        size += UnknownFields.SerializedSize;
        memoizedSerializedSize = size;
        return size;
      }
    }
    
    /// <summary>
    /// Every ParseFrom overload builds a fresh builder, merges the input into it and finishes with
    /// BuildParsed; overloads without an extension registry hand the input to the builder without
    /// one.
    /// </summary>
    public static AnyValue ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder()).MergeFrom(data).BuildParsed();
    }
    public static AnyValue ParseFrom(pb::ByteString data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder()).MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static AnyValue ParseFrom(byte[] data) {
      return ((Builder) CreateBuilder()).MergeFrom(data).BuildParsed();
    }
    public static AnyValue ParseFrom(byte[] data, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder()).MergeFrom(data, extensionRegistry).BuildParsed();
    }
    public static AnyValue ParseFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder()).MergeFrom(input).BuildParsed();
    }
    public static AnyValue ParseFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder()).MergeFrom(input, extensionRegistry).BuildParsed();
    }
    /// <summary>
    /// Delimited variants expect a length prefix before the message bytes, so several messages can
    /// be read one after another from a single stream.
    /// </summary>
    public static AnyValue ParseDelimitedFrom(global::System.IO.Stream input) {
      return ((Builder) CreateBuilder()).MergeDelimitedFrom(input).BuildParsed();
    }
    public static AnyValue ParseDelimitedFrom(global::System.IO.Stream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder()).MergeDelimitedFrom(input, extensionRegistry).BuildParsed();
    }
    public static AnyValue ParseFrom(pb::CodedInputStream input) {
      return ((Builder) CreateBuilder()).MergeFrom(input).BuildParsed();
    }
    public static AnyValue ParseFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
      return ((Builder) CreateBuilder()).MergeFrom(input, extensionRegistry).BuildParsed();
    }
    public static Builder CreateBuilder() { return new Builder(); }
    /// <summary>
    /// Copies this message into a new builder through MergeFrom; because MergeFrom returns early on
    /// the default instance, ToBuilder on the default instance yields an empty builder.
    /// </summary>
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(AnyValue prototype) {
      return (Builder) new Builder().MergeFrom(prototype);
    }
    
    public sealed partial class Builder : pb::GeneratedBuilder<AnyValue, Builder> {
      protected override Builder ThisBuilder {
        get { return this; }
      }
      public Builder() {}
      
      /// <summary>
      /// The message under construction; setters write straight into its private fields, and
      /// BuildPartial hands this object out and sets the reference to null.
      /// </summary>
      private AnyValue result = new AnyValue();
      
      protected override AnyValue MessageBeingBuilt {
        get { return result; }
      }
      
      /// <summary>
      /// Replaces the working message with a new empty one instead of clearing fields one by one,
      /// which also discards unknown fields.
      /// </summary>
      public override Builder Clear() {
        result = new AnyValue();
        return this;
      }
      
      /// <summary>
      /// Copies the working message into a new builder through MergeFrom, so the clone and this
      /// builder can then change independently.
      /// </summary>
      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }
      
      public override pbd::MessageDescriptor DescriptorForType {
        get { return global::TorvaZa.ServiceFramework.DataTypes.AnyValue.Descriptor; }
      }
      
      public override AnyValue DefaultInstanceForType {
        get { return global::TorvaZa.ServiceFramework.DataTypes.AnyValue.DefaultInstance; }
      }
      
      /// <summary>
      /// Gives away the working message without checking IsInitialized; after that result is null,
      /// so a second call throws InvalidOperationException and the setters, which write through
      /// result, can no longer be used.
      /// </summary>
      public override AnyValue BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        AnyValue returnMe = result;
        result = null;
        return returnMe;
      }
      
      /// <summary>
      /// Messages of any other type go to the base implementation; AnyValue instances take the
      /// typed path below.
      /// </summary>
      public override Builder MergeFrom(pb::IMessage other) {
        if (other is AnyValue) {
          return MergeFrom((AnyValue) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }
      
      /// <summary>
      /// Scalar, string and bytes fields present in other overwrite the values here, while present
      /// nested messages are merged field by field through the Merge methods; fields absent in
      /// other are left untouched.
      /// </summary>
      public override Builder MergeFrom(AnyValue other) {
        // Merging the default instance is a no-op because it has no fields set and no unknown
        // fields, so it returns without further checks.
        if (other == global::TorvaZa.ServiceFramework.DataTypes.AnyValue.DefaultInstance) return this;
        if (other.HasType) {
          Type = other.Type;
        }
        if (other.HasIntegerValue) {
          IntegerValue = other.IntegerValue;
        }
        if (other.HasStringValue) {
          StringValue = other.StringValue;
        }
        if (other.HasBoolValue) {
          BoolValue = other.BoolValue;
        }
        if (other.HasBytesValue) {
          BytesValue = other.BytesValue;
        }
        if (other.HasLongValue) {
          LongValue = other.LongValue;
        }
        if (other.HasDoubleValue) {
          DoubleValue = other.DoubleValue;
        }
        if (other.HasFloatValue) {
          FloatValue = other.FloatValue;
        }
        if (other.HasUintegerValue) {
          UintegerValue = other.UintegerValue;
        }
        if (other.HasUlongValue) {
          UlongValue = other.UlongValue;
        }
        if (other.HasUuidValue) {
          // Nested values are combined rather than replaced, so fields already set in this
          // builder's UUID survive unless other's UUID sets them too.
          MergeUuidValue(other.UuidValue);
        }
        if (other.HasTimestampValue) {
          MergeTimestampValue(other.TimestampValue);
        }
        if (other.HasDurationValue) {
          MergeDurationValue(other.DurationValue);
        }
        // Unknown fields from other are added to this builder's own rather than replacing them.
        this.MergeUnknownFields(other.UnknownFields);
        return this;
      }
      
      public override Builder MergeFrom(pb::CodedInputStream input) {
        return MergeFrom(input, pb::ExtensionRegistry.Empty);
      }
      
      /// <summary>
      /// Reads tags until ReadTag returns 0, dispatches each on its full tag value, which packs
      /// field number and wire type as field * 8 + type, and routes anything unmatched into unknown
      /// fields.
      /// </summary>
      public override Builder MergeFrom(pb::CodedInputStream input, pb::ExtensionRegistry extensionRegistry) {
        // Created only when the first unknown field or unknown enum value appears, and seeded from
        // the existing UnknownFields so earlier data is kept.
        pb::UnknownFieldSet.Builder unknownFields = null;
        uint tag;
        while ((tag = input.ReadTag()) != 0) {
          switch (tag) {
            case 0: {
              if (unknownFields != null) {
            	this.UnknownFields = unknownFields.Build();
              }
              return this;
            }
            default: {
              // An end-group tag means this message was nested inside a group, so reading stops
              // there and hands the rest of the stream back to the caller.
              if (pb::WireFormat.IsEndGroupTag(tag)) {
                if (unknownFields != null) {
            	  this.UnknownFields = unknownFields.Build();
                }
                return this;
              }
              if (unknownFields == null) {
                unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields);
              }
              // Stores the unmatched field so WriteTo can write it back unchanged.
              ParseUnknownField(input, unknownFields, extensionRegistry, tag);
              break;
            }
            // Tag 8 is field 1 with wire type 0 (1 * 8 + 0), the varint Type field.
            case 8: {
              int rawValue = input.ReadEnum();
              // A number that is not a ValueType member, such as 3, which sits between FLOAT_VALUE
              // and INTEGER_VALUE, is not stored in Type; it is kept as varint field 1 in unknown
              // fields, so HasType stays as it was.
              if (!global::System.Enum.IsDefined(typeof(global::TorvaZa.ServiceFramework.DataTypes.AnyValue.Types.ValueType), rawValue)) {
                if (unknownFields == null) {
                  unknownFields = pb::UnknownFieldSet.CreateBuilder(this.UnknownFields);
                }
                unknownFields.MergeVarintField(1, (ulong)rawValue);
              } else {
                Type = (global::TorvaZa.ServiceFramework.DataTypes.AnyValue.Types.ValueType) rawValue;
              }
              break;
            }
            // Tag 16 is field 2 as a varint, read with zigzag decoding to match WriteSInt32.
            case 16: {
              IntegerValue = input.ReadSInt32();
              break;
            }
            // Tag 26 is field 3 with wire type 2 (3 * 8 + 2), length-delimited string; tag 42 is
            // field 5 the same way for bytes.
            case 26: {
              StringValue = input.ReadString();
              break;
            }
            case 32: {
              BoolValue = input.ReadBool();
              break;
            }
            case 42: {
              BytesValue = input.ReadBytes();
              break;
            }
            case 48: {
              LongValue = input.ReadSInt64();
              break;
            }
            // Tag 57 is field 7 with wire type 1 (7 * 8 + 1), a fixed eight-byte double; tag 69 is
            // field 8 with wire type 5 (8 * 8 + 5), a fixed four-byte float.
            case 57: {
              DoubleValue = input.ReadDouble();
              break;
            }
            case 69: {
              FloatValue = input.ReadFloat();
              break;
            }
            // Tags 72 and 80 are fields 9 and 10 as plain varints, matching the unsigned writers.
            case 72: {
              UintegerValue = input.ReadUInt32();
              break;
            }
            case 80: {
              UlongValue = input.ReadUInt64();
              break;
            }
            // Tag 162 is field 20 with wire type 2 (20 * 8 + 2); tags 242 and 250 below are fields
            // 30 and 31 the same way.
            case 162: {
              global::TorvaZa.ServiceFramework.DataTypes.UUID.Builder subBuilder = global::TorvaZa.ServiceFramework.DataTypes.UUID.CreateBuilder();
              // An existing value is loaded into the sub-builder first, so a field that appears
              // more than once in the input is merged instead of the last copy replacing the
              // earlier ones.
              if (HasUuidValue) {
                subBuilder.MergeFrom(UuidValue);
              }
              input.ReadMessage(subBuilder, extensionRegistry);
              // BuildPartial is used so an incomplete nested message is still stored; the
              // initialization check is left to IsInitialized.
              UuidValue = subBuilder.BuildPartial();
              break;
            }
            case 242: {
              global::TorvaZa.ServiceFramework.DataTypes.TimeStamp.Builder subBuilder = global::TorvaZa.ServiceFramework.DataTypes.TimeStamp.CreateBuilder();
              if (HasTimestampValue) {
                subBuilder.MergeFrom(TimestampValue);
              }
              input.ReadMessage(subBuilder, extensionRegistry);
              TimestampValue = subBuilder.BuildPartial();
              break;
            }
            case 250: {
              global::TorvaZa.ServiceFramework.DataTypes.Duration.Builder subBuilder = global::TorvaZa.ServiceFramework.DataTypes.Duration.CreateBuilder();
              if (HasDurationValue) {
                subBuilder.MergeFrom(DurationValue);
              }
              input.ReadMessage(subBuilder, extensionRegistry);
              DurationValue = subBuilder.BuildPartial();
              break;
            }
          }
        }
        
        // Reached when input ends normally; the collected unknown fields replace the builder's
        // set, which already includes the old ones because the builder was seeded from them.
        if (unknownFields != null) {
          this.UnknownFields = unknownFields.Build();
        }
        return this;
      }
      
      
      public bool HasType {
        get { return result.HasType; }
      }
      public global::TorvaZa.ServiceFramework.DataTypes.AnyValue.Types.ValueType Type {
        get { return result.Type; }
        set { SetType(value); }
      }
      /// <summary>
      /// Sets the flag and the value together; the Type property setter goes through here too.
      /// </summary>
      public Builder SetType(global::TorvaZa.ServiceFramework.DataTypes.AnyValue.Types.ValueType value) {
        result.hasType = true;
        result.type_ = value;
        return this;
      }
      /// <summary>
      /// Restores VOID_VALUE, the same value an unset field holds, and drops the presence flag.
      /// </summary>
      public Builder ClearType() {
        result.hasType = false;
        result.type_ = global::TorvaZa.ServiceFramework.DataTypes.AnyValue.Types.ValueType.VOID_VALUE;
        return this;
      }
      
      public bool HasIntegerValue {
        get { return result.HasIntegerValue; }
      }
      public int IntegerValue {
        get { return result.IntegerValue; }
        set { SetIntegerValue(value); }
      }
      public Builder SetIntegerValue(int value) {
        result.hasIntegerValue = true;
        result.integerValue_ = value;
        return this;
      }
      public Builder ClearIntegerValue() {
        result.hasIntegerValue = false;
        result.integerValue_ = 0;
        return this;
      }
      
      public bool HasStringValue {
        get { return result.HasStringValue; }
      }
      public string StringValue {
        get { return result.StringValue; }
        set { SetStringValue(value); }
      }
      /// <summary>
      /// Null is refused with an exception before anything changes; to mark the field absent use
      /// ClearStringValue, which resets it to the empty string.
      /// </summary>
      public Builder SetStringValue(string value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasStringValue = true;
        result.stringValue_ = value;
        return this;
      }
      public Builder ClearStringValue() {
        result.hasStringValue = false;
        result.stringValue_ = "";
        return this;
      }
      
      public bool HasBoolValue {
        get { return result.HasBoolValue; }
      }
      public bool BoolValue {
        get { return result.BoolValue; }
        set { SetBoolValue(value); }
      }
      public Builder SetBoolValue(bool value) {
        result.hasBoolValue = true;
        result.boolValue_ = value;
        return this;
      }
      public Builder ClearBoolValue() {
        result.hasBoolValue = false;
        result.boolValue_ = false;
        return this;
      }
      
      public bool HasBytesValue {
        get { return result.HasBytesValue; }
      }
      public pb::ByteString BytesValue {
        get { return result.BytesValue; }
        set { SetBytesValue(value); }
      }
      /// <summary>
      /// Same null rule as strings; ClearBytesValue resets to ByteString.Empty.
      /// </summary>
      public Builder SetBytesValue(pb::ByteString value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasBytesValue = true;
        result.bytesValue_ = value;
        return this;
      }
      public Builder ClearBytesValue() {
        result.hasBytesValue = false;
        result.bytesValue_ = pb::ByteString.Empty;
        return this;
      }
      
      public bool HasLongValue {
        get { return result.HasLongValue; }
      }
      public long LongValue {
        get { return result.LongValue; }
        set { SetLongValue(value); }
      }
      public Builder SetLongValue(long value) {
        result.hasLongValue = true;
        result.longValue_ = value;
        return this;
      }
      public Builder ClearLongValue() {
        result.hasLongValue = false;
        result.longValue_ = 0L;
        return this;
      }
      
      public bool HasDoubleValue {
        get { return result.HasDoubleValue; }
      }
      public double DoubleValue {
        get { return result.DoubleValue; }
        set { SetDoubleValue(value); }
      }
      public Builder SetDoubleValue(double value) {
        result.hasDoubleValue = true;
        result.doubleValue_ = value;
        return this;
      }
      public Builder ClearDoubleValue() {
        result.hasDoubleValue = false;
        result.doubleValue_ = 0D;
        return this;
      }
      
      public bool HasFloatValue {
        get { return result.HasFloatValue; }
      }
      public float FloatValue {
        get { return result.FloatValue; }
        set { SetFloatValue(value); }
      }
      public Builder SetFloatValue(float value) {
        result.hasFloatValue = true;
        result.floatValue_ = value;
        return this;
      }
      public Builder ClearFloatValue() {
        result.hasFloatValue = false;
        result.floatValue_ = 0F;
        return this;
      }
      
      public bool HasUintegerValue {
        get { return result.HasUintegerValue; }
      }
      public uint UintegerValue {
        get { return result.UintegerValue; }
        set { SetUintegerValue(value); }
      }
      public Builder SetUintegerValue(uint value) {
        result.hasUintegerValue = true;
        result.uintegerValue_ = value;
        return this;
      }
      public Builder ClearUintegerValue() {
        result.hasUintegerValue = false;
        result.uintegerValue_ = 0;
        return this;
      }
      
      public bool HasUlongValue {
        get { return result.HasUlongValue; }
      }
      public ulong UlongValue {
        get { return result.UlongValue; }
        set { SetUlongValue(value); }
      }
      public Builder SetUlongValue(ulong value) {
        result.hasUlongValue = true;
        result.ulongValue_ = value;
        return this;
      }
      public Builder ClearUlongValue() {
        result.hasUlongValue = false;
        result.ulongValue_ = 0UL;
        return this;
      }
      
      public bool HasUuidValue {
        get { return result.HasUuidValue; }
      }
      public global::TorvaZa.ServiceFramework.DataTypes.UUID UuidValue {
        get { return result.UuidValue; }
        set { SetUuidValue(value); }
      }
      /// <summary>
      /// Replaces any current UUID outright, unlike MergeUuidValue, which combines fields.
      /// </summary>
      public Builder SetUuidValue(global::TorvaZa.ServiceFramework.DataTypes.UUID value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasUuidValue = true;
        result.uuidValue_ = value;
        return this;
      }
      /// <summary>
      /// Stores the message built from builderForValue at the moment of the call.
      /// </summary>
      public Builder SetUuidValue(global::TorvaZa.ServiceFramework.DataTypes.UUID.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.hasUuidValue = true;
        result.uuidValue_ = builderForValue.Build();
        return this;
      }
      /// <summary>
      /// Combines value into the current UUID when one is present and not the shared default;
      /// otherwise value is stored as it is. Either way the field ends up present.
      /// </summary>
      public Builder MergeUuidValue(global::TorvaZa.ServiceFramework.DataTypes.UUID value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        // The default-instance test skips building a copy of an empty message, since merging into
        // it would give the same fields as value alone.
        if (result.HasUuidValue &&
            result.uuidValue_ != global::TorvaZa.ServiceFramework.DataTypes.UUID.DefaultInstance) {
          result.uuidValue_ = global::TorvaZa.ServiceFramework.DataTypes.UUID.CreateBuilder(result.uuidValue_).MergeFrom(value).BuildPartial();
        } else {
          result.uuidValue_ = value;
        }
        result.hasUuidValue = true;
        return this;
      }
      /// <summary>
      /// Puts back the shared default instance so UuidValue keeps returning a non-null message
      /// after clearing.
      /// </summary>
      public Builder ClearUuidValue() {
        result.hasUuidValue = false;
        result.uuidValue_ = global::TorvaZa.ServiceFramework.DataTypes.UUID.DefaultInstance;
        return this;
      }
      
      public bool HasTimestampValue {
        get { return result.HasTimestampValue; }
      }
      public global::TorvaZa.ServiceFramework.DataTypes.TimeStamp TimestampValue {
        get { return result.TimestampValue; }
        set { SetTimestampValue(value); }
      }
      public Builder SetTimestampValue(global::TorvaZa.ServiceFramework.DataTypes.TimeStamp value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasTimestampValue = true;
        result.timestampValue_ = value;
        return this;
      }
      public Builder SetTimestampValue(global::TorvaZa.ServiceFramework.DataTypes.TimeStamp.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.hasTimestampValue = true;
        result.timestampValue_ = builderForValue.Build();
        return this;
      }
      /// <summary>
      /// Same merge rule as MergeUuidValue, applied to the TimeStamp field: merge into an existing
      /// non-default value, otherwise store value directly.
      /// </summary>
      public Builder MergeTimestampValue(global::TorvaZa.ServiceFramework.DataTypes.TimeStamp value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        if (result.HasTimestampValue &&
            result.timestampValue_ != global::TorvaZa.ServiceFramework.DataTypes.TimeStamp.DefaultInstance) {
          result.timestampValue_ = global::TorvaZa.ServiceFramework.DataTypes.TimeStamp.CreateBuilder(result.timestampValue_).MergeFrom(value).BuildPartial();
        } else {
          result.timestampValue_ = value;
        }
        result.hasTimestampValue = true;
        return this;
      }
      public Builder ClearTimestampValue() {
        result.hasTimestampValue = false;
        result.timestampValue_ = global::TorvaZa.ServiceFramework.DataTypes.TimeStamp.DefaultInstance;
        return this;
      }
      
      public bool HasDurationValue {
        get { return result.HasDurationValue; }
      }
      public global::TorvaZa.ServiceFramework.DataTypes.Duration DurationValue {
        get { return result.DurationValue; }
        set { SetDurationValue(value); }
      }
      public Builder SetDurationValue(global::TorvaZa.ServiceFramework.DataTypes.Duration value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.hasDurationValue = true;
        result.durationValue_ = value;
        return this;
      }
      public Builder SetDurationValue(global::TorvaZa.ServiceFramework.DataTypes.Duration.Builder builderForValue) {
        pb::ThrowHelper.ThrowIfNull(builderForValue, "builderForValue");
        result.hasDurationValue = true;
        result.durationValue_ = builderForValue.Build();
        return this;
      }
      /// <summary>
      /// Same merge rule for the Duration field; ClearDurationValue below restores
      /// Duration.DefaultInstance.
      /// </summary>
      public Builder MergeDurationValue(global::TorvaZa.ServiceFramework.DataTypes.Duration value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        if (result.HasDurationValue &&
            result.durationValue_ != global::TorvaZa.ServiceFramework.DataTypes.Duration.DefaultInstance) {
          result.durationValue_ = global::TorvaZa.ServiceFramework.DataTypes.Duration.CreateBuilder(result.durationValue_).MergeFrom(value).BuildPartial();
        } else {
          result.durationValue_ = value;
        }
        result.hasDurationValue = true;
        return this;
      }
      public Builder ClearDurationValue() {
        result.hasDurationValue = false;
        result.durationValue_ = global::TorvaZa.ServiceFramework.DataTypes.Duration.DefaultInstance;
        return this;
      }
    }
    
    public static class Types {
      /// <summary>
      /// Numbers on the wire for the Type field; values outside this set are not assigned to Type
      /// during parsing but kept in unknown fields, so adding a member changes which inputs land in
      /// Type.
      /// </summary>
      public enum ValueType {
        /// <summary>
        /// Zero is the value Type reads as when unset or cleared.
        /// </summary>
        VOID_VALUE = 0,
        DOUBLE_VALUE = 1,
        FLOAT_VALUE = 2,
        INTEGER_VALUE = 4,
        LONG_VALUE = 5,
        UINTEGER_VALUE = 6,
        ULONG_VALUE = 7,
        BOOL_VALUE = 8,
        STRING_VALUE = 9,
        BYTES_VALUE = 10,
        UUID_VALUE = 20,
        TIMESTAMP_VALUE = 30,
        DURATION_VALUE = 31
      }
      
    }
    
  }
  
  #endregion
  
}

#endregion Designer generated code
