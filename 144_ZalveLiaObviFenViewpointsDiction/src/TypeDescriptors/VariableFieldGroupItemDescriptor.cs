/*
 * Adds a Scope entry for group items to the variable field property list at index 8, between
 * IsRetained and Comment. All other entries, including the optional write-access entry at the end,
 * keep their order.
 */
using System.Collections.Generic;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.PropertyDescriptors;
using ZalveLia.ObviFen.Globalization;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.TypeDescriptors
{
  public class VariableFieldGroupItemDescriptor : VariableFieldDescriptor
  {
		public VariableFieldGroupItemDescriptor(System.ComponentModel.ICustomTypeDescriptor parent)
			: base(parent)
		{
		}

    protected override DynamicCustomTypeDescriptor.ActivatorInfo[] GetPropertyDescriptorActivatorInfos()
    {
      var activatorInfos = new List<DynamicCustomTypeDescriptor.ActivatorInfo>( base.GetPropertyDescriptorActivatorInfos() );

			activatorInfos.Insert( 8, new DynamicCustomTypeDescriptor.ActivatorInfo(
				typeof(BasePropertyDescriptor),
				new object[] {
					"Scope",
					Viewpoints_Dictionary.Scope
				}
			));

      return activatorInfos.ToArray();
    }
  }
}
