using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Linq;
using JALROTIX.PanelDeviceLibrary.MetaObjects;

namespace JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters
{
	/// <summary>
	/// Lists the function keys that can be assigned, as "F1", "F2" and so on, after a "none" entry.
	/// </summary>
	public class KeyAssignmentConverter : StringConverter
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
			List<string> fkList = new List<string>();
			fkList.Add(PVcPanelDeviceLibStrRes.None);

			MetaObject metaObj = context.Instance as MetaObject;
			string keyAssigned = string.Empty;

            System.Type type = context.Instance.GetType();
			// The current assignment is read by reflection from a property named KeyAssignment on
			// the instance.
			PropertyInfo proInfo = type.GetProperty("KeyAssignment");
			if (proInfo != null)
			{
				keyAssigned = proInfo.GetValue(metaObj, null) as string;
			}

			int keyNumAssigned = 0;
			// An assignment such as "F3" gives key number 3; a text that does not parse leaves the
			// number at 0.
			if (keyAssigned.Length > 0 && keyAssigned != PVcPanelDeviceLibStrRes.None)
			{
				int.TryParse(keyAssigned.Substring(1), out keyNumAssigned); // Get Function Key Number
			}

			if (metaObj != null)
			{
				IDeviceDataService deviceData = metaObj.GetDeviceDataService();

				if (deviceData != null)
				{
					bool[] funcKeyList;
					deviceData.GetFunctionKeyList(out funcKeyList);

					// Keep the currently assigned Func Key available in the list
					if (keyNumAssigned > 0)
					{
						// The key already held by this object is forced available, so it stays
						// selectable even though the device marks it as taken. Index is key number
						// minus one: F3 sets slot 2.
						funcKeyList[keyNumAssigned - 1] = true;
					}

					// Slot i maps to key "F" plus i+1, so slot 0 shows as F1.
					for (int index = 0; index < funcKeyList.Count(); index++)
					{
						if (funcKeyList[index])
						{
							string fKey = "F" + (index + 1);
							fkList.Add(fKey);
						}
					}
				}
			}

			StandardValuesCollection values = new StandardValuesCollection(fkList);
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
