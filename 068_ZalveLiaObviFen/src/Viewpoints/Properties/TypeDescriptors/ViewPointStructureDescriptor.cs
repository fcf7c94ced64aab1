/*
 * Lists the properties a structure viewpoint shows in the property grid, using the same seven
 * entries as the array and data type descriptors. Only Name and Comment keep
 * BasePropertyDescriptor. ElementType, Dimension, StringSize, StandardDataType and Items are all
 * hidden.
 */
using System.ComponentModel;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Viewpoints.Properties.TypeDescriptors
{
    public class ViewPointStructureDescriptor : DynamicCustomTypeDescriptor
    {
        public ViewPointStructureDescriptor(ICustomTypeDescriptor parent)
            : base(parent)
        {
        }

        protected override ActivatorInfo[] GetPropertyDescriptorActivatorInfos()
        {
            // A structure shows no element type, dimension or string size, so those scalar and
            // array entries are switched to NonBrowsablePropertyDescriptor rather than removed.
            // This keeps the list in step with the other two descriptors.
            return new[]
            {
                new ActivatorInfo(typeof(BasePropertyDescriptor), "Name", Viewpoints_Dictionary.Name),
                new ActivatorInfo(typeof(NonBrowsablePropertyDescriptor), "ElementType", Viewpoints_Dictionary.DataType),
                new ActivatorInfo(typeof(NonBrowsablePropertyDescriptor), "Dimension", Viewpoints_Dictionary.Dimension),
                new ActivatorInfo(typeof(NonBrowsablePropertyDescriptor), "StringSize", Viewpoints_Dictionary.StringSize),
                new ActivatorInfo(typeof(NonBrowsablePropertyDescriptor), "StandardDataType", Viewpoints_Dictionary.StandardDataType),
                new ActivatorInfo(typeof(BasePropertyDescriptor), "Comment", Viewpoints_Dictionary.Comment),
                new ActivatorInfo(typeof(NonBrowsablePropertyDescriptor), "Items", Viewpoints_Dictionary.Fields)
            };
        }
    }
}
