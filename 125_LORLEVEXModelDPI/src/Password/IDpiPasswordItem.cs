namespace LORLEVEX.Model.DPI.Password
{
	/// <summary>
	/// An element of the DPI password class.
	/// </summary>
	public interface IDpiPasswordItem
	{
		/// <summary>
		/// Gets the password class which owns the element.
		/// </summary>
		IDpiPasswordClass Manager { get; }

		/// <summary>
		/// Gets the instance of the element.
		/// </summary>
		ushort Instance { get; }

		/// <summary>
		/// Gets the password value object.
		/// </summary>
		IDpiPasswordValue Value { get; }

		/// <summary>
		/// Gets the text for the access level.
		/// </summary>
		string AccessLevelText { get; }

		/// <summary>
		/// Gets the privileges of the access level.
		/// </summary>
		DpiPasswordPrivileges Privileges { get; }
	}
}
