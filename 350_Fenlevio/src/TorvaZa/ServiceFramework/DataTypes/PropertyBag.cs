using pb = global::Google.ProtocolBuffers;
using pbc = global::Google.ProtocolBuffers.Collections;
using pbd = global::Google.ProtocolBuffers.Descriptors;
using scg = global::System.Collections.Generic;

namespace TorvaZa.ServiceFramework.DataTypes
{
  /// <summary>
  /// A list of named values, a message of the same descriptor as UUID and AnyValue (index 4): one
  /// repeated field, propertyValues, of the nested message Property (a required string key and an
  /// optional AnyValue value). A key may occur more than once; the order is kept.
  /// </summary>
  public sealed class PropertyBag : pb::GeneratedMessage<PropertyBag, PropertyBag.Builder> {
    public PropertyBag() { }
    private static readonly PropertyBag defaultInstance = new Builder().BuildPartial();

    public const int PropertyValuesFieldNumber = 1;
    private pbc::PopsicleList<global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property> propertyValues_ = new pbc::PopsicleList<global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property>();
    public scg::IList<global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property> PropertyValuesList {
      get { return propertyValues_; }
    }
    public int PropertyValuesCount {
      get { return propertyValues_.Count; }
    }
    public global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property GetPropertyValues(int index) {
      return propertyValues_[index];
    }

    public static PropertyBag DefaultInstance {
      get { return defaultInstance; }
    }

    public override PropertyBag DefaultInstanceForType {
      get { return defaultInstance; }
    }

    protected override PropertyBag ThisMessage {
      get { return this; }
    }

    public static pbd::MessageDescriptor Descriptor {
      get { return global::TorvaZa.ServiceFramework.DataTypes.Message.internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag__Descriptor; }
    }

    protected override pb::FieldAccess.FieldAccessorTable<PropertyBag, PropertyBag.Builder> InternalFieldAccessors {
      get { return global::TorvaZa.ServiceFramework.DataTypes.Message.internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag__FieldAccessorTable; }
    }

    public override bool IsInitialized {
      get {
        foreach (global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property element in PropertyValuesList) {
          if (!element.IsInitialized) return false;
        }
        return true;
      }
    }

    public override void WriteTo(pb::CodedOutputStream output) {
      foreach (global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property element in PropertyValuesList) {
        output.WriteMessage(1, element);
      }
      UnknownFields.WriteTo(output);
    }

    private int memoizedSerializedSize = -1;
    public override int SerializedSize {
      get {
        int size = memoizedSerializedSize;
        if (size != -1) return size;

        size = 0;
        foreach (global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property element in PropertyValuesList) {
          size += pb::CodedOutputStream.ComputeMessageSize(1, element);
        }
        size += UnknownFields.SerializedSize;
        memoizedSerializedSize = size;
        return size;
      }
    }

    public static PropertyBag ParseFrom(pb::ByteString data) {
      return ((Builder) CreateBuilder().MergeFrom(data)).BuildParsed();
    }

    public static Builder CreateBuilder() { return new Builder(); }
    public override Builder ToBuilder() { return CreateBuilder(this); }
    public override Builder CreateBuilderForType() { return new Builder(); }
    public static Builder CreateBuilder(PropertyBag prototype) {
      return new Builder().MergeFrom(prototype);
    }

    public sealed class Builder : pb::GeneratedBuilder<PropertyBag, Builder> {
      private PropertyBag result = new PropertyBag();

      protected override Builder ThisBuilder {
        get { return this; }
      }
      public Builder() {}

      protected override PropertyBag MessageBeingBuilt {
        get { return result; }
      }

      public override Builder Clear() {
        result = new PropertyBag();
        return this;
      }

      public override Builder Clone() {
        return new Builder().MergeFrom(result);
      }

      public override pbd::MessageDescriptor DescriptorForType {
        get { return global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Descriptor; }
      }

      public override PropertyBag DefaultInstanceForType {
        get { return global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.DefaultInstance; }
      }

      /// <summary>
      /// The repeated list becomes read-only here, so the built message cannot change through it.
      /// </summary>
      public override PropertyBag BuildPartial() {
        if (result == null) {
          throw new global::System.InvalidOperationException("build() has already been called on this Builder");
        }
        result.propertyValues_.MakeReadOnly();
        PropertyBag returnMe = result;
        result = null;
        return returnMe;
      }

      public override Builder MergeFrom(pb::IMessage other) {
        if (other is PropertyBag) {
          return MergeFrom((PropertyBag) other);
        } else {
          base.MergeFrom(other);
          return this;
        }
      }

      /// <summary>Repeated entries are appended after the ones already here.</summary>
      public override Builder MergeFrom(PropertyBag other) {
        if (other == global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.DefaultInstance) return this;
        foreach (global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property element in other.propertyValues_) {
          result.propertyValues_.Add(element);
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
          // (1 << 3) | 2: one Property, length-delimited.
          if (tag == 10) {
            global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property.Builder subBuilder = global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property.CreateBuilder();
            input.ReadMessage(subBuilder, extensionRegistry);
            AddPropertyValues(subBuilder.BuildPartial());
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

      public Builder AddPropertyValues(global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property value) {
        pb::ThrowHelper.ThrowIfNull(value, "value");
        result.propertyValues_.Add(value);
        return this;
      }
    }

    public static class Types {
      public sealed class Property : pb::GeneratedMessage<Property, Property.Builder> {
        public Property() { }
        private static readonly Property defaultInstance = new Builder().BuildPartial();

        public const int KeyFieldNumber = 1;
        private bool hasKey;
        private string key_ = "";
        public bool HasKey {
          get { return hasKey; }
        }
        public string Key {
          get { return key_; }
        }

        public const int ValueFieldNumber = 2;
        private bool hasValue;
        private global::TorvaZa.ServiceFramework.DataTypes.AnyValue value_ = global::TorvaZa.ServiceFramework.DataTypes.AnyValue.DefaultInstance;
        public bool HasValue {
          get { return hasValue; }
        }
        public global::TorvaZa.ServiceFramework.DataTypes.AnyValue Value {
          get { return value_; }
        }

        public static Property DefaultInstance {
          get { return defaultInstance; }
        }

        public override Property DefaultInstanceForType {
          get { return defaultInstance; }
        }

        protected override Property ThisMessage {
          get { return this; }
        }

        public static pbd::MessageDescriptor Descriptor {
          get { return global::TorvaZa.ServiceFramework.DataTypes.Message.internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag_Property__Descriptor; }
        }

        protected override pb::FieldAccess.FieldAccessorTable<Property, Property.Builder> InternalFieldAccessors {
          get { return global::TorvaZa.ServiceFramework.DataTypes.Message.internal__static_TorvaZa_ServiceFramework_DataTypes_PropertyBag_Property__FieldAccessorTable; }
        }

        /// <summary>The key is required; a value, when set, must be initialized too.</summary>
        public override bool IsInitialized {
          get {
            if (!hasKey) return false;
            if (HasValue) {
              if (!Value.IsInitialized) return false;
            }
            return true;
          }
        }

        public override void WriteTo(pb::CodedOutputStream output) {
          if (HasKey) {
            output.WriteString(1, Key);
          }
          if (HasValue) {
            output.WriteMessage(2, Value);
          }
          UnknownFields.WriteTo(output);
        }

        private int memoizedSerializedSize = -1;
        public override int SerializedSize {
          get {
            int size = memoizedSerializedSize;
            if (size != -1) return size;

            size = 0;
            if (HasKey) {
              size += pb::CodedOutputStream.ComputeStringSize(1, Key);
            }
            if (HasValue) {
              size += pb::CodedOutputStream.ComputeMessageSize(2, Value);
            }
            size += UnknownFields.SerializedSize;
            memoizedSerializedSize = size;
            return size;
          }
        }

        public static Builder CreateBuilder() { return new Builder(); }
        public override Builder ToBuilder() { return CreateBuilder(this); }
        public override Builder CreateBuilderForType() { return new Builder(); }
        public static Builder CreateBuilder(Property prototype) {
          return new Builder().MergeFrom(prototype);
        }

        public sealed class Builder : pb::GeneratedBuilder<Property, Builder> {
          private Property result = new Property();

          protected override Builder ThisBuilder {
            get { return this; }
          }
          public Builder() {}

          protected override Property MessageBeingBuilt {
            get { return result; }
          }

          public override Builder Clear() {
            result = new Property();
            return this;
          }

          public override Builder Clone() {
            return new Builder().MergeFrom(result);
          }

          public override pbd::MessageDescriptor DescriptorForType {
            get { return global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property.Descriptor; }
          }

          public override Property DefaultInstanceForType {
            get { return global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property.DefaultInstance; }
          }

          public override Property BuildPartial() {
            if (result == null) {
              throw new global::System.InvalidOperationException("build() has already been called on this Builder");
            }
            Property returnMe = result;
            result = null;
            return returnMe;
          }

          public override Builder MergeFrom(pb::IMessage other) {
            if (other is Property) {
              return MergeFrom((Property) other);
            } else {
              base.MergeFrom(other);
              return this;
            }
          }

          public override Builder MergeFrom(Property other) {
            if (other == global::TorvaZa.ServiceFramework.DataTypes.PropertyBag.Types.Property.DefaultInstance) return this;
            if (other.HasKey) {
              SetKey(other.Key);
            }
            if (other.HasValue) {
              MergeValue(other.Value);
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
              // 10 is the key (field 1) and 18 the value (field 2), both length-delimited.
              if (tag == 10) {
                SetKey(input.ReadString());
                continue;
              }
              if (tag == 18) {
                global::TorvaZa.ServiceFramework.DataTypes.AnyValue.Builder subBuilder = global::TorvaZa.ServiceFramework.DataTypes.AnyValue.CreateBuilder();
                if (HasValue) {
                  subBuilder.MergeFrom(Value);
                }
                input.ReadMessage(subBuilder, extensionRegistry);
                SetValue(subBuilder.BuildPartial());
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

          public bool HasValue {
            get { return result.HasValue; }
          }
          public global::TorvaZa.ServiceFramework.DataTypes.AnyValue Value {
            get { return result.Value; }
          }

          public Builder SetKey(string value) {
            pb::ThrowHelper.ThrowIfNull(value, "value");
            result.hasKey = true;
            result.key_ = value;
            return this;
          }

          public Builder SetValue(global::TorvaZa.ServiceFramework.DataTypes.AnyValue value) {
            pb::ThrowHelper.ThrowIfNull(value, "value");
            result.hasValue = true;
            result.value_ = value;
            return this;
          }

          public Builder MergeValue(global::TorvaZa.ServiceFramework.DataTypes.AnyValue value) {
            pb::ThrowHelper.ThrowIfNull(value, "value");
            if (result.HasValue &&
                result.value_ != global::TorvaZa.ServiceFramework.DataTypes.AnyValue.DefaultInstance) {
              result.value_ = global::TorvaZa.ServiceFramework.DataTypes.AnyValue.CreateBuilder(result.value_).MergeFrom(value).BuildPartial();
            } else {
              result.value_ = value;
            }
            result.hasValue = true;
            return this;
          }
        }
      }
    }
  }
}
