namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Base of the browse objects of project nodes (what the Properties window shows): the
    /// properties of the derived class, under the class name that it gives.
    /// </summary>
    public abstract class ProjectPropertyObjectBase : ICustomTypeDescriptor
    {
        protected ProjectPropertyObjectBase()
        {
        }

        /// <summary>The controller project shown on the page; none by default.</summary>
        public virtual object CamProject
        {
            get { return null; }
        }

        public virtual string GetClassName()
        {
            return GetType().Name;
        }

        public virtual string GetComponentName()
        {
            return null;
        }

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public PropertyDescriptorCollection GetProperties() { return TypeDescriptor.GetProperties(this, true); }
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return TypeDescriptor.GetProperties(this, attributes, true); }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }
}
