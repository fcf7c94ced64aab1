using System.Runtime.InteropServices;
namespace WindowsInstaller
{
	/// <summary>
	/// The valid states of installation of a product or component.
	/// </summary>
	[TypeIdentifier("000c1092-0000-0000-c000-000000000046", "WindowsInstaller.MsiInstallState")]
	public enum MsiInstallState
	{
		/// <summary>
		/// component disabled
		/// </summary>
		msiInstallStateNotUsed = -7, 
		/// <summary>
		/// configuration data corrupt
		/// </summary>
		msiInstallStateBadConfig = -6, 
		/// <summary>
		/// installation suspended or in progress
		/// </summary>
		msiInstallStateIncomplete = -5, 
		/// <summary>
		/// run from source, source is unavailable.
		/// </summary>
		msiInstallStateSourceAbsent = -4, 
		/// <summary>
		/// invalid function argument
		/// </summary>
		msiInstallStateInvalidArg = -2, 
		/// <summary>
		/// unrecognized product or feature
		/// </summary>
		msiInstallStateUnknown = -1, 
		/// <summary>
		/// broken
		/// </summary>
		msiInstallStateBroken = 0, 
		/// <summary>
		/// advertised feature
		/// </summary>
		msiInstallStateAdvertised = 1, 
		/// <summary>
		/// component being removed (action state, not settable)
		/// </summary>
		msiInstallStateRemoved = 1, 
		/// <summary>
		/// uninstalled or action state absent
		/// </summary>
		msiInstallStateAbsent = 2, 
		/// <summary>
		/// installed on local drive
		/// </summary>
		msiInstallStateLocal = 3, 
		/// <summary>
		/// run from source, CD or net
		/// </summary>
		msiInstallStateSource = 4, 
		/// <summary>
		/// use default, local or source
		/// </summary>
		msiInstallStateDefault = 5, 
	}
}
