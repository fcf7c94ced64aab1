/*
 * Holds an editable value for one OEM parameter, while name, format, comment, default and access
 * mode are read live from the parameter itself. Writes to Value are refused for read-only
 * parameters and otherwise validated against the parameter before being stored. The
 * TypeDescriptionProvider attribute makes ResourceTargetParameterValueTypeDescriptor describe
 * instances, listing six properties, all in the general category.
 */
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Globalization;
using System;
using System.ComponentModel;

namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    [TypeDescriptionProvider(typeof(ComponentModel.SingleTypeDescriptionProvider<ResourceTargetParameterValueTypeDescriptor, OemParameterValue>))]
    public class OemParameterValue
    {
        public OemParameterValue(IIsa5OemParameter parameter, string initialValue)
        {
            _oemParameter = parameter;
            // The initial value is stored without the read-only check or validation that the Value
            // setter applies.
            _value = initialValue;
        }

        public string Name { get { return OemParameter.Name; } }

        public Isa5Format Format { get { return OemParameter.Format; } }

        /// <exception cref="AccessViolationException">The property is read-only: <c>IsReadOnly</c> is <c>true</c>.</exception>
        public string Value
        {
            get { return _value; }
            set
            {
                // Checked on every write because IsReadOnly is recomputed from the parameter's
                // current Access each time.
                if (IsReadOnly)
                {
                    throw new AccessViolationException(Validation.ReadOnlyOemValue);
                }
                // Validation runs before assignment, so if the validator throws, the previously
                // stored value is kept.
                Isa5OemParameterValidator.ValidateValue(value, OemParameter);
                _value = value;
            }
        }

        public string Comment { get { return OemParameter.Comment; } }

        public string Default { get { return OemParameter.Default; } }

        public bool IsReadOnly { get { return OemParameter.Access == Isa5Access.ReadOnly; } }

        public IIsa5OemParameter OemParameter { get { return _oemParameter; } }
        private string _value;
        private readonly IIsa5OemParameter _oemParameter;
    }

    internal class ResourceTargetParameterValueTypeDescriptor : ComponentModel.DynamicCustomTypeDescriptor
    {
        public ResourceTargetParameterValueTypeDescriptor(ICustomTypeDescriptor parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Each entry binds a property name of OemParameterValue to a localized display name and
        /// the general category. Only the Default entry passes a description string; the others
        /// pass null in that position.
        /// </summary>
        protected override ActivatorInfo[] GetPropertyDescriptorActivatorInfos()
        {
            return new ActivatorInfo[]
            {
                new ActivatorInfo(typeof(ComponentModel.PropertyDescriptors.BasePropertyDescriptor), "Name", Globalization.Viewpoints.Name, null, Globalization.Viewpoints.CategoryGeneral),
                new ActivatorInfo(typeof(ComponentModel.PropertyDescriptors.BasePropertyDescriptor), "Format", Globalization.Viewpoints.Format, null, Globalization.Viewpoints.CategoryGeneral),
                new ActivatorInfo(typeof(ComponentModel.PropertyDescriptors.BasePropertyDescriptor), "Value", Globalization.Viewpoints.Value, null, Globalization.Viewpoints.CategoryGeneral),
                new ActivatorInfo(typeof(ComponentModel.PropertyDescriptors.BasePropertyDescriptor), "Comment", Globalization.Viewpoints.Comment, null, Globalization.Viewpoints.CategoryGeneral),
                new ActivatorInfo(typeof(ComponentModel.PropertyDescriptors.BasePropertyDescriptor), "IsReadOnly", Globalization.Viewpoints.IsReadOnly, null, Globalization.Viewpoints.CategoryGeneral),
                new ActivatorInfo(typeof(ComponentModel.PropertyDescriptors.BasePropertyDescriptor), "Default", Globalization.Viewpoints.DefaultValue, Globalization.Viewpoints.DefaultValueDescription, Globalization.Viewpoints.CategoryGeneral)
            };
        }
    }
}
