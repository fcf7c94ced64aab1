using System;

namespace ZalveLia.Acf.Core.Rights
{
	/// <summary>
	/// This interface describes the possibilities of a password (in some way similar to
	/// the UNIX "passwd" command). Some other component might access this interface in
	/// order to work on a project with the permission of the user handling the
	/// password.<p>
	/// The Wip provides by default a user handling a unique password. The aim of the
	/// IAcfPasswordProvider is to let third party provide their own mechanism to control
	/// the access of the project. </p>
	/// </summary>
	/// <since>4.0</since>
	[System.Obsolete("Not implemented anymore. Please remove all usage of this interface.", false)]
	public interface IAcfPasswordProvider
	{
		/// <summary>
		/// Gets a boolean indicating if the password is protected.
		/// </summary>
		bool IsPasswordProtected { get; }
		
		/// <summary>
		/// Gets a boolean indicating if the project is locked.
		/// </summary>
		bool IsLocked { get; }
		
		/// <summary>
		/// This method is called when the user inputs a new password (in a user interface)
		/// or asks for a new password to the environment (as IAcfEnv provides a service for
		/// asking a password - and then pointing to a provider).
		/// </summary>
		/// <since>4.0</since>
		void ChangePassword(string oldPassword, string newPassword);
		
		
		/// <summary>
		/// This method is called when the user input a password to validate. If the password
		/// is not evaluated can raise an exception.
		/// </summary>
		/// <param name="password">Current password.</param>
		/// <exception cref="ZalveLia.Acf.Core.AcfPasswordException">If password is invalid 
		/// <see cref="ZalveLia.Acf.Core.AcfInvalidSecretException"/> or if password challenge is fail 
		/// <see cref="ZalveLia.Acf.Core.AcfRevokedSecretException"/>.</exception>
		void ValidatePassword(string password);
	}
}
