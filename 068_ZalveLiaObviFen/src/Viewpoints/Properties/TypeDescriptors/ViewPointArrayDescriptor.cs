/*
 * Lists the properties an array viewpoint shows in the property grid. Each entry sets the
 * descriptor class, the property name and a Viewpoints_Dictionary caption. Name, ElementType,
 * Dimension, StringSize and Comment stay browsable. StandardDataType and Items use
 * NonBrowsablePropertyDescriptor, so they are hidden.
 */
using System.ComponentModel;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Viewpoints.Properties.TypeDescriptors
{
    public class ViewPointArrayDescriptor : DynamicCustomTypeDescriptor
    {
        public ViewPointArrayDescriptor(ICustomTypeDescriptor parent)
            : base(parent)
        {
        }

        protected override ActivatorInfo[] GetPropertyDescriptorActivatorInfos()
        {
            // Compared with the data type and structure descriptors, this list differs only in
            // which entries are browsable. Here Dimension stays visible because it is what makes
            // the element an array.
            return new[]
            {
                new ActivatorInfo(typeof(BasePropertyDescriptor), "Name", Viewpoints_Dictionary.Name),
                new ActivatorInfo(typeof(BasePropertyDescriptor), "ElementType", Viewpoints_Dictionary.DataType),
                new ActivatorInfo(typeof(BasePropertyDescriptor), "Dimension", Viewpoints_Dictionary.Dimension),
                new ActivatorInfo(typeof(BasePropertyDescriptor), "StringSize", Viewpoints_Dictionary.StringSize),
                new ActivatorInfo(typeof(NonBrowsablePropertyDescriptor), "StandardDataType", Viewpoints_Dictionary.StandardDataType),
                new ActivatorInfo(typeof(BasePropertyDescriptor), "Comment", Viewpoints_Dictionary.Comment),
                new ActivatorInfo(typeof(NonBrowsablePropertyDescriptor), "Items", Viewpoints_Dictionary.Fields)
            };
        }
    }
}
