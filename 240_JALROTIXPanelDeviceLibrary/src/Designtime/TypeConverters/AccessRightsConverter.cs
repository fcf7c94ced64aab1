using System.Collections.Generic;
using System.ComponentModel;
using JALROTIX.PVcGlobalDataService.Interfaces;

namespace JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters
{
	/// <summary>
	/// Offers the project's access rights as a fixed drop-down list for a string property.
	/// </summary>
	public class AccessRightsConverter : StringConverter
	{
		#region StringConverter Implemented

		///<summary>
		///Indicates whether this converter provides a list of standard values
		///that can be picked from a list using the specified context.
		///</summary>
		///
		///<returns>
		///true if this object supports a standard set of values that can be picked
		///from a list; otherwise, false.
		///</returns>
		///
		///<param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.
		///</param>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		///<summary>
		///Returns a collection of standard values for the data type this type converter is designed for when provided with a format context.
		///</summary>
		///
		///<returns>
		///A <see cref="T:System.ComponentModel.TypeConverter.StandardValuesCollection" /> that holds a standard set of valid values, or null if the data type does not support a standard set of values.
		///</returns>
		///
		///<param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked. This parameter or properties of this parameter can be null.
		///</param>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			List<string> arrayList;
			
			// With no global data service the list falls back to empty, so only the blank entry
			// remains.
			IPVcGlobalDataService gds = context.GetService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
			if (gds != null)
			{
				gds.GetAccessRightList(out arrayList);
			}
			else
			{
				arrayList = new List<string>();
			}
			
			// Sorting comes before the blank is inserted, so the blank always stays first and
			// never sorts into the middle.
			arrayList.Sort();
			// The empty string lets the user clear the access right; since the list is exclusive,
			// it is the only way to pick no value.
			arrayList.Insert(0, "");

			StandardValuesCollection values = new StandardValuesCollection(arrayList);
			return values;
		}

		///<summary>
		///Indicates whether the list of standard values returned from <see cref="M:System.ComponentModel.TypeConverter.GetStandardValues(System.ComponentModel.ITypeDescriptorContext)" /> is an exclusive list.
		///</summary>
		///
		///<returns>
		///true if the collection returned from <see cref="M:System.ComponentModel.TypeConverter.GetStandardValues(System.ComponentModel.ITypeDescriptorContext)" /> is an exhaustive list of possible values; false if other values are possible.
		///</returns>
		///
		///<param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.
		///</param>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Exclusive, so only listed rights or the blank can be chosen.
			return true;
		}
		#endregion
	}
}
