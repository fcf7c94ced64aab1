/*
 * Presents one TypeProxyProperty as a PropertyDescriptor, so consumers of the component model see
 * a property whose value lives behind a viewpoint object rather than on the component. Name,
 * description, category, type, read-only flag and extra attributes come from the
 * TypeProxyProperty. Values are read and written by Name through the ITypeProxyProperties that
 * GetProxy obtains from the component's IIsa5ViewpointFactory. The viewpoint is created once per
 * descriptor and reused, but Init binds it to the current component before each use.
 */
namespace ZalveLia.ObviFen.ComponentModel.PropertyDescriptors
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using Acf.Aam.Util;
    using Acf.VsxBase.Utility;
    using Viewpoints;

    internal class TypeProxyPropertyDescriptor : PropertyDescriptorProxyBase
    {
        private readonly TypeProxyProperty _property;
        /// <summary>
        /// Created on the first GetProxy call and reused for every later component.
        /// </summary>
        private ITypeProxy _wrapper;
        /// <summary>
        /// Merged attribute set, built once on first access, so attributes added to the property
        /// afterwards are not reflected.
        /// </summary>
        private AttributeCollection _attributes;

        public TypeProxyPropertyDescriptor(TypeProxyProperty property)
            : base(property.DisplayName, null)
        {
            this._property = property;
        }

        public override AttributeCollection Attributes
        {
            get
            {
                if (this._attributes == null)
                {
                    // Combines the base attributes with the property's custom ones;
                    // ToArray(typeof(Attribute)) gives the typed array the collection constructor
                    // takes.
                    var attributes = new ArrayList();
                    attributes.AddRange(base.Attributes);
                    attributes.AddRange(this._property.CustomAttributes);

                    Attribute[] attributeArray = (Attribute[])attributes.ToArray(typeof(Attribute));
                    this._attributes = new AttributeCollection(attributeArray);
                }

                return this._attributes;
            }
        }

        public override string DisplayName
        {
            get
            {
                return this._property.DisplayName;
            }
        }

        public override string Description
        {
            get
            {
                return this._property.Description;
            }
        }

        public override string Category
        {
            get
            {
                return this._property.Category;
            }
        }

        /// <summary>
        /// Reset is never offered for these properties.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get
            {
                return this._property.PropertyType;
            }
        }

        public override object GetValue(object component)
        {
            ITypeProxy instance = this.GetProxy(component);
            // The viewpoint must also implement ITypeProxyProperties, otherwise this cast throws
            // InvalidCastException.
            return ((ITypeProxyProperties)instance).GetValue(this._property.Name);
        }

        public override bool IsReadOnly
        {
            get
            {
                // A selection that is not editable online forces read-only whatever the property
                // says; an editable selection with IsReadOnly false gives false.
                return !OnlineBehavior.IsSelectionEditable() || this._property.IsReadOnly;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return this._property.PropertyType;
            }
        }

        public override void ResetValue(object component)
        {
            this.GetProxy(component);
        }

        public override void SetValue(object component, object value)
        {
            ITypeProxy instance = this.GetProxy(component);
            ((ITypeProxyProperties)instance).SetValue(this._property.Name, value);
        }

        /// <summary>
        /// Reports every value as not differing from its default.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        /// <summary>
        /// The component must be an IServiceProvider offering IIsa5ViewpointFactory; a component
        /// that is not a provider, or a viewpoint that is not an ITypeProxy, raises
        /// ArgumentNullException.
        /// </summary>
        private ITypeProxy GetProxy(object component)
        {
            if (this._wrapper == null)
            {
                var sp = component as IServiceProvider;
                if (sp == null)
                {
                    throw new ArgumentNullException();
                }

                var factory = (IIsa5ViewpointFactory)sp.GetService(typeof(IIsa5ViewpointFactory));
                var wrapper = factory.CreateViewpoint(Acf.AcfViewpoint.PropertyEditor, (Acf.IAcfElement)component) as ITypeProxy;
                if (wrapper == null)
                {
                    throw new ArgumentNullException();
                }
                this._wrapper = wrapper;
            }

            // Init runs on every call, so the cached viewpoint is re-pointed at whichever
            // component is passed now.
            this._wrapper.Init(component);

            return this._wrapper;
        }
    }
}
