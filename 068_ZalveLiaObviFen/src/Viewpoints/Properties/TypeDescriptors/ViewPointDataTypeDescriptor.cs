/*
 * Lists the properties a data type viewpoint shows in the property grid, using the same seven
 * entries as the array descriptor. The difference is that Dimension is wrapped in
 * NonBrowsablePropertyDescriptor. The grid therefore offers Name, ElementType, StringSize and
 * Comment, and hides Dimension, StandardDataType and Items.
 */
using System.ComponentModel;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Viewpoints.Properties.TypeDescriptors
{
    public class ViewPointDataTypeDescriptor : DynamicCustomTypeDescriptor
    {
        public ViewPointDataTypeDescriptor(ICustomTypeDescriptor parent)
            : base(parent)
        {
        }

        protected override ActivatorInfo[] GetPropertyDescriptorActivatorInfos()
        {
            // The order of entries here matches the array and structure lists, and only the
            // descriptor class per entry changes. Keep all three lists aligned when adding a
            // property.
            return new[]
            {
                new ActivatorInfo(typeof(BasePropertyDescriptor), "Name", Viewpoints_Dictionary.Name),
                new ActivatorInfo(typeof(BasePropertyDescriptor), "ElementType", Viewpoints_Dictionary.DataType),
                new ActivatorInfo(typeof(NonBrowsablePropertyDescriptor), "Dimension", Viewpoints_Dictionary.Dimension),
                new ActivatorInfo(typeof(BasePropertyDescriptor), "StringSize", Viewpoints_Dictionary.StringSize),
                new ActivatorInfo(typeof(NonBrowsablePropertyDescriptor), "StandardDataType", Viewpoints_Dictionary.StandardDataType),
                new ActivatorInfo(typeof(BasePropertyDescriptor), "Comment", Viewpoints_Dictionary.Comment),
                new ActivatorInfo(typeof(NonBrowsablePropertyDescriptor), "Items", Viewpoints_Dictionary.Fields)
            };
        }
    }
}
