/*
 * Describes a property that exists only by name on a proxy and exposes it to the component model.
 * TypeProxyProperty holds the metadata, plus an optional fallback made of a descriptor and the
 * object it applies to. TypeProxyPropertyDescriptor reads and writes the value by name through the
 * proxy's ITypeProxyProperties. It turns to the fallback when the proxy returns null for a get or
 * reports a set as unhandled.
 */
using System;
using System.ComponentModel;

namespace ZalveLia.Workbench.ComponentModel.TypeDescription
{
    public class TypeProxyProperty
    {
        private string _name;
        private string _description;
        private string _category;
        private Type _propertyType;
        private string _displayName;
        private bool _readOnly;
        private Type _typeConverter;

        /// <summary>
        /// DisplayName starts out equal to name, and the property is writable. Description,
        /// Category, TypeConverter and DefaultValue stay null until they are set.
        /// </summary>
        public TypeProxyProperty(string name, Type propertyType)
        {
            _name = name;
            _displayName = name;
            _propertyType = propertyType;
            _readOnly = false;
        }

        /// <summary>
        /// The fallback is used only when both Descriptor and InnerProxy are non-null.
        /// </summary>
        public PropertyDescriptor Descriptor { get; set; }
        public object InnerProxy { get; set; }

        public virtual string Name 
        {
            get { return _name; }
            set { _name = value; }
        }

        public virtual string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public virtual string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public virtual string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public virtual Type PropertyType
        {
            get { return _propertyType; }
            set { _propertyType = value; }
        }

        public virtual Type TypeConverter
        {
            get { return _typeConverter; }
            set { _typeConverter = value; }
        }

        public virtual bool IsReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }

        /// <summary>
        /// When this is null, CanResetValue is always false, and ResetValue writes null.
        /// </summary>
        public virtual object DefaultValue { get; set; }
    }

    public class TypeProxyPropertyDescriptor<T> 
        : PropertyDescriptor where T : ITypeProxy, new()
    {
        private TypeProxyProperty _property;
        /// <summary>
        /// One wrapper is created for each descriptor and re-initialised with the component on
        /// every get and set.
        /// </summary>
        T wrapper = new T();
        private TypeConverter _converter;

        /// <summary>
        /// The descriptor is named after the proxy property.
        /// </summary>
        public TypeProxyPropertyDescriptor(TypeProxyProperty property)
            : base(property.Name, null)
        {
            _property = property;
        }

        public override string DisplayName
        {
            get { return _property.DisplayName; }
        }

        public override string Description
        {
            get { return _property.Description; }
        }

        public override string Category
        {
            get
            {
                return _property.Category;
            }
        }

        /// <summary>
        /// ComponentType reports the property's own value type, the same as PropertyType.
        /// </summary>
        public override Type ComponentType
        {
            get { return _property.PropertyType; }
        }

        public override bool IsReadOnly
        {
            get { return _property.IsReadOnly;}
        }

        public override Type PropertyType
        {
            get { return _property.PropertyType; }
        }

        public override TypeConverter Converter
        {
            get
            {
                // A converter type set on the property is created once and cached; when none is
                // set, the base converter is used.
                if (_property.TypeConverter != null)
                {
                    if (_converter == null)
                    {
                        _converter = (TypeConverter)CreateInstance(_property.TypeConverter);
                    }
                    return _converter;
                }

                return base.Converter;
            }
        }

        public override bool CanResetValue(object component)
        {
            // For example, with DefaultValue 0 a current value of 5 gives true, and a current
            // value of 0 gives false.
            if (_property.DefaultValue == null)
                return false;

            return !object.Equals(this.GetValue(component), _property.DefaultValue);
        }

        public override object GetValue(object component)
        {
            wrapper.Init(component);

            object value = (wrapper as ITypeProxyProperties).GetValue(_property.Name);
            // A null from the proxy is treated as "not provided", so a property whose real value
            // is null is also read from the fallback when one exists.
            if (value == null && _property.Descriptor != null && _property.InnerProxy != null)
                value = _property.Descriptor.GetValue(_property.InnerProxy);

            return value;
        }

        public override void ResetValue(object component)
        {
            // The reset goes through SetValue, so the default reaches the fallback if the proxy
            // does not handle the name.
            this.SetValue(component, _property.DefaultValue);
        }

        public override void SetValue(object component, object value)
        {
            wrapper.Init(component);
            // The && short-circuits, so the fallback is written only when the proxy's SetValue
            // returns false.
            if (!(wrapper as ITypeProxyProperties).SetValue(_property.Name, value) && 
                _property.Descriptor != null && _property.InnerProxy != null)
            {
                _property.Descriptor.SetValue(_property.InnerProxy, value);
            }
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Proxy properties are never serialized, whatever their value.
            return false;
        }

        public override bool SupportsChangeEvents
        {
            get
            {
                return true;
            }
        }
    }
}
