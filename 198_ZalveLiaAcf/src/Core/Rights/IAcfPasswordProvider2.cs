using System;

namespace ZalveLia.Acf.Core.Rights
{
	/// <summary>
	/// This interface inherits from the password provider interface. Furthermore it adds
	/// some events that indicate the use of a password. This can be used for logging.
	/// </summary>
	/// <since>4.0</since>
	[System.Obsolete("Not implemented anymore. Please remove all usage of this interface.", false)]
	public interface IAcfPasswordProvider2 : IAcfPasswordProvider
	{
		/// <summary>
		/// This event is raised when a password is being modified.
		/// </summary>
		event EventHandler PasswordChanging;
		
		/// <summary>
		/// This event is raised when a password has been modified.
		/// </summary>
		event EventHandler PasswordChanged;		
	}
}
