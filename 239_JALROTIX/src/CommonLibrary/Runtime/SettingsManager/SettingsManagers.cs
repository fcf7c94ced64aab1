using JALROTIX.CommonLibrary;
using JALROTIX.CommonLibrary.Runtime.PropertyGridUtility;

namespace JALROTIX.CommonLibrary.Runtime.SettingsManager
{
	/// <summary>
	/// Handlers receive the DesigntimeSettings instance that the event concerns.
	/// </summary>
	public delegate void PropertyEventHandler( DesigntimeSettings designtimeSettings); 

}
