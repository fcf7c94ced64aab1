/*
 * Provides type descriptions that, for a non-null instance, replace the instance's property list
 * with one built from a viewpoint object that the instance's IIsa5ViewpointFactory creates.
 * GetTypeDescriptor wraps the default descriptor in CustomTypeDescriptorProxy. That descriptor
 * asks the factory for an ITypeProxy bound to the instance and wraps each of the proxy's reflected
 * properties in PropertyDescriptorProxy. When the proxy implements ITypeProxyProperties, it also
 * adds a TypeProxyPropertyDescriptor for each extra property. Both descriptor kinds receive the
 * original component and redirect value calls to a viewpoint they cache and re-Init with that
 * component. When the instance offers no factory, the default properties and class name are used
 * unchanged.
 */
namespace ZalveLia.ObviFen.ComponentModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Acf;
    using Viewpoints;

    public class TypeDescriptionProviderProxy : TypeDescriptionProvider
    {
        /// <summary>
        /// Wraps a descriptor reflected from the viewpoint type so callers can pass the original
        /// component; each call substitutes the viewpoint as the target before delegating.
        /// </summary>
        private class PropertyDescriptorProxy : PropertyDescriptorProxyBase
        {
            /// <summary>
            /// Descriptor on the viewpoint's type; its name and attributes are exposed as they are.
            /// </summary>
            private PropertyDescriptor _inner;
            /// <summary>
            /// Created on the first GetProxy call and reused afterwards.
            /// </summary>
            private ITypeProxy _wrapper;

            public PropertyDescriptorProxy(PropertyDescriptor property)
                : base(property.Name, null)
            {
                this._inner = property;
            }

            public override System.ComponentModel.AttributeCollection Attributes
            {
                get
                {
                    return this._inner.Attributes;
                }
            }

            public override bool CanResetValue(object component)
            {
                ITypeProxy inner = this.GetProxy(component);
                return this._inner.CanResetValue(inner);
            }

            public override Type ComponentType
            {
                get
                {
                    return this._inner.ComponentType;
                }
            }

            public override object GetValue(object component)
            {
                // A null component reads as null instead of reaching GetProxy, which would throw
                // for it.
                if (component == null)
                    return null;

                ITypeProxy inner = this.GetProxy(component);
                return this._inner.GetValue(inner);
            }

            public override bool IsReadOnly
            {
                get
                {
                    // Only the first OnlineEditableAttribute on the inner property counts.
                    var onlineAttributes = this._inner.Attributes.OfType<OnlineEditableAttribute>();
                    var onlineAttribute = onlineAttributes.FirstOrDefault();
                    // With an editable selection the inner descriptor decides; otherwise only a
                    // property whose attribute has IsEditable true stays writable, so a
                    // non-editable selection and no attribute give read-only.
                    if (Acf.VsxBase.Utility.OnlineBehavior.IsSelectionEditable())
                    {
                        return this._inner.IsReadOnly;
                    }
                    else
                    {
                        if (onlineAttribute != null && onlineAttribute.IsEditable)
                        {
                            return false;
                        }

                        return true;
                    }
                }
            }

            public override Type PropertyType
            {
                get
                {
                    return this._inner.PropertyType;
                }
            }

            public override void ResetValue(object component)
            {
                ITypeProxy inner = this.GetProxy(component);
                this._inner.ResetValue(inner);
            }

            public override void SetValue(object component, object value)
            {
                ITypeProxy inner = this.GetProxy(component);
                // When the current value is a CustomEnum and the incoming one is not, for example
                // a string, the existing CustomEnum gets SelectedText from value.ToString() and is
                // written back as the same object.
                if (this._inner.GetValue(inner) is TypeConverters.CustomEnum && !(value is TypeConverters.CustomEnum))
                {
                    var valueToSet = this._inner.GetValue(inner) as TypeConverters.CustomEnum;
                    valueToSet.SelectedText = value.ToString();
                    this._inner.SetValue(inner, valueToSet);
                }
                else
                {
                    this._inner.SetValue(inner, value);
                }
            }

            public override bool ShouldSerializeValue(object component)
            {
                ITypeProxy inner = this.GetProxy(component);
                // A null proxy, which GetProxy returns for a disposed element, reports nothing to
                // serialize.
                return inner != null && this._inner.ShouldSerializeValue(inner);
            }
            
            private ITypeProxy GetProxy(object component)
            {
                var element = component as IAcfElement;
                // Elements whose Status has the IsDispose bit set get null instead of a viewpoint.
                if (element != null
                    && (element.Status & AcfElementStatus.IsDispose) == AcfElementStatus.IsDispose)
                {
                    return null;
                }

                if (this._wrapper == null)
                {
                    // A component that is not a service provider, or a factory result that is not
                    // an ITypeProxy, raises ArgumentNullException.
                    var sp = component as IServiceProvider;
                    if (sp == null)
                    {
                        throw new ArgumentNullException();
                    }

                    var factory = (IIsa5ViewpointFactory)sp.GetService(typeof(IIsa5ViewpointFactory));
                    var wrapper = factory.CreateViewpoint(AcfViewpoint.PropertyEditor, (IAcfElement)component) as ITypeProxy;
                    if (wrapper == null)
                    {
                        throw new ArgumentNullException();
                    }
                    this._wrapper = wrapper;
                }

                // Re-bound on every call so the cached viewpoint follows the component passed now.
                this._wrapper.Init(component);

                return this._wrapper;
            }
        }

        /// <summary>
        /// The provider registered for object, read once at type initialization; as the parent, it
        /// answers base calls with the standard descriptions.
        /// </summary>
        private static TypeDescriptionProvider defaultTypeProvider = System.ComponentModel.TypeDescriptor.GetProvider(typeof(object));

        public TypeDescriptionProviderProxy() : base(defaultTypeProvider)
        {
            
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // A null instance means a type-level query; any non-null instance must be an
            // IAcfServiceProviderElement, or the cast below throws InvalidCastException.
            ICustomTypeDescriptor defaultDescriptor = base.GetTypeDescriptor(objectType, instance);
            if (instance == null)
                return defaultDescriptor; // use default provider
            else
                return new CustomTypeDescriptorProxy(defaultDescriptor, (IAcfServiceProviderElement)instance);
        }

        /// <summary>
        /// Per-instance descriptor; members not overridden here come from the default parent
        /// descriptor.
        /// </summary>
        private class CustomTypeDescriptorProxy : CustomTypeDescriptor
        {
            private readonly IAcfServiceProviderElement _instance;

            public CustomTypeDescriptorProxy(ICustomTypeDescriptor parent, IAcfServiceProviderElement instance)
                : base(parent)
            {
                _instance = instance;
            }

            /// <summary>
            /// Builds a fresh viewpoint on every call, unlike the property descriptors, which cache
            /// theirs. A missing factory yields null, which callers take as a reason to use the
            /// defaults; a factory whose result is not an ITypeProxy throws NullReferenceException.
            /// </summary>
            private ITypeProxy GetInstance()
            {
                ITypeProxy wrapper = null;
                var factory = (IIsa5ViewpointFactory)((IServiceProvider)_instance).GetService(typeof(IIsa5ViewpointFactory));
                if (factory != null)
                {
                    wrapper = factory.CreateViewpoint(AcfViewpoint.PropertyEditor, (IAcfElement)_instance) as ITypeProxy;
                    if (wrapper == null)
                    {
                        throw new NullReferenceException();
                    }

                    wrapper.Init(_instance);
                }

                return wrapper;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                ITypeProxy instance = this.GetInstance();
                if (instance == null)
                {
                    return base.GetProperties();
                }

                // Reflects over the viewpoint rather than the component, so the listed properties
                // are the viewpoint's.
                PropertyDescriptorCollection properties = System.ComponentModel.TypeDescriptor.GetProperties(instance);
                var propertyDescriptors = new List<PropertyDescriptor>();
                foreach (PropertyDescriptor property in properties)
                {
                    propertyDescriptors.Add(new PropertyDescriptorProxy(property));
                }

                // Extra properties from ITypeProxyProperties come after the reflected ones.
                var proxiedProperties = instance as ITypeProxyProperties;
                if (proxiedProperties != null)
                {
                    var getProperties = proxiedProperties.GetProperties();
                    foreach (var property in getProperties)
                    {
                        propertyDescriptors.Add(new PropertyDescriptors.TypeProxyPropertyDescriptor(property));
                    }
                }

                // Filtering after the merge drops non-browsable entries from both sources.
                var displayedProperties = propertyDescriptors.Where(pd => pd.IsBrowsable).ToArray();
                return new PropertyDescriptorCollection(displayedProperties);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                // The attribute filter is ignored, and the same browsable list as the
                // parameterless overload is returned.
                return GetProperties();
            }

            public override string GetClassName()
            {
                // The class name comes from a newly created viewpoint whenever the factory exists.
                ITypeProxy proxy = GetInstance();
                if (proxy != null)
                {
                    return proxy.GetClassName();
                }

                return base.GetClassName();
            }
        }
    }
}
