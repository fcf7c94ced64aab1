using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using JALROTIX.PVcGlobalDataService.Interfaces;

namespace JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters
{
	/// <summary>
	/// Converts a value to another type. The built-in type converter for type UInt32 only supports properties of type UInt32.
	/// </summary>
	public class ScreenNumberConverter : UInt32Converter
	{
		// necessary context for us to get the screen display names
		ITypeDescriptorContext m_Context;

		#region System.ComponentModel.UInt32Converter Implemented

		/// <summary>
		/// The text before the first dash is the screen number: "45-Screen 45" gives 45.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
		{
			if (value is string)
			{
				// we will only be passed a string type..

				// we also expect to find a string that looks like "45-Screen 45"
				// we will return the uint version of the string that appears before the dash
				string s = (string)value;
				UInt32 intVal = 0;

                int findDash = s.IndexOf("-");
                // Text with no dash, a leading dash, or a number that does not parse becomes 0,
                // which is the blank screen.
                if (findDash > 0)
                {
                    UInt32.TryParse(s.Substring(0, s.IndexOf("-")), out intVal);
                }
                return intVal;
			}
			else
				return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
		{
			if (destinationType == typeof(string) && value != null)
			{
				// we will only be passed string destination types here..

				// we will be passed the UInt32 value
				// we need to construct the full name including display name
                IPVcGlobalDataService gds = null;
			    // The stored context from GetStandardValues is used only when no context is
			    // passed.
			    if (context != null)
			    {
                    gds = context.GetService(typeof (SPVcGlobalDataService)) as IPVcGlobalDataService;
			    }
                else if (m_Context != null)
			    {
                    // context is not always set by the PropertyGrid control, fall back to the stored one
                    gds = m_Context.GetService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
			    }

                string s = string.Empty;
			    // Zero means no screen and shows as an empty string; a nonzero value shows as
			    // empty when the service is unavailable.
			    UInt32 val = Convert.ToUInt32(value);
				if (gds != null && val > 0)
				{
					s = gds.GetScreenDisplayName(val);
				}
				return s;
			}
			else
				return base.ConvertTo(context, culture, value, destinationType);
		}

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

		///<summary>
		///Returns a collection of standard values for the data type this type converter is designed for when provided with a format context.
		///</summary>
		///
		///<returns>
		///A <see cref="T:System.ComponentModel.TypeConverter.StandardValuesCollection" /> that holds a standard set of valid values, or null if the data type does not support a standard set of values.
		///</returns>
		///<remarks>
		/// The ITypeDescriptorContext passed in here is stored and used later
		/// to get the display names of the screen numbers.
		///</remarks>
		///<param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context that can be used to extract additional information about the environment from which this converter is invoked. This parameter or properties of this parameter can be null.
		///</param>
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// The context is kept so that ConvertTo can still find the data service when the grid
			// passes none.
			m_Context = context;

			List<uint> arrayList;
            
            IPVcGlobalDataService gds = context.GetService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            if (gds != null)
            {
                gds.GetScreenNumberList(out arrayList);
            }
            else
            {
                arrayList = new List<UInt32>();
            }

			// 0 is added before sorting; as the smallest unsigned value it still ends up first.
			arrayList.Insert(0, 0);	// we need to allow blank.
			arrayList.Sort();

			StandardValuesCollection values = new StandardValuesCollection(arrayList);
			return values;
		}
		#endregion
	}
}
