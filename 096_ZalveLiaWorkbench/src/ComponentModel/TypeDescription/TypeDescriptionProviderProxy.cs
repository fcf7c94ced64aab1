/*
 * A type description provider that shows a component through a proxy type T. For a non-null
 * instance it returns a descriptor whose properties are T's reflected properties plus any extra
 * properties the proxy reports, and every value is read or written through a T initialised with
 * the component. For a null instance the default descriptor is returned unchanged. The base
 * provider is T's own default provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZalveLia.Workbench.ComponentModel.TypeDescription
{
    public class TypeDescriptionProviderProxy<T>
        : TypeDescriptionProvider where T : ITypeProxy, new()
    {
        /// <summary>
        /// The static field is set once for each closed type T, when the generic class is first
        /// used.
        /// </summary>
        static TypeDescriptionProvider defaultTypeProvider = TypeDescriptor.GetProvider(typeof(T));

        public TypeDescriptionProviderProxy()
            : base(defaultTypeProvider)
        { }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            var Descriptor = base.GetTypeDescriptor(objectType, instance);
            if (instance != null)
                return new CustomTypeDescriptorProxy<T>(Descriptor, instance);

            return Descriptor;
        }

        public class CustomTypeDescriptorProxy<TItem>
            : CustomTypeDescriptor where TItem : ITypeProxy, new()
        {
            private object _instance;

            public CustomTypeDescriptorProxy(ICustomTypeDescriptor parent, object instance)
                : base(parent)
            {
                _instance = instance;
            }

            /// <summary>
            /// The list is rebuilt on every call. T's reflected properties are wrapped first. Then
            /// a new TItem, initialised with the instance, adds its dynamic properties if it
            /// implements ITypeProxyProperties; a null list adds none.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties()
            {
                var Descriptor = TypeDescriptor.GetProperties(typeof(TItem));
                var Collections = new List<PropertyDescriptor>();

                foreach (PropertyDescriptor p in Descriptor)
                {
                    Collections.Add(
                        new PropertyDescriptorProxy<TItem>(p)
                    );
                }

                var Item = new TItem();
                Item.Init(_instance);

                var properties = Item as ITypeProxyProperties;
                if (properties != null)
                {
                    var list = properties.GetProperties();
                    if (list != null)
                    {
                        foreach (var item in list)
                        {
                            Collections.Add(
                                new TypeProxyPropertyDescriptor<TItem>(item)
                                );
                        }
                    }
                }

                return new PropertyDescriptorCollection(Collections.ToArray());
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                // The attribute filter is ignored, so callers get the same full list as the call
                // without arguments.
                return this.GetProperties();
            }

            public override string GetClassName()
            {
                // The class name comes from a fresh proxy initialised with this instance, not from
                // the wrapped type.
                TItem item = new TItem();
                item.Init(_instance);

                return item.GetClassName();
            }
        }

        /// <summary>
        /// Each call re-initialises one wrapper with the component before using the inner
        /// descriptor, so the reflected property is read or written on the proxy rather than on the
        /// component itself.
        /// </summary>
        public class PropertyDescriptorProxy<TItem> : PropertyDescriptor
            where TItem : ITypeProxy, new()
        {
            /// <summary>
            /// The wrapper is created once for each descriptor and reused, so its state is whatever
            /// the last Init call set.
            /// </summary>
            TItem wrapper = new TItem();
            private PropertyDescriptor _inner;

            /// <summary>
            /// Shows the wrapper type's property under its own name and attributes.
            /// </summary>
            public PropertyDescriptorProxy(PropertyDescriptor inner)
                : base(inner)
            {
                _inner = inner;
            }

            public override bool CanResetValue(object component)
            {
                wrapper.Init(component);
                return _inner.CanResetValue(wrapper);
            }

            /// <summary>
            /// ComponentType reports the proxy type from the inner descriptor, not the type of the
            /// component passed in.
            /// </summary>
            public override Type ComponentType { get { return _inner.ComponentType; } }

            public override object GetValue(object component)
            {
                // A null component returns null before the wrapper is touched.
                if (component == null)
                    return null;

                wrapper.Init(component);
                return _inner.GetValue(wrapper);
            }

            public override bool IsReadOnly { get { return _inner.IsReadOnly; } }

            public override Type PropertyType { get { return _inner.PropertyType; } }

            public override void ResetValue(object component)
            {
                wrapper.Init(component);
                _inner.ResetValue(wrapper);
            }

            public override void SetValue(object component, object value)
            {
                wrapper.Init(component);
                _inner.SetValue(wrapper, value);
            }

            public override bool ShouldSerializeValue(object component)
            {
                wrapper.Init(component);
                return _inner.ShouldSerializeValue(wrapper);
            }

            public override AttributeCollection Attributes 
            { 
                get 
                {
                    return _inner.Attributes; 
                } 
            }
        }
    }
}
