namespace LORLEVEX.Model.DPI.Password
{
	using System;

	/// <summary>
	/// Flags defining the particular, password's access level privileges.
	/// </summary>
	[Flags]
	public enum DpiPasswordPrivileges : ushort
	{
		/// <summary>
		/// Allows to write parameters.
		/// </summary>
		CanWrite = 0x01,

		/// <summary>
		/// Allows to execute startup.
		/// </summary>
		CanExecuteStartup = 0x02
	}
}
