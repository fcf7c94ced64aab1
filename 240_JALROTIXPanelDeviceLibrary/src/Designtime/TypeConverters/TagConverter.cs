using System.Collections.Generic;
using System.ComponentModel;
using JALROTIX.PVcGlobalDataService.Interfaces;

namespace JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters
{
	/// <summary>
	/// Lists project tags after a blank entry and a new-tag entry.
	/// </summary>
	public class TagConverter : StringConverter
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
            
            IPVcGlobalDataService gds = context.GetService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            if (gds != null)
            {
                gds.GetTagList(out arrayList);
            }
            else
            {
                arrayList = new List<string>();
            }

			// Inserting at index 0 twice leaves the blank first and the new-tag entry second, both
			// ahead of the tags.
			arrayList.Insert(0, PVcPanelDeviceLibStrRes.NewTag);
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
			return true;
		}
		#endregion
	}
}
