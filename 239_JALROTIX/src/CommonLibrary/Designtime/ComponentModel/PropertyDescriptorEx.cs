/*
 * Wraps an existing property descriptor so that it can carry a replaced attribute set while always
 * reporting itself as writable. The base constructor takes the name and the supplied attributes.
 * The component and property types and every value operation are forwarded to the wrapped
 * descriptor held in m_pd.
 */
using System;
using System.ComponentModel;

namespace JALROTIX.CommonLibrary.Designtime.ComponentModel
{
    public class PropertyDescriptorEx : PropertyDescriptor
    {
        private readonly PropertyDescriptor m_pd;

        public PropertyDescriptorEx(PropertyDescriptor pd, Attribute[] attrs) : base(pd, attrs)
        {
            m_pd = pd;
        }

        public override bool CanResetValue(object component)
        {
            return m_pd.CanResetValue(component);
        }

        public override Type ComponentType
        {
            get { return m_pd.ComponentType; }
        }

        public override object GetValue(object component)
        {
            return m_pd.GetValue(component);
        }

        /// <summary>
        /// Reports writable whatever the wrapped descriptor says, so a property grid allows
        /// editing.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type PropertyType
        {
            get { return m_pd.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            m_pd.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            m_pd.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return m_pd.ShouldSerializeValue(component);
        }
    }
}
