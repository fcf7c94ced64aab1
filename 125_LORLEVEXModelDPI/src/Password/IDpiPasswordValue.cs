using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI.Password
{
	/// <summary>
	/// Defines the DPI write value for the password element.
	/// </summary>
	public interface IDpiPasswordValue : IWritableData<ushort>, ITrendData
	{
		/// <summary>
		/// Gets the password element which owns it.
		/// </summary>
		IDpiPasswordItem Owner { get; }

		/// <summary>
		/// Gets the password manager.
		/// </summary>
		IDpiPasswordClass Manager { get; }
	}
}
