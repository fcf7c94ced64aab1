/*
 * Wraps an existing property descriptor and reports it as read-only, keeping the wrapped
 * descriptor's name and attributes through the base constructor. The component and property types,
 * reads, resets and serialization checks are forwarded to the stored descriptor in m_PD.
 */
using System;
using System.ComponentModel;

namespace JALROTIX.CommonLibrary.Designtime.ComponentModel
{
    public class ReadOnlyPropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor m_PD;

        public ReadOnlyPropertyDescriptor(PropertyDescriptor pd) : base(pd)
        {
            m_PD = pd;
        }

        public override bool CanResetValue(object component)
        {
            return m_PD.CanResetValue(component);
        }

        public override Type ComponentType
        {
            get { return m_PD.ComponentType; }
        }

        public override object GetValue(object component)
        {
            return m_PD.GetValue(component);
        }

        /// <summary>
        /// Always true, so a property grid treats the property as non-editable.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return true; }
        }

        public override Type PropertyType
        {
            get { return m_PD.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            m_PD.ResetValue(component);
        }

        public override void SetValue(object component, object value)
        {
            m_PD.SetValue(component, value);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return m_PD.ShouldSerializeValue(component);
        }
    }
}
