/*
 * Declares a callback type that receives a DesigntimeSettings instance and returns nothing.
 */
using JALROTIX.CommonLibrary;

namespace JALROTIX.CommonLibrary.Runtime.SettingsManager
{
	public delegate void PropertyEventHandler( DesigntimeSettings designtimeSettings); 

}
