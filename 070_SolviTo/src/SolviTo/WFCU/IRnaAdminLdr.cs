/*
 * Declares the dual COM interface, fixed by its GUID, through which the utility requests an admin
 * check.
 */
using System.Runtime.InteropServices;

namespace SolviTo.WFCU
{
	#region COM Interface to the admin loader
	[Guid("88141144-3BAF-4B0E-8F84-6A743E68E25F")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	interface IRnaAdminLdr
	{
		bool CheckIfAdmin(string ExeName, string ProductName, 
			string CmdLine, bool WaitForIt);
	}
	#endregion
}
